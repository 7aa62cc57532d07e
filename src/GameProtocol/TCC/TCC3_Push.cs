using Photon.SocketServer.Rpc;
using GameProtocol;
using GameProtocol.Protocol;

namespace GameProtocol.TCC
{
    /// <summary>
    /// TCC3
    /// Nhan thong ti WinLose cua User trong bang
    /// </summary>
    public class TCC3_Push : PushBase
    {
        /// <summary>
        /// LoseSlots
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)25, IsOptional = false)]
        public byte[] LoseSlots { get; set; }

        /// <summary>
        /// WinSlots
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)26, IsOptional = false)]
        public byte[] WinSlots { get; set; }

        /// <summary>
        /// Lic money pay board
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)24, IsOptional = false)]
        public TCCSlotPayCash[] MoneyPaySlots { get; set; }

        /// <summary>
        /// WinLose
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)20, IsOptional = false)]
        public TCCPlayerWinLose[] Players { get; set; }

        /// <summary>
        /// All four arrays are required. MoneyPaySlots and Players hold TCCSlotPayCash and
        /// TCCPlayerWinLose records, which serialize themselves field by field. Players uses code
        /// 20 as TCC0 does, but with a different element type.
        /// </summary>
        public TCC3_Push(System.Collections.Generic.Dictionary<byte, object> dict) : base(dict) {
            Flag = (byte)0;
        }

        public TCC3_Push() {
            Flag = (byte)0;
        }

        public override void SetCodeRun()
        {
            this.CodeRun = "TCC3";
        }
    }
}
