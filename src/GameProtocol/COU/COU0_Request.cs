/*
 * Request with no parameters of its own; its only behavior is setting CodeRun to "COU0", the same
 * tag that COU0_Response uses.
 */
using GameProtocol.Protocol;
using Photon.SocketServer;

namespace GameProtocol.COU
{
    public class COU0_Request : RequestBase
    {
        public COU0_Request(IRpcProtocol protocol, OperationRequest operationRequest)
            : base(protocol, operationRequest)
        {
        }
        public COU0_Request()
            : base()
        {
        }

        public override void SetCodeRun()
        {
            CodeRun = "COU0";

        }
    }
}
