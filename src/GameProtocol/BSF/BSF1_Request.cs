/*
 * Defines the BSF1 request with no parameters; only SetCodeRun assigns its code, "BSF1".
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.BSF
{
	public class BSF1_Request : RequestBase
	{
		public BSF1_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
		{
		}

		public BSF1_Request() { }

		public override void SetCodeRun()
		{
			CodeRun = "BSF1";
		}
	}
}
