using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;

namespace GameProtocol.MSG
{
	/// <summary>
    /// Quản trị gửi message
    /// </summary>
    public class MSG0_Response : GameProtocol.Protocol.ResponseBase
    {
        /// <summary>
        /// Quản trị gửi message
        /// </summary>
        public MSG0_Response(Dictionary<byte, object> data) : base(data)
        {
            // Declares no data members; the MSG0 code is all this class adds to ResponseBase.
            CodeRun = CodeRunDefine.MSG0.ToString();
        }


        /// <summary>
        /// Đăng kí mã lệnh xử lý
        /// </summary>
        public override void SetCodeRun()
        {
            CodeRun = CodeRunDefine.MSG0.ToString();
        }
    }
}
