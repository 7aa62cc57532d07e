/*
 * Request for ACC15 whose only field is a 64-bit user ID under key 12. IsOptional is false, which
 * marks it as a parameter that every ACC15 request must carry.
 */
using System;
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using Photon.SocketServer;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class ACC15_Request : RequestBase {
        public ACC15_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest) {
        }
		
        /// <summary> 
				///userId 
				///***
				///Int64
				///User ID
				///*** 
				///</summary> 
		[DataMember(Code = (byte)12, IsOptional = false)]
		public long UserId { get; set; }
        
        /// <summary>
        /// Does not set CodeRun; SetCodeRun supplies ACC15.
        /// </summary>
        public ACC15_Request() {
        }

        public override void SetCodeRun() {
            
            CodeRun = "ACC15";
        }
    }
}
