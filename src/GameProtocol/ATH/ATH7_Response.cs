/*
 * Defines the ATH7 response, which returns required Username and Password strings keyed by ATH
 * parameter codes. The constructor and SetCodeRun both set CodeRun to "ATH7", so they must be kept
 * in step.
 */
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;
using ParameterCode = GameProtocol.ATH.ATH_ParameterCode;

namespace GameProtocol.ATH
{
	public class ATH7_Response : ResponseBase
	{
		public ATH7_Response(Dictionary<byte, object> data) : base(data)
		{
			CodeRun = "ATH7";
		}

		[DataMember(Code = (byte)ParameterCode.Username, IsOptional = false)]
		public string Username { get; set; }

		[DataMember(Code = (byte)ParameterCode.Password, IsOptional = false)]
		public string Password { get; set; }
		public override void SetCodeRun()
		{
			CodeRun = "ATH7";
		}
	}
}
