using System.Collections.Generic;
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;

namespace GameProtocol.PAY
{

    /// <summary>
    /// Trả về kết quả request nạp thẻ
    /// </summary>
    public class PAY2_Response : GameProtocol.Protocol.ResponseBase
    {
        /// <summary>
        /// Trả về kết quả request nạp thẻ
        /// </summary>
        public PAY2_Response(Dictionary<byte, object> data) : base(data)
        {
            CodeRun = CodeRunDefine.PAY2.ToString();
        }

        public override void SetCodeRun()
        {
            // Msg and Cash use the same keys as PAY3_Response and PAY4_Response.
            CodeRun = CodeRunDefine.PAY2.ToString();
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
        
        /// <summary>
        /// VipPoint and VipId are required alongside Msg and Cash. VipId is a byte, so it ranges
        /// from 0 to 255.
        /// </summary>
        [DataMember(Code = (byte)ResponseKeyPAY.VipPoint, IsOptional = false)]
        public int VipPoint { get; set; }

        [DataMember(Code = (byte)ResponseKeyPAY.VipId, IsOptional = false)]
        public byte VipId { get; set; }
        
    }
}
