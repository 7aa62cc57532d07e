/*
 * Push message tagged SLT6 carrying a sender id, a receiver id and an action string under codes
 * 0x18 to 0x1a, the same codes and types as SLT6_Request. Here all three are required, and both
 * constructors set Flag to 0.
 */
namespace GameProtocol.SLT
{
    using GameProtocol.Protocol;
    using Photon.SocketServer.Rpc;
    using System;
    using System.Collections.Generic;

    public class SLT6_Push : PushBase
    {
        public SLT6_Push(Dictionary<byte, object> dict) : base(dict)
        {
            base.Flag = 0;
        }

        public SLT6_Push()
        {
            base.Flag = 0;
        }

        public override void SetCodeRun()
        {
            base.CodeRun = "SLT6";
        }

        [DataMember(Code=0x18, IsOptional=false)]
        public long FromID { get; set; }

        [DataMember(Code=0x19, IsOptional=false)]
        public long ToID { get; set; }

        [DataMember(Code=0x1a, IsOptional=false)]
        public string Action { get; set; }
    }
}
