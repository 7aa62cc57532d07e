/*
 * Defines the Serializable ATH10 response, which returns required Username and Password strings.
 * The constructor and SetCodeRun both set CodeRun to "ATH10", so changing the code means editing
 * both.
 */
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System;
using System.Collections.Generic;
using ParameterCode = GameProtocol.ATH.ATH_ParameterCode;

namespace GameProtocol.ATH
{
	[Serializable]
	public class ATH10_Response : ResponseBase
	{
		public ATH10_Response(Dictionary<byte, object> data) : base(data)
		{
			CodeRun = "ATH10";
		}

		[DataMember(Code = (byte)ParameterCode.Username, IsOptional = false)]
		public string Username { get; set; }

		[DataMember(Code = (byte)ParameterCode.Password, IsOptional = false)]
		public string Password { get; set; }
		public override void SetCodeRun()
		{
			CodeRun = "ATH10";
		}
	}
}
