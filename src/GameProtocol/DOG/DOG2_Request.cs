/*
 * Bet request with two required fields: CashBet as a long under code 16 and DogId as a byte under
 * code 15. Its response has no fields. Both are tagged "DOG2", and each response constructor
 * forces Flag to 0.
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;
namespace GameProtocol.DOG
{
    /// <summary>
    /// Đặt cược
    /// </summary>
    public class DOG2_Request : RequestBase
    {
        public DOG2_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest) { }
        public DOG2_Request() : base() { }
        public override void SetCodeRun() { CodeRun = "DOG2"; }
        [DataMember(Code = (byte)16, IsOptional = false)]public long CashBet { get; set; }
        [DataMember(Code = (byte)15, IsOptional = false)]public byte DogId { get; set; }
    }
    public class DOG2_Response : ResponseBase
    {
        public DOG2_Response(Dictionary<byte, object> dict) : base(dict) { this.Flag = 0;}
        public DOG2_Response() : base() { this.Flag = 0; }
        public override void SetCodeRun() { CodeRun = "DOG2"; }
    }
}
