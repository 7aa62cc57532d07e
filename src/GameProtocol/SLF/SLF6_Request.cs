/*
 * SLF6 operation request with no data members: it carries only the SLF6 code set by SetCodeRun, so
 * the operation name alone is the message.
 */
namespace GameProtocol.SLF
{
    using GameProtocol.Protocol;
    using Photon.SocketServer;

    public class SLF6_Request : RequestBase
    {
        public SLF6_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public SLF6_Request()
        {
        }

        public override void SetCodeRun()
        {
            base.CodeRun = "SLF6";
        }
    }
}
