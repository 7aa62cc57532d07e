/*
 * Request whose SetCodeRun tags it JKP0, matching SLT0_Response. It carries an integer blind, a
 * game id string and an integer cash type, each marked non-optional under codes 10, 11 and 0x16.
 */
namespace GameProtocol.SLT
{
    using GameProtocol.Protocol;
    using Photon.SocketServer;
    using Photon.SocketServer.Rpc;

    public class SLT0_Request : RequestBase
    {
        public SLT0_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public SLT0_Request()
        {
        }

        public override void SetCodeRun()
        {
            base.CodeRun = "JKP0";
        }

        [DataMember(Code=10, IsOptional=false)]
        public int Blind { get; set; }

        [DataMember(Code=11, IsOptional=false)]
        public string GameId { get; set; }

        [DataMember(Code=0x16, IsOptional=false)]
        public int CashType { get; set; }
    }
}
