/*
 * Defines the ATH6 request, which declares no parameters; only SetCodeRun assigns CodeRun, setting
 * it to "ATH6".
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.ATH
{
	public class ATH6_Request : RequestBase
	{
		public ATH6_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
		{

		}

		public ATH6_Request() { }

		public override void SetCodeRun()
		{
			CodeRun = "ATH6";
		}
	}
}
