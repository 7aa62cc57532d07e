/*
 * Base for push messages. Every constructor forwards its arguments to MessageBase and then sets
 * Flag to PUSH, so a subclass that wants another flag must assign it in its own constructor, as
 * ACC10_Push does.
 */
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.Protocol
{
    public class PushBase : MessageBase
    {
        public PushBase(IRpcProtocol rpcProtocol, OperationRequest operationRequest, SendParameters sendParameters)
            : base(rpcProtocol, operationRequest, sendParameters)
        {
            Flag = PUSH;
        }

        public PushBase(IRpcProtocol rpcProtocol, OperationRequest operationRequest) :
            base(rpcProtocol, operationRequest)
        {
            Flag = PUSH;
        }

        public PushBase()
        {
            Flag = PUSH;
        }

        public PushBase(System.Collections.Generic.Dictionary<byte, object> dict)
            : base(dict)
        {
            Flag = PUSH;
        }
    }
}
