/*
 * JKP0 reply carrying a jackpot amount and an icon event string. Its single constructor builds it
 * from a parameter dictionary and sets CodeRun to JKP0 at once.
 */
namespace GameProtocol.SLT
{
    using GameProtocol.Protocol;
    using Photon.SocketServer.Rpc;
    using System.Collections.Generic;

    public class SLT0_Response : ResponseBase
    {
        public SLT0_Response(Dictionary<byte, object> data) : base(data)
        {
            base.CodeRun = "JKP0";
        }

        public override void SetCodeRun()
        {
            base.CodeRun = "JKP0";
        }

        [DataMember(Code=12, IsOptional=false)]
        public long Jackpot { get; set; }

        [DataMember(Code=0x15, IsOptional=false)]
        public string IconEvent { get; set; }
    }
}
