/*
 * Response for ACC8 returning a required array of Distributor records under key 30. Each record
 * has its own Serialize and Desserialize pair, and its Level byte tells the entries apart.
 */
using System;
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using System.Collections.Generic;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class ACC8_Response : ResponseBase {
        public ACC8_Response(Dictionary<Byte, Object> data) : base(data) {
            CodeRun = "ACC8";
        }

        public override void SetCodeRun() {
            
            CodeRun = "ACC8";
        }
				
        /// <summary> 
				///***
				///Distributors
				///Distributor
				///***
				///level 1 level 2 level3
				///*** 
				///</summary> 
		[DataMember(Code = (byte)30, IsOptional = false)]
		public Distributor[] Distributors { get; set; }
        
        
        
    }
}
