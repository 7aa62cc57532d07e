using Photon.SocketServer.Rpc;
using GameProtocol;
using GameProtocol.Protocol;
using GameProtocol.TTC;

namespace GameProtocol.TCC
{
    /// <summary>
    /// TCC2
    /// Bet
    /// </summary>
    public class TCC2_Response : ResponseBase
    {
        /// <summary>
        /// Cảu gold hiện tại của user
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)17, IsOptional = true)]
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
        /// CurrentCash is optional here but required in TCC2_Push. TotalBet, CashBet and SlotId are
        /// required in both, under the same codes 22, 16 and 15.
        /// </summary>
        public TCC2_Response(System.Collections.Generic.Dictionary<byte, object> dict) : base(dict) {
            Flag = (byte)0;
        }

        public TCC2_Response() {
            Flag = (byte)0;
        }
        public override void SetCodeRun()
        {
            CodeRun = "TCC2";
        }
    }
}
