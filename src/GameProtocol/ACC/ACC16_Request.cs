/*
 * Request for ACC16 with one required 64-bit user ID under key 12, the same layout as the ACC15
 * request but tagged ACC16.
 */
using System;
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using Photon.SocketServer;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class ACC16_Request : RequestBase {
        public ACC16_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest) {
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
        /// CodeRun is not assigned here; SetCodeRun sets ACC16.
        /// </summary>
        public ACC16_Request() {
        }

        public override void SetCodeRun() {
            
            CodeRun = "ACC16";
        }
    }
}
