/*
 * SPN1 reply holding a spin total, one SpinItem each for the silver, gold and game rolls, and the
 * current cash and silver. It reuses SPN0's codes 10, 11, 13 and 14, with single items in place of
 * arrays, and adds codes 12 and 15.
 */
namespace GameProtocol.SPN
{
    using GameProtocol.Protocol;
    using Photon.SocketServer.Rpc;
    using System.Collections.Generic;

    public class SPN1_Response : ResponseBase
    {
        public SPN1_Response(Dictionary<byte, object> dict) : base(dict)
        {
            base.CodeRun = "SPN1";
        }

        [DataMember(Code=11, IsOptional=true)]
        public int TotalSpin { get; set; }

        [DataMember(Code=10, IsOptional=true)]
        public SpinItem RollSilver { get; set; }

        [DataMember(Code=13, IsOptional=true)]
        public SpinItem RollGold { get; set; }

        [DataMember(Code=14, IsOptional=true)]
        public SpinItem RollGame { get; set; }

        [DataMember(Code=12, IsOptional=true)]
        public long CurrentCash { get; set; }

        [DataMember(Code=15, IsOptional=true)]
        public long CurrentSilver { get; set; }

        public override void SetCodeRun()
        {
            base.CodeRun = "SPN1";
        }
    }
}
