/*
 * Returns per-user history as an optional TCCHistoryByUser array under code 27. TCC3_Response uses
 * the same parameter code for its TCCHistory array, so the two differ only in element type and
 * CodeRun, here "TCC4". Both constructors set Flag to 0.
 */
using Photon.SocketServer.Rpc;
using GameProtocol;
using GameProtocol.Protocol;
using GameProtocol.TTC;

namespace GameProtocol.TCC
{
    /// <summary>
    /// TCC4
    /// Tra ve lich su cua User
    /// </summary>
    public class TCC4_Response : ResponseBase
    {
        /// <summary>
        /// histories
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)27, IsOptional = true)]
        public TCCHistoryByUser[] Histories { get; set; }

        public TCC4_Response(System.Collections.Generic.Dictionary<byte, object> dict) : base(dict) {
            Flag = (byte)0;
        }

        public TCC4_Response() {
            Flag = (byte)0;
        }
        public override void SetCodeRun()
        {
            CodeRun = "TCC4";
        }
    }
}
