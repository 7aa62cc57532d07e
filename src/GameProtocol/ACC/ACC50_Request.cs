/*
 * Request for ACC50 with no parameters. Neither constructor assigns a code, so the ACC50 code
 * comes only from SetCodeRun.
 */
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using Photon.SocketServer;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class ACC50_Request : RequestBase {
        public ACC50_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest) {
        }
        
        /// <summary>
        /// Empty on purpose in the shown code; CodeRun stays unset until SetCodeRun runs.
        /// </summary>
        public ACC50_Request() {
        }

        public override void SetCodeRun() {
            
            CodeRun = "ACC50";
        }
        
    }
}
