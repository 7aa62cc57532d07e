/*
 * SLT7 operation request with no data members. The SLT7 tag from SetCodeRun is all it carries, as
 * with the SLT3 and SLT5 requests.
 */
namespace GameProtocol.SLT
{
    using GameProtocol.Protocol;
    using Photon.SocketServer;
    using Photon.SocketServer.Rpc;

    public class SLT7_Request : RequestBase
    {
        public SLT7_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public SLT7_Request()
        {
        }

        public override void SetCodeRun()
        {
            base.CodeRun = "SLT7";
        }
    }
}
