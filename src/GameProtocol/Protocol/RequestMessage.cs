/*
 * Matches RequestBase in every constructor, including the fresh default SendParameters in the
 * dictionary and parameterless forms. It derives directly from MessageBase, so it is not a
 * RequestBase and shares no members with it beyond MessageBase.
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.Protocol
{
    public class RequestMessage : MessageBase
    {
        public RequestMessage(IRpcProtocol rpcProtocol, OperationRequest operationRequest) :
            base(rpcProtocol, operationRequest)
        {
        }

        public RequestMessage(IRpcProtocol rpcProtocol, OperationRequest operationRequest, SendParameters sendParameters) :
            base(rpcProtocol, operationRequest, sendParameters)
        {
        }

        public RequestMessage(System.Collections.Generic.Dictionary<byte, object> dict)
            : base(dict)
        {
            SendParameters = new SendParameters();
        }

        public RequestMessage()
        {
            SendParameters = new SendParameters();
        }
    }
}
