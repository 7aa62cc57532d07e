using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;

namespace GameProtocol.BSF
{
    ///info để lấy tất cả thông tin lịch sử chơi game của user
    public class BSF7_Response : ResponseBase
    {
        /// <summary>
        /// Each constructor and SetCodeRun assign the same code CHD7, so the run code is set
        /// however the object is built.
        /// </summary>
        public BSF7_Response(Dictionary<byte, object> dict) : base(dict)
        {
            CodeRun = "CHD7";
        }
        public BSF7_Response()
            : base()
        {
            CodeRun = "CHD7";
        }
        public override void SetCodeRun()
        {
            CodeRun = "CHD7";
        }
        [DataMember(Code = (byte)27, IsOptional = true)]
        public BSFHistory[] Histories { get; set; }
    }
}
