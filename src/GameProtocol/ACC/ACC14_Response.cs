/*
 * Response for ACC14: an optional WhoTrusts history array under key 31 and the page number under
 * key 45. The constructor and SetCodeRun both assign ACC14, so either path leaves the object
 * tagged with its own operation code.
 */
using System;
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using System.Collections.Generic;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class ACC14_Response : ResponseBase {
        public ACC14_Response(Dictionary<Byte, Object> dict) : base(dict) {
            CodeRun = "ACC14";
        }

        public override void SetCodeRun() {
            
            CodeRun = "ACC14";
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
