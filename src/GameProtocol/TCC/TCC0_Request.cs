/*
 * TCC0 operation request with no data members. The TCC0 tag from SetCodeRun is all it carries, and
 * TCC0_Push shares that tag.
 */
namespace GameProtocol.TCC
{
    using GameProtocol.Protocol;
    using Photon.SocketServer;

    public class TCC0_Request : RequestBase
    {
        public TCC0_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public TCC0_Request()
        {
        }

        public override void SetCodeRun()
        {
            base.CodeRun = "TCC0";
        }
    }
}
