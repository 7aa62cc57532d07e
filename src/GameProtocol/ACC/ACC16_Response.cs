/*
 * Response for ACC16 with a friend total. Its constructor only forwards the dictionary and sets no
 * code, SetCodeRun assigns ACC16, and TotalFriend has no DataMember attribute.
 */
using System;
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using System.Collections.Generic;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class ACC16_Response : ResponseBase {
        public ACC16_Response(Dictionary<Byte, Object> dict) : base(dict) {
            
        }

        public override void SetCodeRun() {
            
            CodeRun = "ACC16";
        }
        
        
        
        
        /// <summary> 
				///***
				///totalFriend
				///Int32
				///***
				///Total Friend
				///*** 
				///</summary> 
		public int TotalFriend { get; set; }
    
    }
}
