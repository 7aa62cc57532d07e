/*
 * Request for ACC2 carrying no parameters. Only the operation code is set, by the parameterless
 * constructor and by SetCodeRun; the protocol constructor hands everything to the base.
 */
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using Photon.SocketServer;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class ACC2_Request : RequestBase {
        public ACC2_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest) {
        }
        
        public ACC2_Request() {
			CodeRun = "ACC2";
        }

        public override void SetCodeRun() {
            
            CodeRun = "ACC2";
        }
        
    }
}
