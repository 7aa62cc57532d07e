/*
 * Pairs a push carrying one optional Player under code 20 with a request for entering the room
 * that has no parameters. Both tag themselves "DOG0"; the push also sets its tag in its only
 * constructor, the one taking a dictionary.
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;
namespace GameProtocol.DOG
{  
    public class DOG0_Push : PushBase
    {
        public DOG0_Push(Dictionary<byte, object> dict) : base(dict) { CodeRun = "DOG0"; }
        public override void SetCodeRun() { CodeRun = "DOG0"; }
        [DataMember(Code = (byte)20, IsOptional = true)]public Player Player { get; set; }
    }
    /// <summary>
    /// Vào phòng chơi
    /// </summary>
    public class DOG0_Request : RequestBase
    {
        public DOG0_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest) { }
        public DOG0_Request() : base() { }
        public override void SetCodeRun() { CodeRun = "DOG0"; }
    }
}
