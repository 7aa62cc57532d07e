using Photon.SocketServer.Rpc;
using GameProtocol;
using GameProtocol.Protocol;
using GameProtocol.TTC;

namespace GameProtocol.TCC
{
    /// <summary>
    /// TCC0
    /// Lay thong tin cua room khi vao game
    /// </summary>
    public class TCC0_Response : ResponseBase
    {
        /// <summary>
        /// Phiên game
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)19, IsOptional = true)]
        public long GameSession { get; set; }

        /// <summary>
        /// Trạng thái game
        /// Bầu cua state
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)10, IsOptional = true)]
        public byte GameState { get; set; }

        /// <summary>
        /// remaintime
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)11, IsOptional = true)]
        public long RemainTime { get; set; }

        /// <summary>
        /// Số tiền cược của From user
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)13, IsOptional = true)]
        public long[] CurrentBets { get; set; }

        /// <summary>
        /// Tổng tiền cược của from User
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)12, IsOptional = true)]
        public long[] TotalBets { get; set; }

        /// <summary>
        /// Thông tin người chơi trong table
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)20, IsOptional = true)]
        public TCCPlayer[] Players { get; set; }

        /// <summary>
        /// dices
        /// Khi game phase2 thi dice nay moi co gia tri
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)14, IsOptional = true)]
        public byte[] Dices { get; set; }

        /// <summary>
        /// old dices
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)23, IsOptional = true)]
        public byte[] OldDices { get; set; }
        
        /// <summary>
        /// Builds the room state received on joining. Every member here is optional, so
        /// GameSession, GameState and RemainTime may stay 0, and Dices, OldDices, Players,
        /// CurrentBets and TotalBets may be null; check the arrays before indexing. Codes 10 and 11
        /// match TCC5_Push, and codes 12 and 13 match TCC6_Response.
        /// </summary>
        public TCC0_Response(System.Collections.Generic.Dictionary<byte, object> dict) : base(dict) {
            // This runs after the base constructor, so Flag ends up 0 whatever the base set.
            Flag = (byte)0;
        }

        public TCC0_Response() {
            Flag = (byte)0;
        }
        public override void SetCodeRun()
        {
            // This string identifies the message as TCC0; every other class here pairs its
            // request, response and push under one shared code.
            CodeRun = "TCC0";
        }
    }
}
