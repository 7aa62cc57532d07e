/*
 * Response for ACC3 reporting two required 64-bit balances: Cash under key 16 and CashSafe under
 * key 15. The same pair and keys appear in the ACC4 and ACC6 responses, so a client can read all
 * three with the same field mapping.
 */
using System;
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using System.Collections.Generic;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class ACC3_Response : ResponseBase {
        public ACC3_Response(Dictionary<Byte, Object> data) : base(data) {
            CodeRun = "ACC3";
        }

        public override void SetCodeRun() {
            
            CodeRun = "ACC3";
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
