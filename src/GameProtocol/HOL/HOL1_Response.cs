/*
 * Response to HOL1 with the player's current cash and silver and the round's blind, high and low
 * cash, current card, card history, jackpot cards and remaining time, all optional. The shared
 * fields keep the keys they have in HOL0_Response. Cash and silver add keys 18 and 23, the same
 * keys HOL5_Push and HOL2_Response use for them.
 */
namespace GameProtocol.HOL
{
    using System.Collections.Generic;
    using Photon.SocketServer.Rpc;

    public class HOL1_Response : GameProtocol.Protocol.ResponseBase
    {
        public HOL1_Response(Dictionary<byte, object> data) : base(data)
        {
            CodeRun = "HOL1";
        }

        [DataMember(Code = 18, IsOptional = true)]
        public long CurrentCash { get; set; }

        [DataMember(Code = 12, IsOptional = true)]
        public long CurrentBlind { get; set; }

        [DataMember(Code = 14, IsOptional = true)]
        public long HighCash { get; set; }

        [DataMember(Code = 13, IsOptional = true)]
        public long LowCash { get; set; }

        [DataMember(Code = 16, IsOptional = true)]
        public byte[] CardHistories { get; set; }

        [DataMember(Code = 10, IsOptional = true)]
        public byte JackpotCards { get; set; }

        [DataMember(Code = 15, IsOptional = true)]
        public byte CurrentCard { get; set; }

        [DataMember(Code = 17, IsOptional = true)]
        public long RemainTime { get; set; }

        [DataMember(Code = 23, IsOptional = true)]
        public long CurrentSilver { get; set; }

        public override void SetCodeRun()
        {
            CodeRun = "HOL1";
        }
    }
}
