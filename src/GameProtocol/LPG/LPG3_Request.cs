/*
 * LPG3 request with no parameters; neither constructor sets CodeRun, which this class assigns only
 * in SetCodeRun, as "LPG3".
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.LPG
{
    public class LPG3_Request : RequestBase
    {
        public LPG3_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public LPG3_Request()
        {
        }

        public override void SetCodeRun()
        {
            CodeRun = "LPG3";
        }
    }
}
