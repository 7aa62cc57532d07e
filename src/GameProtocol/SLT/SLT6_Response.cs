/*
 * SLT6 reply that can echo the sender id, receiver id and action of SLT6_Request under the same
 * codes, and add CurrentCash under 0x11, the code SLT2_Response and SLF5_Response also use for it.
 * Every member is optional, and both constructors set Flag to 0.
 */
namespace GameProtocol.SLT
{
    using GameProtocol.Protocol;
    using Photon.SocketServer.Rpc;
    using System;
    using System.Collections.Generic;

    public class SLT6_Response : ResponseBase
    {
        public SLT6_Response(Dictionary<byte, object> dict) : base(dict)
        {
            base.Flag = 0;
        }

        public SLT6_Response()
        {
            base.Flag = 0;
        }

        public override void SetCodeRun()
        {
            base.CodeRun = "SLT6";
        }

        [DataMember(Code=0x18, IsOptional=true)]
        public long FromID { get; set; }

        [DataMember(Code=0x19, IsOptional=true)]
        public long ToID { get; set; }

        [DataMember(Code=0x1a, IsOptional=true)]
        public string Action { get; set; }

        [DataMember(Code=0x11, IsOptional=true)]
        public long CurrentCash { get; set; }
    }
}
