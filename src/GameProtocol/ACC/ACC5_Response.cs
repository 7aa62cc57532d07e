/*
 * Response for ACC5 returning one required 64-bit cash amount under key 16. ACC5 is set in the
 * constructor and again in SetCodeRun.
 */
using System;
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using System.Collections.Generic;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class ACC5_Response : ResponseBase {
        public ACC5_Response(Dictionary<Byte, Object> data) : base(data) {
            CodeRun = "ACC5";
        }

        public override void SetCodeRun() {
            
            CodeRun = "ACC5";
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
