/*
 * Request TCC1 adds no members of its own to RequestBase. Both constructors leave all setup to the
 * base class, and SetCodeRun only sets CodeRun to "TCC1".
 */
using Photon.SocketServer;
using Photon.SocketServer.Rpc;
using GameProtocol;
using GameProtocol.Protocol;
using GameProtocol.TTC;

namespace GameProtocol.TCC
{
    /// <summary>
    /// TCC1
    /// Join Room 
    /// Yeu cau vao Room
    /// </summary>
    public class TCC1_Request : RequestBase
    {
        public TCC1_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest) {
        }

        public TCC1_Request() {
        }
        public override void SetCodeRun()
        {
            CodeRun = "TCC1";
        }
    }
}
