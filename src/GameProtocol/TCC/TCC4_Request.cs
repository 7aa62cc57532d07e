/*
 * Request TCC4 adds no members to RequestBase and only sets CodeRun to "TCC4". TCC4_Response
 * answers under that code with per-user TCCHistoryByUser entries.
 */
using Photon.SocketServer;
using Photon.SocketServer.Rpc;
using GameProtocol;
using GameProtocol.Protocol;
using GameProtocol.TTC;

namespace GameProtocol.TCC
{
    /// <summary>
    /// TCC4
    /// Request by User
    /// </summary>
    public class TCC4_Request : RequestBase
    {

        public TCC4_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest) {
        }

        public TCC4_Request() {
        }
        public override void SetCodeRun()
        {
            CodeRun = "TCC4";
        }
    }
}
