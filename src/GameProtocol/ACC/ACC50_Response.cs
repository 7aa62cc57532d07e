/*
 * Response for ACC50 holding a required array of GiveCashHistory entries under key 31. Keys are
 * scoped to each message: in the ACC11 response the same key 31 carries WhoTrusts entries instead.
 */
using System;
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using System.Collections.Generic;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class ACC50_Response : ResponseBase {
        public ACC50_Response(Dictionary<Byte, Object> data) : base(data) {
            CodeRun = "ACC50";
        }

        public override void SetCodeRun() {
            
            CodeRun = "ACC50";
        }
				
        /// <summary> 
				///***
				///Histories
				///GiveCashHistory
				///histories
				///*** 
				///</summary> 
		[DataMember(Code = (byte)31, IsOptional = false)]
		public GiveCashHistory[] Histories { get; set; }
        
        
        
    }
}
