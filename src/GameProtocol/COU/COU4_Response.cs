/*
 * Response carrying a List of GiftCard under required code 15. Neither constructor assigns
 * CodeRun, so the "COU4" tag comes only from SetCodeRun.
 */
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;

namespace GameProtocol.COU
{
    public class COU4_Response : ResponseBase
    {
        public COU4_Response()
        {

        }
        public COU4_Response(Dictionary<byte, object> data)
            : base(data)
        {
        }
        public override void SetCodeRun()
        {
            CodeRun = "COU4"; ;
        }
        [DataMember(Code = (byte)15, IsOptional = false)]
        public List<GiftCard> MyCards { get; set; }
    }
}
