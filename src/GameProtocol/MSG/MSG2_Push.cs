using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;


namespace GameProtocol.MSG
{
    /// <summary>
    /// Message chat to all player
    /// </summary>
    public class MSG2_Push : GameProtocol.Protocol.PushBase
    {

        /// <summary>
        /// Messages is a string array under the same key code that MSG0_Push uses for its single
        /// Message string.
        /// </summary>
        public MSG2_Push(Dictionary<byte, object> data) : base(data)
        {
            CodeRun = CodeRunDefine.MSG2.ToString();
        }

        /// <summary>
        /// Đăng kí mã lệnh xử lý
        /// </summary>
        public override void SetCodeRun()
        {
            CodeRun = CodeRunDefine.MSG2.ToString();
        }

        /// <summary>
        /// Message chat toàn bộ người chơi
        /// </summary>
        [DataMember(Code = (byte)ResponseKeyMSG.Message, IsOptional = false)]
        public string[] Messages { get; set; }
    }
}
