/*
 * Request TCC3 adds no members to RequestBase and only sets CodeRun to "TCC3". TCC3_Response uses
 * the same code when it returns its TCCHistory entries.
 */
using Photon.SocketServer;
using Photon.SocketServer.Rpc;
using GameProtocol;
using GameProtocol.Protocol;
using GameProtocol.TTC;

namespace GameProtocol.TCC
{
    /// <summary>
    /// TCC3
    /// Request Histroy
    /// </summary>
    public class TCC3_Request : RequestBase
    {
        public TCC3_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest) {
        }

        public TCC3_Request() {
        }
        public override void SetCodeRun()
        {
            CodeRun = "TCC3";
        }
    }
}
