/*
 * Request TCC5 carries no fields of its own and only tags itself with CodeRun "TCC5".
 * TCC5_Response is the reply class that shares that code.
 */
using Photon.SocketServer;
using Photon.SocketServer.Rpc;
using GameProtocol;
using GameProtocol.Protocol;
using GameProtocol.TTC;

namespace GameProtocol.TCC
{
    /// <summary>
    /// TCC5
    /// Request Reset countdown Time
    /// </summary>
    public class TCC5_Request : RequestBase
    {
        public TCC5_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest) {
        }

        public TCC5_Request() {
        }
        public override void SetCodeRun()
        {
            CodeRun = "TCC5";
        }
    }
}
