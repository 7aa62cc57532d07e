/*
 * Request with no parameters of its own; its only behavior is tagging itself "COU4" through
 * SetCodeRun, matching COU4_Response and its GiftCard list.
 */
using GameProtocol.Protocol;
using Photon.SocketServer;

namespace GameProtocol.COU
{
    public class COU4_Request : RequestBase
    {
        public COU4_Request(IRpcProtocol protocol, OperationRequest operationRequest)
            : base(protocol, operationRequest)
        {
        }
        public COU4_Request()
            : base()
        {
        }
        public override void SetCodeRun()
        {
            CodeRun = "COU4";
        }
    }
}
