/*
 * Response to HOL2 with the same round and balance fields as HOL1_Response under the same keys,
 * plus an IsContinue flag under key 20. The one exception is that it has no Blind field under key
 * 11. Every field is optional, so a response may carry only part of the round state.
 */
namespace GameProtocol.HOL
{
    using System.Collections.Generic;
    using Photon.SocketServer.Rpc;

    public class HOL2_Response : GameProtocol.Protocol.ResponseBase
    {
        public HOL2_Response(Dictionary<byte, object> data) : base(data)
        {
            CodeRun = "HOL2";
        }

        [DataMember(Code = 18, IsOptional = true)]
        public long CurrentCash { get; set; }

        [DataMember(Code = 12, IsOptional = true)]
        public long CurrentBlind { get; set; }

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

        [DataMember(Code = 20, IsOptional = true)]
        public bool IsContinue { get; set; }

        [DataMember(Code = 23, IsOptional = true)]
        public long CurrentSilver { get; set; }

        public override void SetCodeRun()
        {
            CodeRun = "HOL2";
        }
    }
}
