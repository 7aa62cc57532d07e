/*
 * LPG5 request with no parameters; neither constructor sets CodeRun, which this class assigns only
 * in SetCodeRun, as "LPG5".
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.LPG
{
    public class LPG5_Request : RequestBase
    {
        public LPG5_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public LPG5_Request()
        {
        }

        public override void SetCodeRun()
        {
            CodeRun = "LPG5";
        }
    }
}
