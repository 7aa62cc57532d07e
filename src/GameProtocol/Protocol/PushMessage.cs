/*
 * Mirrors PushBase constructor for constructor, setting Flag to PUSH after MessageBase runs. It
 * derives straight from MessageBase, though, so a PushMessage is not a PushBase, and a check for
 * PushBase will not match it.
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.Protocol
{
    public class PushMessage : MessageBase
    {
        public PushMessage(IRpcProtocol rpcProtocol, OperationRequest operationRequest, SendParameters sendParameters)
            : base(rpcProtocol, operationRequest, sendParameters)
        {
            Flag = PUSH;
        }

        public PushMessage(IRpcProtocol rpcProtocol, OperationRequest operationRequest) :
            base(rpcProtocol, operationRequest)
        {
            Flag = PUSH;
        }

        public PushMessage()
        {
            Flag = PUSH;
        }

        public PushMessage(System.Collections.Generic.Dictionary<byte, object> dict)
            : base(dict)
        {
            Flag = PUSH;
        }
    }
}
