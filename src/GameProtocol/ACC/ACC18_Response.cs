/*
 * Response for ACC18: an optional WhoTrusts history array under key 31 and the page number under
 * key 45. ACC18 is assigned both in the constructor and in SetCodeRun.
 */
using System;
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using System.Collections.Generic;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class ACC18_Response : ResponseBase {
        public ACC18_Response(Dictionary<Byte, Object> data) : base(data) {
            CodeRun = "ACC18";
        }

        public override void SetCodeRun() {
            
            CodeRun = "ACC18";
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
