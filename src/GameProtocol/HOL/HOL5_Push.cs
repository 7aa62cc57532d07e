/*
 * Push in the HOL group that carries updated current cash under key 18 and blind under key 12,
 * both marked required, plus optional silver under key 23. These keys match the ones used in the
 * HOL1 and HOL2 responses.
 */
namespace GameProtocol.HOL
{
    using System.Collections.Generic;
    using Photon.SocketServer.Rpc;

    public class HOL5_Push : GameProtocol.Protocol.PushBase
    {
        public HOL5_Push(Dictionary<byte, object> data) : base(data)
        {
            CodeRun = "HOL5";
        }

        public override void SetCodeRun()
        {
            CodeRun = "HOL5";
        }

        [DataMember(Code = 18, IsOptional = false)]
        public long CurrentCash { get; set; }

        [DataMember(Code = 12, IsOptional = false)]
        public long CurrentBlind { get; set; }

        [DataMember(Code = 23, IsOptional = true)]
        public long CurrentSilver { get; set; }
    }
}
