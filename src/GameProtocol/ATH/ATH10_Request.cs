/*
 * Defines the Serializable ATH10 request, whose six required strings carry a TwitterID, full,
 * first and last names, an avatar and a platform, each bound to an ATH parameter code. Neither
 * constructor sets CodeRun, and SetCodeRun assigns "ATH10".
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;
using System;
using ParameterCode = GameProtocol.ATH.ATH_ParameterCode;

namespace GameProtocol.ATH
{
	[Serializable]
	public class ATH10_Request : RequestBase
	{
		public ATH10_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
		{

		}

		public ATH10_Request() { }

		public override void SetCodeRun()
		{
			CodeRun = "ATH10";
		}

		[DataMember(Code = (byte)ParameterCode.TwitterID, IsOptional = false)]
		public string TwitterID { get; set; }

		[DataMember(Code = (byte)ParameterCode.Fullname, IsOptional = false)]
		public string Fullname { get; set; }

		[DataMember(Code = (byte)ParameterCode.Firstname, IsOptional = false)]
		public string Firstname { get; set; }

		[DataMember(Code = (byte)ParameterCode.Lastname, IsOptional = false)]
		public string Lastname { get; set; }

		[DataMember(Code = (byte)ParameterCode.Avatar, IsOptional = false)]
		public string Avatar { get; set; }

        [DataMember(Code = (byte)ParameterCode.Platform, IsOptional = false)]
        public string Platform { get; set; }
    }
}
