/*
 * Defines the BSF0 request with no parameters. Neither constructor sets CodeRun, so only
 * SetCodeRun assigns "BSF0".
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.BSF
{
    public class BSF0_Request: RequestBase
    {
        public BSF0_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public BSF0_Request() { }

        public override void SetCodeRun()
        {
            CodeRun = "BSF0";
        }
    }
}
