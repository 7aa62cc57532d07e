/*
 * LPG2 response with current cash, slot, own bet, bet money and bet amount, all optional; CodeRun
 * is set in SetCodeRun and Flag is 0.
 */
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;

namespace GameProtocol.LPG
{
    public class LPG2_Response : ResponseBase
    {
        public LPG2_Response(Dictionary<byte, object> dict)
            : base(dict)
        {
            Flag = 0;
        }

        public LPG2_Response()
        {
            Flag = 0;
        }

        public override void SetCodeRun()
        {
            CodeRun = "LPG2";
        }

        [DataMember(Code = 23, IsOptional = true)]
        public long CurrentCash { get; set; }

        /// <summary>
        /// Slot is an int here while LPG2_Request sends it as a byte; both use code 25. CashBet
        /// (24) and CurrentCash (23) share codes with LPG2_Request and LPG0_Push.
        /// </summary>
        [DataMember(Code = 25, IsOptional = true)]
        public int Slot { get; set; }

        [DataMember(Code = 31, IsOptional = true)]
        public long MyBet { get; set; }

        [DataMember(Code = 28, IsOptional = true)]
        public long BetMoney { get; set; }

        [DataMember(Code = 24, IsOptional = true)]
        public long CashBet { get; set; }
    }
}
