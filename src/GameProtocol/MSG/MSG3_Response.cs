using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;

namespace GameProtocol.MSG
{

    /// <summary>
    /// Server request dữ liệu message
    /// </summary>
    public class MSG3_Response : GameProtocol.Protocol.ResponseBase
    {

        /// <summary>
        /// Server request dữ liệu message
        /// </summary>
        public MSG3_Response(Dictionary<byte, object> dict) : base(dict)
        {
            // Has the same shape as MSG1_Response, a required ChatDetail array, and differs only
            // in the MSG3 code.
            CodeRun = CodeRunDefine.MSG3.ToString();
        }

        public override void SetCodeRun()
        {
            CodeRun = CodeRunDefine.MSG3.ToString();
        }

        /// <summary>
        /// Data message
        /// </summary>
        [DataMember(Code = (byte)ResponseKeyMSG.Chats, IsOptional = false)]
        public ChatDetail[] Chats { get; set; }
    }
}
