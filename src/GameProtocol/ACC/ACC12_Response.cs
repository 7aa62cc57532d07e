/*
 * Response for ACC12, shaped exactly like the ACC11 response: optional WhoTrusts history entries
 * under key 31 and the page number under key 45. An unset Page reads as 0, and the code ACC12 is
 * assigned in the constructor and in SetCodeRun.
 */
using System;
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using System.Collections.Generic;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class ACC12_Response : ResponseBase {
        public ACC12_Response(Dictionary<Byte, Object> dict) : base(dict) {
            CodeRun = "ACC12";
        }

        public override void SetCodeRun() {
            
            CodeRun = "ACC12";
        }
				
        /// <summary> 
				///***
				///whohistories
				///history
				///*** 
				///</summary> 
		[DataMember(Code = (byte)31, IsOptional = true)]
		public WhoTrusts[] Histories { get; set; }
        
        /// <summary> 
				///***
				///page
				///int
				///*** 
				///</summary> 
		[DataMember(Code = (byte)45, IsOptional = true)]
		public int Page { get; set; }
        
        
        
    }
}
