/*
 * LOB4 push that carries an error code and message, a game id, table id and blind, a message text,
 * an invite timeout in seconds and a count of invited players, all required.
 */
using GameProtocol.Protocol;
using System.Collections.Generic;
using Photon.SocketServer.Rpc;

namespace GameProtocol.LOB
{
    public class LOB4_Push : PushBase
    {
        public LOB4_Push()
        {
            // Both constructors set CodeRun to "LOB4". Blind under code 13 and TableId under code
            // 14 match the codes LOB2_Request uses for the same values.
            CodeRun = "LOB4";
        }

        public LOB4_Push(Dictionary<byte, object> dict)
            : base(dict)
        {
            CodeRun = "LOB4";
        }

        [DataMember(Code = 4, IsOptional = false)]
        public string ErrorMsg { get; set; }

        [DataMember(Code = 3, IsOptional = false)]
        public int ErrorCode { get; set; }

        [DataMember(Code = 10, IsOptional = false)]
        public string GameId { get; set; }

        [DataMember(Code = 14, IsOptional = false)]
        public int TableId { get; set; }

        [DataMember(Code = 13, IsOptional = false)]
        public int Blind { get; set; }

        [DataMember(Code = 27, IsOptional = false)]
        public string Message { get; set; }

        [DataMember(Code = 28, IsOptional = false)]
        public int InviteTimeOutInSec { get; set; }

        [DataMember(Code = 29, IsOptional = false)]
        public int NumberOfInvitedPlayers { get; set; }

    }
}
