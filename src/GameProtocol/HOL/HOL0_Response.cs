/*
 * Response to HOL0 describing a round's state: blind, current blind, high and low cash, current
 * card, card history, jackpot cards and remaining time, each under an optional byte key. The
 * shared fields use the same keys in HOL1_Response and HOL2_Response, so code that reads one of
 * these responses reads the others the same way.
 */
namespace GameProtocol.HOL
{
    using System.Collections.Generic;
    using Photon.SocketServer.Rpc;

    public class HOL0_Response : GameProtocol.Protocol.ResponseBase
    {
        public HOL0_Response(Dictionary<byte, object> data) : base(data) { CodeRun = "HOL0"; }

        [DataMember(Code = 11, IsOptional = true)]
        public long Blind { get; set; }

        [DataMember(Code = 12, IsOptional = true)]
        public long CurrentBlind { get; set; }

        /// <summary>
        /// Declaration order does not matter, because the Code value is the parameter key. HighCash
        /// is 14 even though it is declared before LowCash, which is 13.
        /// </summary>
        [DataMember(Code = 14, IsOptional = true)]
        public long HighCash { get; set; }

        [DataMember(Code = 13, IsOptional = true)]
        public long LowCash { get; set; }

        [DataMember(Code = 15, IsOptional = true)]
        public byte CurrentCard { get; set; }

        [DataMember(Code = 16, IsOptional = true)]
        public byte[] CardHistories { get; set; }

        [DataMember(Code = 10, IsOptional = true)]
        public byte JackpotCards { get; set; }

        [DataMember(Code = 17, IsOptional = true)]
        public long RemainTime { get; set; }

        public override void SetCodeRun()
        {
            CodeRun = "HOL0";
        }
    }
}
