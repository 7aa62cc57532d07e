/*
 * LPG1 response that carries game status: dice, a state byte, session, remaining time, histories,
 * jackpot, language, game id, user count, per-slot bet counts and money, the caller's own bets,
 * winning slots and points, and the player list. Every member is optional, so a sender may fill
 * only some of them.
 */
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;

namespace GameProtocol.LPG
{
    public class LPG1_Response : ResponseBase
    {
        public LPG1_Response(Dictionary<byte, object> dict)
            : base(dict)
        {
            Flag = 0;
        }

        public LPG1_Response()
        {
            Flag = 0;
        }

        public override void SetCodeRun()
        {
            CodeRun = "LPG1";
        }

        [DataMember(Code = 21, IsOptional = true)]
        public List<int[]> Dices { get; set; }

        [DataMember(Code = 16, IsOptional = true)]
        public byte GameState { get; set; }

        [DataMember(Code = 18, IsOptional = true)]
        public long GameSession { get; set; }

        [DataMember(Code = 17, IsOptional = true)]
        public long RemainTime { get; set; }

        [DataMember(Code = 22, IsOptional = true)]
        public List<int[]> Histories { get; set; }

        [DataMember(Code = 15, IsOptional = true)]
        public long JackPot { get; set; }

        [DataMember(Code = 20, IsOptional = true)]
        public string Language { get; set; }

        [DataMember(Code = 19, IsOptional = true)]
        public string GameID { get; set; }

        [DataMember(Code = 29, IsOptional = true)]
        public int UserCount { get; set; }

        /// <summary>
        /// BetCount, BetMoney and MyBet are separate lists; nothing here ties their lengths or
        /// indices together.
        /// </summary>
        [DataMember(Code = 27, IsOptional = true)]
        public List<int> BetCount { get; set; }

        [DataMember(Code = 28, IsOptional = true)]
        public List<long> BetMoney { get; set; }

        [DataMember(Code = 31, IsOptional = true)]
        public List<long> MyBet { get; set; }

        [DataMember(Code = 32, IsOptional = true)]
        public int[] WinSlots { get; set; }

        [DataMember(Code = 33, IsOptional = true)]
        public int[] WinPoints { get; set; }

        /// <summary>
        /// Players holds LPG_Player objects, which have their own Serialize and Desserialize
        /// methods and RegisterType 16.
        /// </summary>
        [DataMember(Code = 34, IsOptional = true)]
        public List<LPG_Player> Players { get; set; }
    }
}
