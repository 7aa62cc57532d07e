/*
 * Defines the ATH2 request, which declares no parameters. SetCodeRun is the only place here that
 * assigns its code, "ATH2".
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.ATH
{
    public class ATH2_Request: RequestBase
    {
        public ATH2_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {

        }

        public ATH2_Request() { }

        public override void SetCodeRun()
        {
            CodeRun = "ATH2";
        }

    }
}
