using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;

namespace GameProtocol.MSG
{

    /// <summary>
    /// Trả vè mobile có quyền chat hay ko
    /// </summary>
    public class MSG4_Response : GameProtocol.Protocol.ResponseBase
    {
        /// <summary>
        /// Trả vè mobile có quyền chat hay ko
        /// </summary>
        public MSG4_Response(Dictionary<byte, object> dict) : base(dict)
        {
            // Declares no data members; apart from the MSG4 code it adds nothing to ResponseBase.
            CodeRun = CodeRunDefine.MSG4.ToString();
        }
    


        public override void SetCodeRun()
        {
            CodeRun = CodeRunDefine.MSG4.ToString();
        }

    }
}
