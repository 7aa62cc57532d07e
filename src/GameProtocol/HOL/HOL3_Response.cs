/*
 * Response to HOL3 that returns an array of HighLowHistory records under key 21. Unlike the other
 * HOL response fields, this key is marked not optional.
 */
namespace GameProtocol.HOL
{
    using System.Collections.Generic;
    using Photon.SocketServer.Rpc;

    public class HOL3_Response : GameProtocol.Protocol.ResponseBase
    {
        private Dictionary<byte, object> data;

        public HOL3_Response(Dictionary<byte, object> data) : base(data)
        {
            CodeRun = "HOL3";
        }

        public override void SetCodeRun()
        {
            CodeRun = "HOL3";
        }

        [DataMember(Code = 21, IsOptional = false)]
        public HighLowHistory[] Histories { get; set; }
    }
}
