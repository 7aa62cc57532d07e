/*
 * Pushes dice values as an optional byte array under code 14, the same code TCC0_Response uses for
 * its Dices. Flag starts at 0 and SetCodeRun tags the push "TCC4".
 */
using Photon.SocketServer.Rpc;
using GameProtocol.Protocol;

namespace GameProtocol.TCC
{
    /// <summary>
    /// TCC4
    /// Cap nhat dices
    /// </summary>
    public class TCC4_Push : PushBase
    {
        /// <summary>
        /// dices
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)14, IsOptional = true)]
        public byte[] Dices { get; set; }
        
        public TCC4_Push(System.Collections.Generic.Dictionary<byte, object> dict) : base(dict) {
            Flag = (byte)0;
        }

        public TCC4_Push() {
            Flag = (byte)0;
        }

        public override void SetCodeRun()
        {
            this.CodeRun = "TCC4";
        }
    }
}
