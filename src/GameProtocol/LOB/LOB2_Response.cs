/*
 * LOB2 response that returns a table id under code 14, the same code the LOB2 request and push use
 * for their TableId.
 */
using Photon.SocketServer;
using Photon.SocketServer.Rpc;
using GameProtocol.Protocol;
using System.Collections.Generic;

namespace GameProtocol.LOB
{
    public class LOB2_Response : ResponseBase
    {
        public LOB2_Response()
        {
            CodeRun = "LOB2";
        }

        public LOB2_Response(Dictionary<byte, object> data)
            : base(data)
        {
            CodeRun = "LOB2";
        }

        [DataMember(Code = 14, IsOptional = false)]
        public int TableId { get; set; }
    }
}
