/*
 * Request for ACC17 with a required 64-bit user ID under key 12 and an optional bool under key 48.
 * An IsFriend that is left unset reads as false.
 */
using System;
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using Photon.SocketServer;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class ACC17_Request : RequestBase {
        public ACC17_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest) {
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
				///isFriend 
				///***
				///bool
				///Search Friend Only
				///*** 
				///</summary> 
		[DataMember(Code = (byte)48, IsOptional = true)]
		public bool IsFriend { get; set; }
        
        /// <summary>
        /// Assigns no CodeRun; within this class only SetCodeRun sets ACC17.
        /// </summary>
        public ACC17_Request() {
        }

        public override void SetCodeRun() {
            
            CodeRun = "ACC17";
        }
    }
}
