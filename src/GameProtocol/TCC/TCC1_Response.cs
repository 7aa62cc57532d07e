/*
 * Response TCC1 has no fields of its own. Both constructors set Flag to 0 and SetCodeRun tags it
 * "TCC1", so any payload comes only through ResponseBase.
 */
using Photon.SocketServer.Rpc;
using GameProtocol;
using GameProtocol.Protocol;

namespace GameProtocol.TCC
{
    /// <summary>
    /// TCC1
    /// Join Room 
    /// Tra ve thong tin phong
    /// </summary>
    public class TCC1_Response : ResponseBase
    {
        public TCC1_Response(System.Collections.Generic.Dictionary<byte, object> dict) : base(dict) {
            Flag = (byte)0;
        }

        public TCC1_Response() {
            Flag = (byte)0;
        }
        public override void SetCodeRun()
        {
            CodeRun = "TCC1";
        }
    }
}
