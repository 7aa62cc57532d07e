/*
 * Defines the ATH0 request, which has required Username, Password and Session strings and an
 * optional Language string, each bound to its ATH parameter code by DataMember.
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;
using ParameterCode = GameProtocol.ATH.ATH_ParameterCode;

namespace GameProtocol.ATH
{
    public class ATH0_Request: RequestBase
    {
        public ATH0_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        /// <summary>
        /// Neither constructor here assigns CodeRun, so the value "ATH0" comes only from
        /// SetCodeRun.
        /// </summary>
        public ATH0_Request() { }

		public override void SetCodeRun()
        {
            CodeRun = "ATH0";
        }

		[DataMember(Code = (byte)ParameterCode.Username, IsOptional = false)]
        public string Username { get; set; }

		[DataMember(Code = (byte)ParameterCode.Password, IsOptional = false)]
        public string Password { get; set; }

		[DataMember(Code = (byte)ParameterCode.Session, IsOptional = false)]
        public string Session { get; set; }

		[DataMember(Code = (byte)ParameterCode.Language, IsOptional = true)]
        public string Language { get; set; }

    }
}
