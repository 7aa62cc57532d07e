/*
 * LPG4 request with no parameters; neither constructor sets CodeRun, which this class assigns only
 * in SetCodeRun, as "LPG4".
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.LPG
{
    public class LPG4_Request : RequestBase
    {
        public LPG4_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public LPG4_Request()
        {
        }

        public override void SetCodeRun()
        {
            CodeRun = "LPG4";
        }
    }
}
