using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;

namespace GameProtocol.BSF
{
    ///<sumary>
    /// thông báo tin nhắn từ những người khác
    /// </sumary>
    public class BSF9_Response : ResponseBase
    {
        public BSF9_Response(Dictionary<byte, object> dict) : base(dict)
        {}
        public BSF9_Response() : base()
        { }
        /// <summary>
        /// The constructors here set no code; only SetCodeRun assigns CHD9.
        /// </summary>
        public override void SetCodeRun()
        {
            CodeRun = "CHD9";
        }
    }
}
