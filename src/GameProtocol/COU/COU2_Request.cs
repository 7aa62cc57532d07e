/*
 * Request with no parameters of its own; its only behavior is setting CodeRun to "COU2", matching
 * COU2_Response and its CashoutHistory list.
 */
using GameProtocol.Protocol;
using Photon.SocketServer;

namespace GameProtocol.COU
{
    public class COU2_Request : RequestBase
    {
        public COU2_Request(IRpcProtocol protocol, OperationRequest operationRequest)
            : base(protocol, operationRequest)
        {
        }
        public COU2_Request()
            : base()
        {
        }

        public override void SetCodeRun()
        {
            CodeRun = "COU2";

        }
    }
}
