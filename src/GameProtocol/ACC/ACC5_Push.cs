using System;
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using System.Collections.Generic;
using Photon.SocketServer;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    /// <summary>
    /// Pushed notice of a cash gift. GiveCash (25), Sender (18), Message (27), Cash (16), VipPoint
    /// (26) and VipId (19) are all required. Sender reuses key 18, which holds Nickname elsewhere,
    /// and Message reuses 27, the Note key of ACC5_Request.
    /// </summary>
    public class ACC5_Push : PushBase {
        /// <summary>
        /// Built only from a received parameter dictionary; this class has no parameterless
        /// constructor.
        /// </summary>
        public ACC5_Push(Dictionary<Byte, Object> data) : base(data) {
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
				///GiveCash 
				///***
				///Int64
				///amount give money
				///*** 
				///</summary> 
		[DataMember(Code = (byte)25, IsOptional = false)]
		public long GiveCash { get; set; }
        
        /// <summary> 
				///Sender 
				///***
				///String
				///sender name
				///*** 
				///</summary> 
		[DataMember(Code = (byte)18, IsOptional = false)]
		public string Sender { get; set; }
        
        /// <summary> 
				///Message 
				///***
				///String
				///gift message
				///*** 
				///</summary> 
		[DataMember(Code = (byte)27, IsOptional = false)]
		public string Message { get; set; }
        
        /// <summary> 
				///VipPoint 
				///***
				///Int32
				///current vip point
				///*** 
				///</summary> 
		[DataMember(Code = (byte)26, IsOptional = false)]
		public int VipPoint { get; set; }
        
        /// <summary> 
				///VipId 
				///***
				///Byte
				///current vip level
				///*** 
				///</summary> 
		[DataMember(Code = (byte)19, IsOptional = false)]
		public byte VipId { get; set; }
        
        
        public override void SetCodeRun() {
            
            CodeRun = "ACC5";
        }
        
    }
}
