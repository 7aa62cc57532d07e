/*
 * SPN0 operation request with no data members; SPN0_Response carries the spin total and SpinItem
 * arrays under the same SPN0 tag.
 */
namespace GameProtocol.SPN
{
    using GameProtocol.Protocol;
    using Photon.SocketServer;
    using Photon.SocketServer.Rpc;

    public class SPN0_Request : RequestBase
    {
        public SPN0_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public SPN0_Request()
        {
        }

        public override void SetCodeRun()
        {
            base.CodeRun = "SPN0";
        }
    }
}
