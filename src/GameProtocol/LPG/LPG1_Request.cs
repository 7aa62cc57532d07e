/*
 * LPG1 request with no parameters; neither constructor sets CodeRun, which this class assigns only
 * in its SetCodeRun override, as "LPG1".
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.LPG
{
    public class LPG1_Request : RequestBase
    {
        public LPG1_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public LPG1_Request()
        {

        }

        public override void SetCodeRun()
        {
            CodeRun = "LPG1";
        }
    }
}
