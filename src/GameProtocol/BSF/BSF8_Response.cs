using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;

namespace GameProtocol.BSF
{
    /// <summary>
    /// trả về lịch sử chơi game của user
    /// </summary>
    public class BSF8_Response : ResponseBase
    {
        /// <summary>
        /// Both constructors and SetCodeRun assign CHD8, the same code BSF8_Request uses, so
        /// request and reply share one code.
        /// </summary>
        public BSF8_Response(Dictionary<byte, object> dict) : base(dict)
        {
            CodeRun = "CHD8";
        }
        public BSF8_Response()
            : base()
        {
            CodeRun = "CHD8";
        }
        public override void SetCodeRun()
        {
            CodeRun = "CHD8";
        }
        /// <summary>
        ///  thông tin hiển thị trên user lịch sử
        /// </summary>
        [DataMember(Code = (byte)27, IsOptional = true)]
        public BSFHistoryByUser[] Histories { get; set; }
    }
}
