/*
 * Request for ACC4 with two required 64-bit values: a cash amount under key 16 and an OTP under
 * key 24. The ACC5 request sends its OTP under the same key as a 32-bit int, so the type under key
 * 24 depends on the operation.
 */
using System;
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using Photon.SocketServer;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class ACC4_Request : RequestBase {
        public ACC4_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest) {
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
				///OTP 
				///***
				///Int64
				///OTP 6 Digits
				///*** 
				///</summary> 
		[DataMember(Code = (byte)24, IsOptional = false)]
		public long OTP { get; set; }
        
        /// <summary>
        /// Tags an in-code instance with ACC4 before it is sent.
        /// </summary>
        public ACC4_Request() {
			CodeRun = "ACC4";
        }

        public override void SetCodeRun() {
            
            CodeRun = "ACC4";
        }
    }
}
