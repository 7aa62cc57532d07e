/*
 * Request for ACC3 with a single required 64-bit cash amount under key 16. The parameterless
 * constructor and SetCodeRun both tag it ACC3.
 */
using System;
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using Photon.SocketServer;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class ACC3_Request : RequestBase {
        public ACC3_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest) {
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
        
        /// <summary>
        /// Sets the code here so a request built in code is tagged before any SetCodeRun call.
        /// </summary>
        public ACC3_Request() {
			CodeRun = "ACC3";
        }

        public override void SetCodeRun() {
            
            CodeRun = "ACC3";
        }
    }
}
