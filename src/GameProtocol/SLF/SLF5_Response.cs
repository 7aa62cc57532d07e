/*
 * Reply to SLF5 that can echo the sender id, receiver id and action under the same codes as
 * SLF5_Request, and add CurrentCash under 0x11. Every member is optional, so a reply may carry any
 * subset, and both constructors set Flag to 0.
 */
namespace GameProtocol.SLF
{
    using GameProtocol.Protocol;
    using Photon.SocketServer.Rpc;
    using System;
    using System.Collections.Generic;

    public class SLF5_Response : ResponseBase
    {
        public SLF5_Response(Dictionary<byte, object> dict) : base(dict)
        {
            base.Flag = 0;
        }

        public SLF5_Response()
        {
            base.Flag = 0;
        }

        public override void SetCodeRun()
        {
            base.CodeRun = "SLF5";
        }

        [DataMember(Code=0x1d, IsOptional=true)]
        public long FromID { get; set; }

        [DataMember(Code=30, IsOptional=true)]
        public long ToID { get; set; }

        [DataMember(Code=0x1f, IsOptional=true)]
        public string Action { get; set; }

        [DataMember(Code=0x11, IsOptional=true)]
        public long CurrentCash { get; set; }
    }
}
