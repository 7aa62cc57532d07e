/*
 * Response for ACC2 returning the VIP level table as a required VipDetail array under key 23. Each
 * element is a VipDetail, which has its own binary Serialize and Desserialize pair and a readable
 * ToString.
 */
using System;
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using System.Collections.Generic;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class ACC2_Response : ResponseBase {
        public ACC2_Response(Dictionary<Byte, Object> data) : base(data) {
            CodeRun = "ACC2";
        }

        public override void SetCodeRun() {
            
            CodeRun = "ACC2";
        }
				
        /// <summary> 
				///***
				///VipDetail[]
				///Low limit for each vip level
				///*** 
				///</summary> 
		[DataMember(Code = (byte)23, IsOptional = false)]
		public VipDetail[] VipDetails { get; set; }
        
        
        
    }
}
