/*
 * Request for ANN0 with no parameters; only SetCodeRun assigns the ANN0 code.
 */
using Photon.SocketServer;
using Photon.SocketServer.Rpc;
using GameProtocol.Protocol;

namespace GameProtocol.ANN {
    public class ANN0_Request : RequestBase {
        public ANN0_Request() {
        }

        public override void SetCodeRun() {

            CodeRun = "ANN0";
        }    
    }
}
