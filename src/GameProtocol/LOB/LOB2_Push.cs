/*
 * Push message for LOB2 that carries an error code and message with a game id and table id; all
 * four are required members, each keyed by the code in its DataMember attribute.
 */
using GameProtocol.Protocol;
using System.Collections.Generic;
using Photon.SocketServer.Rpc;

namespace GameProtocol.LOB
{
    public class LOB2_Push : PushBase
    {
        public LOB2_Push()
        {
            // Both constructors set CodeRun, so a push rebuilt from a dictionary keeps the "LOB2"
            // code.
            CodeRun = "LOB2";
        }

        public LOB2_Push(Dictionary<byte, object> dict)
            : base(dict)
        {
            CodeRun = "LOB2";
        }

        [DataMember(Code = 4, IsOptional = false)]
        public string ErrorMsg { get; set; }

        [DataMember(Code = 3, IsOptional = false)]
        public int ErrorCode { get; set; }

        [DataMember(Code = 10, IsOptional = false)]
        public string GameId { get; set; }

        [DataMember(Code = 14, IsOptional = false)]
        public int TableId { get; set; }
    }
}
