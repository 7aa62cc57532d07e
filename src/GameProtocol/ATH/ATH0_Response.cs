/*
 * Defines the ATH0 response, a flat record of fourteen required and four optional values, each
 * keyed by an ATH parameter code. It mixes 64-bit cash amounts, int counters, a one-byte VIP id
 * and several strings. The constructor and SetCodeRun both set CodeRun to "ATH0", so a change to
 * the code string means editing both.
 */
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;
using ParameterCode = GameProtocol.ATH.ATH_ParameterCode;


namespace GameProtocol.ATH
{
    public class ATH0_Response : ResponseBase
    {
        public ATH0_Response(Dictionary<byte, object> dict) : base(dict)
        {
            CodeRun = "ATH0";
        }
		public override void SetCodeRun()
        {
            CodeRun = "ATH0";
        }

        /// <summary>
        /// UserId and every cash field are long and hold 64-bit values, while VipId is a single
        /// byte and is limited to 0-255.
        /// </summary>
        [DataMember(Code = (byte)ParameterCode.UserId, IsOptional = false)]
        public long UserId { get; set; }

        [DataMember(Code = (byte)ParameterCode.Nickname, IsOptional = false)]
        public string Nickname { get; set; }

        [DataMember(Code = (byte)ParameterCode.Cash, IsOptional = false)]
        public long Cash { get; set; }

        [DataMember(Code = (byte)ParameterCode.CashSafe, IsOptional = false)]
        public long CashSafe { get; set; }

		[DataMember(Code = (byte)ParameterCode.GameID, IsOptional = false)]
		public string GameId { get; set; }

		[DataMember(Code = (byte)ParameterCode.VipID, IsOptional = false)]
		public byte VipId { get; set; }

		[DataMember(Code = (byte)ParameterCode.Avatar, IsOptional = false)]
		public string Avatar { get; set; }

		[DataMember(Code = (byte)ParameterCode.Session, IsOptional = false)]
		public string Session { get; set; }

		[DataMember(Code = (byte)ParameterCode.PhoneNumber, IsOptional = false)]
		public string PhoneNumber { get; set; }

		[DataMember(Code = (byte)ParameterCode.VipPoint, IsOptional = false)]
		public int VipPoint { get; set; }

		[DataMember(Code = (byte)ParameterCode.TotalSpin, IsOptional = false)]
		public int TotalSpin { get; set; }

		[DataMember(Code = (byte)ParameterCode.CashSilver, IsOptional = false)]
		public long CashSilver { get; set; }

		[DataMember(Code = (byte)ParameterCode.GiftCodeCount, IsOptional = false)]
		public int GiftCodeCount { get; set; }

		[DataMember(Code = (byte)ParameterCode.MailCount, IsOptional = false)]
		public int MailCount { get; set; }

        /// <summary>
        /// Optional members such as IsExChange hold the C# default of 0 when they are not set.
        /// </summary>
        [DataMember(Code = (byte)ParameterCode.IsExChange, IsOptional = true)]
        public byte IsExChange { get; set; }

		/// <summary>
		/// CountDown travels under the NextKickTime parameter code, so the property name and its
		/// wire key differ, and it has to be looked up by the code.
		/// </summary>
		[DataMember(Code = (byte)ParameterCode.NextKickTime, IsOptional = true)]
		public long CountDown { get; set; }

		[DataMember(Code = (byte)ParameterCode.UrlUpdate, IsOptional = true)]
		public string UrlUpdate { get; set; }

		[DataMember(Code = (byte)ParameterCode.IsProfileComplete, IsOptional = true)]
		public int IsProfileComplete { get; set; }
    }
}
