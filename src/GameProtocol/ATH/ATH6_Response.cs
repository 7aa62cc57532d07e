/*
 * Defines the ATH6 response, which returns one required Url string keyed by an ATH parameter code;
 * the constructor and SetCodeRun both set CodeRun to "ATH6".
 */
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;
using ParameterCode = GameProtocol.ATH.ATH_ParameterCode;


namespace GameProtocol.ATH
{
	public class ATH6_Response : ResponseBase
	{
		public ATH6_Response(Dictionary<byte, object> data) : base(data)
		{
			CodeRun = "ATH6";
		}
		public override void SetCodeRun()
		{
			CodeRun = "ATH6";
		}

        [DataMember(Code = (byte)ParameterCode.Url, IsOptional = false)]
        public string Url { get; set; }

    }
}
