/*
 * SLT5 operation request with no data members; its counterpart SLT5_Response carries an optional
 * SLT_Player array.
 */
namespace GameProtocol.SLT
{
    using GameProtocol.Protocol;
    using Photon.SocketServer;

    public class SLT5_Request : RequestBase
    {
        public SLT5_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public SLT5_Request()
        {
        }

        public override void SetCodeRun()
        {
            base.CodeRun = "SLT5";
        }
    }
}
