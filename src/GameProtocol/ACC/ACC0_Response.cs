/*
 * Holds the account profile returned for ACC0, built from a byte-keyed dictionary with CodeRun
 * fixed to "ACC0". The properties with codes 10 to 26 and code 32 are marked required; the rest
 * are optional profile, social and VIP details. Codes are not in declaration order. Each code is
 * the key for its property, so it must stay unique within the class and must not reuse
 * ResponseBase's codes 3 and 4.
 */
using System.Collections.Generic;
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.ACC
{
    public class ACC0_Response : ResponseBase
    {
        /// <summary>
        /// Passes the dictionary to ResponseBase, whose constructor sets Flag to ANSWER, then sets
        /// CodeRun; SetCodeRun assigns the same value.
        /// </summary>
        public ACC0_Response(Dictionary<byte, object> data) : base(data)
        {
            CodeRun = "ACC0";
        }

        public override void SetCodeRun()
        {
            CodeRun = "ACC0";
        }


        /// <summary>
        /// Codes 12 and 10 match those of ACC0_Request, but UserId here is a long rather than a
        /// string.
        /// </summary>
        [DataMember(Code = 12, IsOptional = false)]
        public long UserId { get; set; }

        [DataMember(Code = 10, IsOptional = false)]
        public string Username { get; set; }

        [DataMember(Code = 18, IsOptional = false)]
        public string Nickname { get; set; }

        /// <summary>
        /// Cash, CashSafe and CashSilver are three separate long balances under codes 16, 15 and
        /// 32.
        /// </summary>
        [DataMember(Code = 16, IsOptional = false)]
        public long Cash { get; set; }

        [DataMember(Code = 15, IsOptional = false)]
        public long CashSafe { get; set; }

        [DataMember(Code = 32, IsOptional = false)]
        public long CashSilver { get; set; }

        [DataMember(Code = 19, IsOptional = false)]
        public byte VipId { get; set; }

        [DataMember(Code = 21, IsOptional = false)]
        public string Avatar { get; set; }

        [DataMember(Code = 22, IsOptional = false)]
        public string PhoneNumber { get; set; }

        [DataMember(Code = 26, IsOptional = false)]
        public int VipPoint { get; set; }

        /// <summary>
        /// Every property from here on is optional; value-type ones such as TotalFriend or Myself
        /// stay at 0 or false when not set.
        /// </summary>
        [DataMember(Code = 33, IsOptional = true)]
        public int TotalFriend { get; set; }

        [DataMember(Code = 34, IsOptional = true)]
        public string Gender { get; set; }

        [DataMember(Code = 35, IsOptional = true)]
        public int Age { get; set; }

        [DataMember(Code = 36, IsOptional = true)]
        public string Married { get; set; }

        [DataMember(Code = 37, IsOptional = true)]
        public int Level { get; set; }

        [DataMember(Code = 38, IsOptional = true)]
        public int Like { get; set; }

        [DataMember(Code = 39, IsOptional = true)]
        public List<UserGames> Games { get; set; }

        [DataMember(Code = 40, IsOptional = true)]
        public string Description { get; set; }

        [DataMember(Code = 41, IsOptional = true)]
        public string Online { get; set; }

        [DataMember(Code = 42, IsOptional = true)]
        public bool Myself { get; set; }

        [DataMember(Code = 47, IsOptional = true)]
        public bool ChatAble { get; set; }

        [DataMember(Code = 48, IsOptional = true)]
        public byte IsFriend { get; set; }

        [DataMember(Code = 44, IsOptional = true)]
        public int Trust { get; set; }

        [DataMember(Code = 50, IsOptional = true)]
        public string UrlTwitter { get; set; }

        [DataMember(Code = 49, IsOptional = true)]
        public string UrlFacebook { get; set; }

        [DataMember(Code = 43, IsOptional = true)]
        public string Language { get; set; }

        [DataMember(Code = 52, IsOptional = true)]
        public bool IsLiked { get; set; }

        /// <summary>
        /// VipDetails uses code 23, which falls among the required codes, yet it is optional.
        /// </summary>
        [DataMember(Code = 23, IsOptional = true)]
        public VipDetail[] VipDetails { get; set; }

        /// <summary>
        /// MarriedValue and GenderValue are strings kept apart from Married and Gender, under codes
        /// 55 and 54.
        /// </summary>
        [DataMember(Code = 55, IsOptional = true)]
        public string MarriedValue { get; set; }

        [DataMember(Code = 54, IsOptional = true)]
        public string GenderValue { get; set; }

        [DataMember(Code = 53, IsOptional = true)]
        public int PublicProfile { get; set; }
    }
}
