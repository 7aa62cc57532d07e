using Photon.SocketServer.Rpc;
using GameProtocol;
using GameProtocol.Protocol;

namespace GameProtocol.TCC
{
    /// <summary>
    /// TCC5
    /// Nhan thong ti gameSate update va remainTime  cua room khi state = PHASE2
    /// </summary>
    public class TCC5_Push : PushBase
    {
        /// <summary>
        /// remaintime
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)11, IsOptional = true)]
        public long RemainTime { get; set; }

        /// <summary>
        /// Trạng thái game
        /// Bầu cua state
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)10, IsOptional = true)]
        public byte GameState { get; set; }

        /// <summary>
        /// Both members are optional. Codes 10 and 11 match TCC0_Response, so GameState and
        /// RemainTime read the same way in both messages.
        /// </summary>
        public TCC5_Push(System.Collections.Generic.Dictionary<byte, object> dict) : base(dict) {
            Flag = (byte)0;
        }

        public TCC5_Push() {
            Flag = (byte)0;
        }
        public override void SetCodeRun()
        {
            this.CodeRun = "TCC5";
        }
    }
}
