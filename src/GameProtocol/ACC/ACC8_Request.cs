/*
 * Request for ACC8 with no parameters; only the ACC8 code is set, by the parameterless constructor
 * and by SetCodeRun.
 */
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using Photon.SocketServer;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class ACC8_Request : RequestBase {
        public ACC8_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest) {
        }
        
        public ACC8_Request() {
			CodeRun = "ACC8";
        }

        public override void SetCodeRun() {
            
            CodeRun = "ACC8";
        }
        
    }
}
