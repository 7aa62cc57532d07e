using System.Collections.Generic;
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;

namespace GameProtocol.PAY
{
    /// <summary>
    /// Trả về thanh toán IAP cho IOS thành công
    /// </summary>
    public class PAY4_Response : GameProtocol.Protocol.ResponseBase
    {
        /// <summary>
        /// Trả về thanh toán IAP cho IOS thành công
        /// </summary>
        public PAY4_Response(Dictionary<byte, object> data) : base(data)
        {
            // Has the same required Msg and Cash pair as PAY3_Response, under the PAY4 code.
            CodeRun = CodeRunDefine.PAY4.ToString();
        }

        public override void SetCodeRun()
        {
            CodeRun = CodeRunDefine.PAY4.ToString();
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
