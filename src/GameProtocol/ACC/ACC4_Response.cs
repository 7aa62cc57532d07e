/*
 * Response for ACC4 with the same two required balances as ACC3: Cash under key 16 and CashSafe
 * under key 15. The constructor and SetCodeRun both assign ACC4, so the object is tagged whichever
 * path builds it.
 */
using System;
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using System.Collections.Generic;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class ACC4_Response : ResponseBase {
        public ACC4_Response(Dictionary<Byte, Object> data) : base(data) {
            CodeRun = "ACC4";
        }

        public override void SetCodeRun() {
            
            CodeRun = "ACC4";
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
