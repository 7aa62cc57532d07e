/*
 * Carries the ACC0 request, with an optional Username and UserId keyed by codes 10 and 12. CodeRun
 * is set to "ACC0" by the parameterless constructor and by SetCodeRun, but not by the protocol
 * constructor.
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.ACC
{
    public class ACC0_Request : RequestBase
    {
        public ACC0_Request(IRpcProtocol protocol, OperationRequest operationRequest)
            : base(protocol, operationRequest)
        {
        }

        public ACC0_Request()
        {
            CodeRun = "ACC0";
        }

        public override void SetCodeRun()
        {
            CodeRun = "ACC0";
        }

        [DataMember(Code = 10, IsOptional = true)]
        public string Username { get; set; }

        /// <summary>
        /// UserId is a string here, while ACC0_Response sends code 12 as a long.
        /// </summary>
        [DataMember(Code = 12, IsOptional = true)]
        public string UserId { get; set; }
    }
}
