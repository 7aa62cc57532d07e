using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;

namespace GameProtocol.BSF
{
    /// <summary>
    /// broadcast tới theo rule của server
    /// </summary>
    public class BSF9_Push : PushBase
    {
        public BSF9_Push(Dictionary<byte, object> dict) : base(dict) { }
        public BSF9_Push() : base() { }
        /// <summary>
        /// Push, request and response for chat all use CHD9. Message keeps field code 28 as in
        /// BSF9_Request, and Nickname uses 21.
        /// </summary>
        public override void SetCodeRun()
        {
            CodeRun = "CHD9";
        }
        /// <summary>
        ///  tin nhắn
        /// </summary>
        [DataMember(Code = (byte)28, IsOptional = true)]
        public string Message { get; set; }

        /// <summary>
        /// tên người chơi
        /// </summary>
        [DataMember(Code = (byte)21, IsOptional = true)]
        public string Nickname { get; set; }

    }
}
