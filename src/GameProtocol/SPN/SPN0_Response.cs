/*
 * SPN0 reply carrying a spin total and three optional SpinItem arrays for silver, gold and game
 * rolls under codes 10, 13 and 14. Its single constructor takes a parameter dictionary and sets
 * CodeRun to SPN0 at once.
 */
namespace GameProtocol.SPN
{
    using GameProtocol.Protocol;
    using Photon.SocketServer.Rpc;
    using System.Collections.Generic;

    public class SPN0_Response : ResponseBase
    {
        public SPN0_Response(Dictionary<byte, object> dict) : base(dict)
        {
            base.CodeRun = "SPN0";
        }

        [DataMember(Code=11, IsOptional=true)]
        public int TotalSpin { get; set; }

        [DataMember(Code=10, IsOptional=true)]
        public SpinItem[] RollSilvers { get; set; }

        [DataMember(Code=13, IsOptional=true)]
        public SpinItem[] RollGolds { get; set; }

        [DataMember(Code=14, IsOptional=true)]
        public SpinItem[] RollGames { get; set; }

        public override void SetCodeRun()
        {
            base.CodeRun = "SPN0";
        }
    }
}
