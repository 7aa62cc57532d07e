/*
 * Request for operation HOL3 with no payload fields. Both constructors defer to RequestBase, and
 * SetCodeRun stamps the HOL3 code.
 */
namespace GameProtocol.HOL
{
    using Photon.SocketServer;
    using Photon.SocketServer.Rpc;

    public class HOL3_Request : GameProtocol.Protocol.RequestBase
    {
        public HOL3_Request(Photon.SocketServer.IRpcProtocol protocol, OperationRequest operationRequest) :
                base(protocol, operationRequest)
        {
        }

        public HOL3_Request() : base() { }

        public override void SetCodeRun()
        {
            CodeRun = "HOL3";
        }
    }
}
