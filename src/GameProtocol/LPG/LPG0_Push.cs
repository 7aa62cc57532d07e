/*
 * LPG0 push that reports current cash, win cash and an IsJackpot int, each a required member.
 * Unlike the LOB classes, it sets "LPG0" in the SetCodeRun override, and both constructors set
 * Flag to 0.
 */
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;

namespace GameProtocol.LPG
{
    public class LPG0_Push : PushBase
    {
        public LPG0_Push(Dictionary<byte, object> dict)
            : base(dict)
        {
            Flag = 0;
        }

        public LPG0_Push()
        {
            Flag = 0;
        }

        public override void SetCodeRun()
        {
            CodeRun = "LPG0";
        }

        [DataMember(Code = 23, IsOptional = false)]
        public long CurrentCash { get; set; }

        [DataMember(Code = 30, IsOptional = false)]
        public long WinCash { get; set; }

        [DataMember(Code = 35, IsOptional = false)]
        public int IsJackpot { get; set; }
    }
}
