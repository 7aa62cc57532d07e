using System.Collections.Generic;
using GameProtocol.Protocol;
using GameProtocol.USR;
using Photon.SocketServer.Rpc;

namespace GameProtocol.PAY
{

    /// <summary>
    /// Trả về danh sách lịch sử nạp thẻ
    /// </summary>
    public class PAY20_Response : GameProtocol.Protocol.ResponseBase
    {
        /// <summary>
        /// Trả về danh sách lịch sử nạp thẻ
        /// </summary>
        public PAY20_Response(Dictionary<byte, object> data) : base(data)
        {
            // Histories is required and holds ChargingHistory items in the layout of
            // ChargingHistory.Serialize.
            CodeRun = CodeRunDefine.PAY20.ToString();
        }

        public override void SetCodeRun()
        {
            CodeRun = CodeRunDefine.PAY20.ToString();
        }

	    /// <summary>
        /// Danh sách lịch sử nạp thẻ
        /// </summary>
        [DataMember(Code = (byte)ResponseKeyPAY.Histories, IsOptional = false)]
        public ChargingHistory[] Histories { get; set; }
    }
}
