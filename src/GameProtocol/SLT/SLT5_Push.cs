/*
 * Push message tagged SLT5 that carries one optional SLT_Player under code 0x17, the same code
 * SLT5_Response uses for its array of players. Both constructors set Flag to 0.
 */
namespace GameProtocol.SLT
{
    using GameProtocol.Protocol;
    using Photon.SocketServer.Rpc;
    using System.Collections.Generic;

    public class SLT5_Push : PushBase
    {
        public SLT5_Push(Dictionary<byte, object> dict) : base(dict)
        {
            base.Flag = 0;
        }

        public SLT5_Push()
        {
            base.Flag = 0;
        }

        public override void SetCodeRun()
        {
            base.CodeRun = "SLT5";
        }

        [DataMember(Code=0x17, IsOptional=true)]
        public global::GameProtocol.SLT.SLT_Player Player { get; set; }
    }
}
