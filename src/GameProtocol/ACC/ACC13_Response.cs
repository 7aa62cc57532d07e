/*
 * Response for ACC13 returning one page of WhoTrusts history entries (key 31) and the page number
 * (key 45). Both are optional, so a receiver must handle a null Histories array and a Page of 0.
 */
using System;
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using System.Collections.Generic;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class ACC13_Response : ResponseBase {
        public ACC13_Response(Dictionary<Byte, Object> dict) : base(dict) {
            CodeRun = "ACC13";
        }

        public override void SetCodeRun() {
            
            CodeRun = "ACC13";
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
