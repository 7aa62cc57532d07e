/*
 * Defines the BSF7 request with no parameters. Neither constructor sets CodeRun, and SetCodeRun
 * gives it the value "CHD7", not "BSF7", so anything matching on the code string sees "CHD7".
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.BSF
{
    public class BSF7_Request : RequestBase
    {
        public BSF7_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public BSF7_Request() { }

        public override void SetCodeRun()
        {
            CodeRun = "CHD7";
        }
    }
}
