using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.BSF
{
    /// <summary>
    ///  gửi tin nhắn cho những người khác
    /// </summary>
    public class BSF9_Request : RequestBase
    {
        public BSF9_Request(IRpcProtocol protocol, OperationRequest operationRequest)
            : base(protocol, operationRequest)
        {
        }
        public BSF9_Request()
            : base()
        {
        }
        /// <summary>
        /// This request shares CHD9 with the push and the response. Message is optional, so a
        /// request can be built with it unset.
        /// </summary>
        public override void SetCodeRun()
        {
            CodeRun = "CHD9";
        }
        /// <summary>
        /// tin nhắn khi chat
        /// </summary>
        [DataMember(Code = (byte)28, IsOptional = true)]      
        public string Message { get; set; }

    }
}
