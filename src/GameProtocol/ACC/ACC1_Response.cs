/*
 * Response for ACC1 with no fields of its own. It passes the received dictionary to the base and
 * tags itself ACC1 in both the constructor and SetCodeRun.
 */
using System;
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using System.Collections.Generic;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class ACC1_Response : ResponseBase {
        public ACC1_Response(Dictionary<Byte, Object> data) : base(data) {
            CodeRun = "ACC1";
        }

        public override void SetCodeRun() {
            
            CodeRun = "ACC1";
        }
        
        
    }
}
