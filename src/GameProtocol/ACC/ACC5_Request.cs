using System;
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using Photon.SocketServer;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    /// <summary>
    /// Gives cash to another user. Cash (16), OTP (24, int), the target UserId (12) and Note (27)
    /// are all required. Note shares key 27 with ACC5_Push.Message.
    /// </summary>
    public class ACC5_Request : RequestBase {
        public ACC5_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest) {
        }
        
        public ACC5_Request() {
			CodeRun = "ACC5";
        }

        public override void SetCodeRun() {
            
            CodeRun = "ACC5";
        }
				
        /// <summary> 
				///Cash 
				///***
				///Int64
				///amount money
				///*** 
				///</summary> 
		[DataMember(Code = (byte)16, IsOptional = false)]
		public long Cash { get; set; }
        
        /// <summary> 
				///OTP 
				///***
				///Int32
				///OTP 6 Digit
				///*** 
				///</summary> 
		[DataMember(Code = (byte)24, IsOptional = false)]
		public int OTP { get; set; }
        
        /// <summary> 
				///UserId 
				///***
				///Int64
				///Target user Id
				///*** 
				///</summary> 
		[DataMember(Code = (byte)12, IsOptional = false)]
		public long UserId { get; set; }
        
        /// <summary> 
				///Note 
				///***
				///String
				///Give cash note
				///*** 
				///</summary> 
		[DataMember(Code = (byte)27, IsOptional = false)]
		public string Note { get; set; }
        
    }
}
