/*
 * Empty SLF6 reply whose constructors set Flag to 0 and whose SetCodeRun tags it SLF6. It defines
 * no data members of its own.
 */
namespace GameProtocol.SLF
{
    using GameProtocol.Protocol;
    using Photon.SocketServer.Rpc;
    using System.Collections.Generic;

    public class SLF6_Response : ResponseBase
    {
        public SLF6_Response(Dictionary<byte, object> dict) : base(dict)
        {
            base.Flag = 0;
        }

        public SLF6_Response()
        {
            base.Flag = 0;
        }

        public override void SetCodeRun()
        {
            base.CodeRun = "SLF6";
        }
    }
}
