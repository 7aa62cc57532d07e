/*
 * Defines the ATH7 request, which declares no parameters; only SetCodeRun assigns CodeRun, setting
 * it to "ATH7".
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.ATH
{
	public class ATH7_Request : RequestBase
	{
		public ATH7_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
		{

		}

		public ATH7_Request() { }

		public override void SetCodeRun()
		{
			CodeRun = "ATH7";
		}
	}
}
