/*
 * Reply for operation MSG5, with no extra data members declared.
 */
using Photon.SocketServer.Rpc;
using System.Collections.Generic;

namespace GameProtocol.MSG
{
	
    /// <summary>
    /// Trả về message broadcast nhà cái
    /// </summary>
    public class MSG5_Response : GameProtocol.Protocol.ResponseBase
    {

        /// <summary>
        /// Sets CodeRun here and again in SetCodeRun, both to MSG5.
        /// </summary>
        public MSG5_Response(Dictionary<byte, object> dict) : base(dict)
        {
            CodeRun = CodeRunDefine.MSG5.ToString();
        }
	
	
	
        public override void SetCodeRun()
        {
            CodeRun = CodeRunDefine.MSG5.ToString();
        }
	}
}
