/*
 * SLT5 reply holding an optional array of SLT_Player under code 0x17. Both constructors set Flag
 * to 0, and SetCodeRun tags it SLT5.
 */
namespace GameProtocol.SLT
{
    using GameProtocol.Protocol;
    using Photon.SocketServer.Rpc;
    using System.Collections.Generic;

    public class SLT5_Response : ResponseBase
    {
        public SLT5_Response(Dictionary<byte, object> dict) : base(dict)
        {
            base.Flag = 0;
        }

        public SLT5_Response()
        {
            base.Flag = 0;
        }

        public override void SetCodeRun()
        {
            base.CodeRun = "SLT5";
        }

        [DataMember(Code=0x17, IsOptional=true)]
        public SLT_Player[] Players { get; set; }
    }
}
