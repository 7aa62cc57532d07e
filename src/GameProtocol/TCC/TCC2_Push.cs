using Photon.SocketServer.Rpc;
using GameProtocol;
using GameProtocol.Protocol;

namespace GameProtocol.TCC
{
    /// <summary>
    /// TCC2
    /// Bet
    /// </summary>
    public class TCC2_Push : PushBase
    {
        /// <summary>
        /// UserId
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)32, IsOptional = false)]
        public long UserId { get; set; }

        /// <summary>
        /// Cảu gold hiện tại của user
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)17, IsOptional = false)]
        public long CurrentCash { get; set; }

        /// <summary>
        /// TotalBet
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)22, IsOptional = false)]
        public long TotalBet { get; set; }

        /// <summary>
        /// Số tiền cược
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)16, IsOptional = false)]
        public long CashBet { get; set; }

        /// <summary>
        /// SlotId
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)15, IsOptional = false)]
        public byte SlotId { get; set; }

        /// <summary>
        /// message
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)28, IsOptional = true)]
        public string Msg { get; set; }

        /// <summary>
        /// Every key except Msg (28) is required. Codes 15, 16, 17 and 22 match TCC2_Response, so
        /// the two should change together. Code 16 carries a single long here, whereas TCC6 uses it
        /// for a list of strings.
        /// </summary>
        public TCC2_Push(System.Collections.Generic.Dictionary<byte, object> dict) : base(dict) {
            Flag = (byte)0;
        }

        public TCC2_Push() {
            Flag = (byte)0;
        }

        public override void SetCodeRun()
        {
            this.CodeRun = "TCC2";
        }
    }
}
