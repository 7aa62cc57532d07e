/*
 * Base for answers. Each constructor sets Flag to ANSWER after MessageBase runs, and the class
 * adds an error code plus an error message held either as a plain string or as a TransString.
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.Protocol
{
    public class ResponseBase : MessageBase
    {
        public ResponseBase(IRpcProtocol rpcProtocol, OperationRequest operationRequest, SendParameters sendParameters)
            : base(rpcProtocol, operationRequest, sendParameters)
        {
            Flag = ANSWER;
        }

        public ResponseBase(IRpcProtocol rpcProtocol, OperationRequest operationRequest) :
            base(rpcProtocol, operationRequest)
        {
            Flag = ANSWER;
        }

        public ResponseBase(System.Collections.Generic.Dictionary<byte, object> dict) :
            base(dict)
        {
            Flag = ANSWER;
        }

        public ResponseBase()
        {
            Flag = ANSWER;
        }

        [DataMember(Code = 3, IsOptional = true)]
        public short ErrorCode { get; set; }

        private string errorMsg;

        [DataMember(Code = 4, IsOptional = true)]
        public string ErrorMsg
        {
            get { return errorMsg; }
            // ErrorMsg and TransErrorMsg exclude each other, because setting either clears the
            // other. For example, after TransErrorMsg = x and then ErrorMsg = "y", TransErrorMsg
            // is null.
            set
            {
                transErrorMsg = null;
                errorMsg = value;
            }
        }

        private TransString transErrorMsg;

        /// <summary>
        /// Carries no DataMember attribute, so MesssageJsonSerializer does not write it.
        /// </summary>
        public TransString TransErrorMsg
        {
            get { return transErrorMsg; }
            set
            {
                errorMsg = null;
                transErrorMsg = value;
            }
        }
    }
}
