/*
 * Request for ACC7 with one required 64-bit cash amount under key 16. The parameterless
 * constructor and SetCodeRun both assign ACC7.
 */
using System;
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using Photon.SocketServer;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class ACC7_Request : RequestBase {
        public ACC7_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest) {
        }
        
        public ACC7_Request() {
			CodeRun = "ACC7";
        }

        public override void SetCodeRun() {
            
            CodeRun = "ACC7";
        }
				
        /// <summary> 
				///Cash 
				///***
				///Int64
				///amount money
				///*** 
				///</summary> 
		[DataMember(Code = (byte)16, IsOptional = false)]
		public long Cash { get; set; }
        
    }
}
