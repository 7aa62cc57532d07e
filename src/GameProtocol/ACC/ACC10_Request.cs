/*
 * Asks for ACC10 with a required long UserId under code 12; neither constructor sets CodeRun,
 * which becomes "ACC10" only when SetCodeRun is called.
 */
using Photon.SocketServer;
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;

namespace GameProtocol.ACC
{
    public class ACC10_Request : RequestBase
    {
        public ACC10_Request()
        {
        }

        public ACC10_Request(IRpcProtocol protocol, OperationRequest operationRequest)
            : base(protocol, operationRequest)
        {
        }

        public override void SetCodeRun()
        {
            CodeRun = "ACC10";
        }

        [DataMember(Code = 12, IsOptional = false)]
        public long UserId { get; set; }
    }
}
