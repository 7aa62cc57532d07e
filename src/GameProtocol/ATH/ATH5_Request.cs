/*
 * Builds the ATH5 operation request from a player's Facebook profile. Each property is sent under
 * the ATH_ParameterCode key named in its DataMember attribute. SetCodeRun stamps the CodeRun text
 * that identifies the message.
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;
using System;
using ParameterCode = GameProtocol.ATH.ATH_ParameterCode;

namespace GameProtocol.ATH
{
	/// <summary>
	/// Request ATH5 with Facebook profile fields, all six required. The reply, ATH5_Response,
	/// carries the username and password to log in with.
	/// </summary>
	[Serializable]
	public class ATH5_Request : RequestBase
	{
		/// <summary>
		/// Used when the request arrives as a Photon OperationRequest; the protocol and the request
		/// go straight to RequestBase.
		/// </summary>
		public ATH5_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
		{

		}

		public ATH5_Request() { }

		/// <summary>
		/// The code run is a string literal here because CodeRunDefine has no ATH5 entry.
		/// </summary>
		public override void SetCodeRun()
		{
			CodeRun = "ATH5";
		}

		[DataMember(Code = (byte)ParameterCode.FacebookID, IsOptional = false)]
		public string FacebookID { get; set; }

		[DataMember(Code = (byte)ParameterCode.Fullname, IsOptional = false)]
		public string Fullname { get; set; }

		[DataMember(Code = (byte)ParameterCode.Firstname, IsOptional = false)]
		public string Firstname { get; set; }

		[DataMember(Code = (byte)ParameterCode.Lastname, IsOptional = false)]
		public string Lastname { get; set; }

		[DataMember(Code = (byte)ParameterCode.Avatar, IsOptional = false)]
		public string Avatar { get; set; }

		/// <summary>
		/// Platform is plain text; nothing in this class limits its values.
		/// </summary>
		[DataMember(Code = (byte)ParameterCode.Platform, IsOptional = false)]
		public string Platform { get; set; }
	}
}
