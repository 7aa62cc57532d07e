/*
 * SLT2 reply carrying main and sub grids as jagged byte arrays, a win type byte, the winning lines
 * as WinLine objects, the cash won and the cash now held, all required. Both constructors set
 * CodeRun to SLT2 directly, so the tag is present even before SetCodeRun is called.
 */
namespace GameProtocol.SLT
{
    using GameProtocol.Protocol;
    using Photon.SocketServer.Rpc;
    using System.Collections.Generic;

    public class SLT2_Response : ResponseBase
    {
        public SLT2_Response(Dictionary<byte, object> data) : base(data)
        {
            base.CodeRun = "SLT2";
        }

        public SLT2_Response()
        {
            base.CodeRun = "SLT2";
        }

        public override void SetCodeRun()
        {
            base.CodeRun = "SLT2";
        }

        [DataMember(Code=13, IsOptional=false)]
        public byte[][] MainSlots { get; set; }

        [DataMember(Code=14, IsOptional=false)]
        public byte[][] SubSlots { get; set; }

        [DataMember(Code=0x10, IsOptional=false)]
        public byte WinType { get; set; }

        [DataMember(Code=0x12, IsOptional=false)]
        public WinLine[] WinLines { get; set; }

        [DataMember(Code=15, IsOptional=false)]
        public long WinCash { get; set; }

        [DataMember(Code=0x11, IsOptional=false)]
        public long CurrentCash { get; set; }
    }
}
