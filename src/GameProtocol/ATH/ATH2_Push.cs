/*
 * Defines the ATH2 push with four optional int counters: DotChat, DotMail, TotalMsg and
 * InviteTotal. Its constructor does not assign CodeRun, so the value "ATH2" comes only from
 * SetCodeRun.
 */
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;
using ParameterCode = GameProtocol.ATH.ATH_ParameterCode;

namespace GameProtocol.ATH
{
    public class ATH2_Push : PushBase
    {
        public ATH2_Push(Dictionary<byte, object> data) : base(data)
        {

        }
		public override void SetCodeRun()
        {
            CodeRun = "ATH2";
        }

		/// <summary>
		/// Each counter is optional and may be left out, and an unset int reads as 0.
		/// </summary>
		[DataMember(Code = (byte)ParameterCode.DotChat, IsOptional = true)]
        public int DotChat { get; set; }

		[DataMember(Code = (byte)ParameterCode.DotMail, IsOptional = true)]
        public int DotMail { get; set; }

		[DataMember(Code = (byte)ParameterCode.TotalMsg, IsOptional = true)]
        public int TotalMsg { get; set; }

		[DataMember(Code = (byte)ParameterCode.InviteTotal, IsOptional = true)]
		public int InviteTotal { get; set; }

    }
}
