/*
 * Defines the ATH1 request with three required strings, Username, Password and Captcha, each tied
 * to its ATH parameter code by DataMember.
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;
using ParameterCode = GameProtocol.ATH.ATH_ParameterCode;

namespace GameProtocol.ATH
{
    public class ATH1_Request: RequestBase
    {
        public ATH1_Request(IRpcProtocol protocol, OperationRequest operationRequest)
            : base(protocol, operationRequest)
        {

        }

        /// <summary>
        /// Neither constructor assigns CodeRun, and SetCodeRun supplies "ATH1", so an instance
        /// built either way relies on that call to carry its code.
        /// </summary>
        public ATH1_Request() { }

        public override void SetCodeRun()
        {
            CodeRun = "ATH1";
        }

		[DataMember(Code = (byte)ParameterCode.Username, IsOptional = false)]
        public string Username { get; set; }

		[DataMember(Code = (byte)ParameterCode.Password, IsOptional = false)]
		public string Password { get; set; }
		[DataMember(Code = (byte)ParameterCode.Captcha, IsOptional = false)]
		public string Captcha { get; set; }

    }
}
