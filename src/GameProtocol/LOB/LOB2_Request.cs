/*
 * LOB2 request with game id, blind, channel, level, table id, table password and type, each a
 * required parameter under its own DataMember code.
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.LOB
{
    public class LOB2_Request : RequestBase
    {
        /// <summary>
        /// Unlike the parameterless constructor, this one does not set CodeRun.
        /// </summary>
        public LOB2_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public LOB2_Request()
        {
            CodeRun = "LOB2";
        }

        [DataMember(Code = 10, IsOptional = false)]
        public string GameId { get; set; }

        [DataMember(Code = 13, IsOptional = false)]
        public int Blind { get; set; }

        [DataMember(Code = 11, IsOptional = false)]
        public int Channel { get; set; }

        [DataMember(Code = 12, IsOptional = false)]
        public int Level { get; set; }

        [DataMember(Code = 14, IsOptional = false)]
        public int TableId { get; set; }

        /// <summary>
        /// TablePass is required as well, so every request must carry a code-24 parameter even when
        /// no password is meant.
        /// </summary>
        [DataMember(Code = 24, IsOptional = false)]
        public string TablePass { get; set; }

        [DataMember(Code = 23, IsOptional = false)]
        public int Type { get; set; }
    }
}
