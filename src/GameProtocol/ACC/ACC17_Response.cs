/*
 * Response for ACC17 with a friend total and no DataMember key on it. The constructor sets no
 * code; SetCodeRun assigns ACC17.
 */
using System;
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using System.Collections.Generic;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class ACC17_Response : ResponseBase {
        public ACC17_Response(Dictionary<Byte, Object> dict) : base(dict) {
            
        }

        public override void SetCodeRun() {
            
            CodeRun = "ACC17";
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
