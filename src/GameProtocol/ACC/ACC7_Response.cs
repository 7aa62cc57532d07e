/*
 * Response for ACC7 with two required 64-bit values: Cash under key 16 and CashSilver under key
 * 32. Where the ACC3, ACC4 and ACC6 responses put CashSafe under key 15, this one returns
 * CashSilver under key 32.
 */
using System;
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using System.Collections.Generic;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class ACC7_Response : ResponseBase {
        public ACC7_Response(Dictionary<Byte, Object> data) : base(data) {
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
        
        /// <summary> 
				///CashSilver 
				///***
				///Int64
				///amount silver
				///*** 
				///</summary> 
		[DataMember(Code = (byte)32, IsOptional = false)]
		public long CashSilver { get; set; }
        
        
    }
}
