using System.Collections.Generic;
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;

namespace GameProtocol.PAY
{
    /// <summary>
    /// Trả về thông tin nếu mua thẻ thành công và chẻ bằng IOS
    /// </summary>
    public class PAY3_Response : GameProtocol.Protocol.ResponseBase
    {
        /// <summary>
        /// Trả về thông tin nếu mua thẻ thành công và chẻ bằng IOS
        /// </summary>
        public PAY3_Response(Dictionary<byte, object> data) : base(data)
        {
            // Carries the same required Msg and Cash keys as PAY2_Response, but no VIP fields.
            CodeRun = CodeRunDefine.PAY3.ToString();
        }

        public override void SetCodeRun()
        {
            CodeRun = CodeRunDefine.PAY3.ToString();
        }

	/// <summary>
        /// Message bổ xung nếu lỗi
        /// </summary>
        [DataMember(Code = (byte)ResponseKeyPAY.Msg, IsOptional = false)]
        public string Msg { get; set; }

        /// <summary>
        /// Số tiền sẽ đc cộng lên
        /// </summary>
        [DataMember(Code = (byte)ResponseKeyPAY.Cash, IsOptional = false)]
        public long Cash { get; set; }
    }
}
