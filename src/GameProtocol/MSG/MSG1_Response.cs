using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;

namespace GameProtocol.MSG
{

    /// <summary>
    /// Server request dữ liệu message
    /// </summary>
    public class MSG1_Response : GameProtocol.Protocol.ResponseBase
    {

        /// <summary>
        /// Server request dữ liệu message
        /// </summary>
        public MSG1_Response(Dictionary<byte, object> dict) : base(dict)
        {
            // Chats is required and holds ChatDetail items, which use ChatDetail's own Serialize
            // and Desserialize pair.
            CodeRun = CodeRunDefine.MSG1.ToString();
        }

        public override void SetCodeRun()
        {
            CodeRun = CodeRunDefine.MSG1.ToString();
        }

        /// <summary>
        /// Data message
        /// </summary>
        [DataMember(Code = (byte)ResponseKeyMSG.Chats, IsOptional = false)]
        public ChatDetail[] Chats { get; set; }
    }
}
