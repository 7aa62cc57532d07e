/*
 * Response payload for the ACC11 operation: a page of WhoTrusts history entries under key 31 and
 * the page number under key 45, both optional. The constructor passes the received dictionary to
 * the base and tags the object ACC11, and SetCodeRun sets the same code again.
 */
using System;
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using System.Collections.Generic;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class ACC11_Response : ResponseBase {
        public ACC11_Response(Dictionary<Byte, Object> dict) : base(dict) {
            CodeRun = "ACC11";
        }

        public override void SetCodeRun() {
            
            CodeRun = "ACC11";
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
