/*
 * SLT3 operation request with no data members. Only the SLT3 code set by SetCodeRun identifies it,
 * and SLT3_Response carries Slot3History records back.
 */
namespace GameProtocol.SLT
{
    using GameProtocol.Protocol;
    using Photon.SocketServer;
    using Photon.SocketServer.Rpc;

    public class SLT3_Request : RequestBase
    {
        public SLT3_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public SLT3_Request()
        {
        }

        public override void SetCodeRun()
        {
            base.CodeRun = "SLT3";
        }
    }
}
