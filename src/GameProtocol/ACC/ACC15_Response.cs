/*
 * Response for ACC15 holding one optional 32-bit friend total under key 33. If the value is never
 * set, the int property reads as 0, so 0 can mean either no friends or no value sent.
 */
using System;
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using System.Collections.Generic;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class ACC15_Response : ResponseBase {
        public ACC15_Response(Dictionary<Byte, Object> dict) : base(dict) {
            CodeRun = "ACC15";
        }

        public override void SetCodeRun() {
            
            CodeRun = "ACC15";
        }
				
        /// <summary> 
				///***
				///totalFriend
				///Int32
				///***
				///Total Friend
				///*** 
				///</summary> 
		[DataMember(Code = (byte)33, IsOptional = true)]
		public int TotalFriend { get; set; }
        
        
        
    }
}
