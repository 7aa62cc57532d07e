/*
 * Defines the ATH8 request, which declares no parameters of its own. Neither constructor sets
 * CodeRun, and SetCodeRun assigns it "ATH8".
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.ATH
{
    public class ATH8_Request: RequestBase
    {
        public ATH8_Request(IRpcProtocol protocol, OperationRequest operationRequest)
            : base(protocol, operationRequest)
        {
        }

        public ATH8_Request() { }

        public override void SetCodeRun()
        {
            CodeRun = "ATH8";
        }
    }
}
