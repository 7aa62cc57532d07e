/*
 * Empty SLT7 reply: it has no data members, both constructors set Flag to 0, and SetCodeRun sets
 * the SLT7 tag.
 */
namespace GameProtocol.SLT
{
    using GameProtocol.Protocol;
    using Photon.SocketServer.Rpc;
    using System.Collections.Generic;

    public class SLT7_Response : ResponseBase
    {
        public SLT7_Response(Dictionary<byte, object> dict) : base(dict)
        {
            base.Flag = 0;
        }

        public SLT7_Response()
        {
            base.Flag = 0;
        }

        public override void SetCodeRun()
        {
            base.CodeRun = "SLT7";
        }
    }
}
