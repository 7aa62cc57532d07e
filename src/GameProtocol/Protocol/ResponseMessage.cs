/*
 * Like ResponseBase, sets Flag to ANSWER in every constructor and exposes ErrorCode and ErrorMsg
 * under codes 3 and 4. It derives directly from MessageBase, though, keeps ErrorMsg as a plain
 * auto-property and has no TransString counterpart, so a ResponseBase is not a ResponseMessage.
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.Protocol
{
    public class ResponseMessage : MessageBase
    {
        public ResponseMessage(IRpcProtocol rpcProtocol, OperationRequest operationRequest, SendParameters sendParameters)
            : base(rpcProtocol, operationRequest, sendParameters)
        {
            Flag = ANSWER;
        }

        public ResponseMessage(IRpcProtocol rpcProtocol, OperationRequest operationRequest) :
            base(rpcProtocol, operationRequest)
        {
            Flag = ANSWER;
        }

        public ResponseMessage(System.Collections.Generic.Dictionary<byte, object> dict) :
            base(dict)
        {
            Flag = ANSWER;
        }

        public ResponseMessage()
        {
            Flag = ANSWER;
        }

        [DataMember(Code = 3, IsOptional = true)]
        public short ErrorCode { get; set; }

        [DataMember(Code = 4, IsOptional = true)]
        public string ErrorMsg { get; set; }
    }
}
