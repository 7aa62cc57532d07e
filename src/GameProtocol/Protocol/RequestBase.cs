/*
 * Base for request messages; it never assigns Flag. The dictionary and parameterless constructors
 * assign a fresh default SendParameters, while the protocol constructors leave SendParameters to
 * MessageBase.
 */
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.Protocol
{
    public class RequestBase : MessageBase
    {
        public RequestBase(IRpcProtocol rpcProtocol, OperationRequest operationRequest) :
            base(rpcProtocol, operationRequest)
        {
        }

        public RequestBase(IRpcProtocol rpcProtocol, OperationRequest operationRequest, SendParameters sendParameters) :
            base(rpcProtocol, operationRequest, sendParameters)
        {
        }

        public RequestBase(System.Collections.Generic.Dictionary<byte, object> dict)
            : base(dict)
        {
            SendParameters = new SendParameters();
        }

        public RequestBase()
        {
            SendParameters = new SendParameters();
        }
    }
}
