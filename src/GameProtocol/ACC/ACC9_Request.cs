/*
 * Request for ACC9 with a required gift-code string (key 28), a required captcha string (key 17)
 * and an optional bool under key 51. An unset GiftcodeFromLanding reads as false.
 */
using System;
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using Photon.SocketServer;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class ACC9_Request : RequestBase {
        public ACC9_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest) {
        }
        
        /// <summary>
        /// Sets ACC9 so an instance made in code is tagged before SetCodeRun.
        /// </summary>
        public ACC9_Request() {
			CodeRun = "ACC9";
        }

        public override void SetCodeRun() {
            
            CodeRun = "ACC9";
        }
				
        /// <summary> 
				///GiftCode 
				///***
				///String
				///Gift Code
				///*** 
				///</summary> 
		[DataMember(Code = (byte)28, IsOptional = false)]
		public string GiftCode { get; set; }
        
        /// <summary> 
				///Captcha 
				///***
				///String
				///Captcha
				///*** 
				///</summary> 
		[DataMember(Code = (byte)17, IsOptional = false)]
		public string Captcha { get; set; }
        
        /// <summary> 
				///giftcodeFromLanding 
				///***
				///Boolean
				///có nguồn gốc land
				///*** 
				///</summary> 
		[DataMember(Code = (byte)51, IsOptional = true)]
		public bool GiftcodeFromLanding { get; set; }
        
    }
}
