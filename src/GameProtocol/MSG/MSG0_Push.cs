using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;

namespace GameProtocol.MSG
{
	/// <summary>
    /// Quản trị gửi message
    /// </summary>
    public class MSG0_Push : GameProtocol.Protocol.PushBase
    {
        /// <summary>
        /// Quản trị gửi message
        /// </summary>
        public MSG0_Push(Dictionary<byte, object> dict) : base(dict)
        {

        }

        /// <summary>
        /// Đăng kí mã lệnh xử lý
        /// </summary>
        public override void SetCodeRun()
        {
            // Keep in step with MSG0_Request and MSG0_Response, which set the same MSG0 code.
            CodeRun = CodeRunDefine.MSG0.ToString();
        }
		
		/// <summary>
        /// Message chat toàn bộ người chơi
        /// </summary>
        [DataMember(Code = (byte)ResponseKeyMSG.Message, IsOptional = false)]
        public string Message { get; set; }
    }
}
