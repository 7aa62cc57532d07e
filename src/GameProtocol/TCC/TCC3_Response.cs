/*
 * Returns game history as an optional TCCHistory array under parameter code 27, and each element
 * has its own byte layout. The constructors set Flag to 0, and SetCodeRun tags the response
 * "TCC3".
 */
using Photon.SocketServer.Rpc;
using GameProtocol;
using GameProtocol.Protocol;

namespace GameProtocol.TCC
{
    /// <summary>
    /// TCC3
    /// Tra ve lich su
    /// </summary>
    public class TCC3_Response : ResponseBase
    {
        /// <summary>
        /// histories
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)27, IsOptional = true)]
        public TCCHistory[] Histories { get; set; }

        public TCC3_Response(System.Collections.Generic.Dictionary<byte, object> dict) : base(dict) {
            Flag = (byte)0;
        }

        public TCC3_Response() {
            Flag = (byte)0;
        }
        public override void SetCodeRun()
        {
            CodeRun = "TCC3";
        }
    }
}
