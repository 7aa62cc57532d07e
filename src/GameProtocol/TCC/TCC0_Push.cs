/*
 * Push message tagged TCC0 that carries one optional TCCPlayer under code 20. Both constructors
 * set Flag to 0, and SetCodeRun supplies the TCC0 tag.
 */
namespace GameProtocol.TCC
{
    using GameProtocol.Protocol;
    using Photon.SocketServer;
    using Photon.SocketServer.Rpc;
    using System.Collections.Generic;

    public class TCC0_Push : PushBase
    {
        public TCC0_Push(Dictionary<byte, object> dict) : base(dict)
        {
            base.Flag = 0;
        }

        public TCC0_Push()
        {
            base.Flag = 0;
        }

        public override void SetCodeRun()
        {
            base.CodeRun = "TCC0";
        }

        [DataMember(Code=20, IsOptional=true)]
        public TCCPlayer Player { get; set; }
    }
}
