/*
 * Request for HOL1 that carries an optional blind under key 11 and a cash type under key 22. The
 * cash type is marked not optional, so the request is expected to always include it.
 */
namespace GameProtocol.HOL
{
    using Photon.SocketServer;
    using Photon.SocketServer.Rpc;

    public class HOL1_Request : GameProtocol.Protocol.RequestBase
    {
        public HOL1_Request(Photon.SocketServer.IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public HOL1_Request() : base() { }

        public override void SetCodeRun()
        {
            CodeRun = "HOL1";
        }

        [DataMember(Code = 11, IsOptional = true)]
        public long Blind { get; set; }

        [DataMember(Code = 22, IsOptional = false)]
        public int CashType { get; set; }
    }
}
