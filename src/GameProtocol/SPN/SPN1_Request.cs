/*
 * SPN1 operation request with no data members. The SPN1 tag set by SetCodeRun is all it carries,
 * while SPN1_Response holds the results.
 */
namespace GameProtocol.SPN
{
    using GameProtocol.Protocol;
    using Photon.SocketServer;
    using Photon.SocketServer.Rpc;

    public class SPN1_Request : RequestBase
    {
        public SPN1_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public SPN1_Request()
        {
        }

        public override void SetCodeRun()
        {
            base.CodeRun = "SPN1";
        }
    }
}
