/*
 * Response for ACC6 with two required 64-bit balances: Cash under key 16 and CashSafe under key
 * 15. This is the same field set and keys as the ACC3 and ACC4 responses, so changes to one layout
 * should be weighed against the others.
 */
using System;
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using System.Collections.Generic;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class ACC6_Response : ResponseBase {
        public ACC6_Response(Dictionary<Byte, Object> data) : base(data) {
            CodeRun = "ACC6";
        }

        public override void SetCodeRun() {
            
            CodeRun = "ACC6";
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
				///CashSafe 
				///***
				///Int64
				///amount cash safe
				///*** 
				///</summary> 
		[DataMember(Code = (byte)15, IsOptional = false)]
		public long CashSafe { get; set; }
        
        
    }
}
