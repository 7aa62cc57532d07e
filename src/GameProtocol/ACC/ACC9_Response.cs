/*
 * Response for ACC9 with one required 64-bit cash amount under key 16. ACC9 is set in both the
 * constructor and SetCodeRun.
 */
using System;
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using System.Collections.Generic;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class ACC9_Response : ResponseBase {
        public ACC9_Response(Dictionary<Byte, Object> data) : base(data) {
            CodeRun = "ACC9";
        }

        public override void SetCodeRun() {
            
            CodeRun = "ACC9";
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
