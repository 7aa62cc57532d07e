/*
 * LPG3 response that carries a required list of LPGHistory records under code 22; LPGHistory and
 * its byte layout are defined alongside LPG5_Response.
 */
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;

namespace GameProtocol.LPG
{
    public class LPG3_Response : ResponseBase
    {
        public LPG3_Response(Dictionary<byte, object> dict)
            : base(dict)
        {
            Flag = 0;
        }

        public LPG3_Response()
        {
            Flag = 0;
        }

        public override void SetCodeRun()
        {
            CodeRun = "LPG3";
        }

        [DataMember(Code = 22, IsOptional = false)]
        public List<LPGHistory> Histories { get; set; }
    }
}
