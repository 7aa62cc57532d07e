using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;

using System.Collections.Generic;

namespace GameProtocol.PAY
{

    /// <summary>
    /// Trả về danh sách nhà mạng mua thẻ ĐT, chuyển tiền, nhận tiền
    /// </summary>
    public class PAY0_Response : GameProtocol.Protocol.ResponseBase
    {
        /// <summary>
        /// Trả về danh sách nhà mạng mua thẻ ĐT, chuyển tiền, nhận tiền
        /// </summary>
        public PAY0_Response(Dictionary<byte, object> data) : base(data)
        {
            // Cates is a required byte array with one byte per entry, so each value lies in 0 to
            // 255.
            CodeRun = CodeRunDefine.PAY0.ToString();
        }

        public override void SetCodeRun()
        {
            CodeRun = CodeRunDefine.PAY0.ToString();
        }
		    /// <summary>
        /// Loại thẻ
        /// </summary>
        [DataMember(Code = (byte)ResponseKeyPAY.Cates, IsOptional = false)]
        public byte[] Cates { get; set; }
    }
}
