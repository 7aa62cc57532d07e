/*
 * Request for ACC14 sharing the ACC12/ACC13 layout: optional language (key 43), nickname (key 18)
 * and page number (key 45). Any unset string stays null and an unset page stays 0 on the object.
 */
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using Photon.SocketServer;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class ACC14_Request : RequestBase {
        public ACC14_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest) {
        }
		
        /// <summary> 
				///language 
				///***
				///string
				///History lich su
				///*** 
				///</summary> 
		[DataMember(Code = (byte)43, IsOptional = true)]
		public string Language { get; set; }
        
        
		
        /// <summary> 
				///Nickname 
				///***
				///string
				///Nickname
				///*** 
				///</summary> 
		[DataMember(Code = (byte)18, IsOptional = true)]
		public string Nickname { get; set; }
        
        
		
        /// <summary> 
				///Pagenumber 
				///***
				///int32
				///Pagenumber
				///*** 
				///</summary> 
		[DataMember(Code = (byte)45, IsOptional = true)]
		public int Page { get; set; }
        
        /// <summary>
        /// Leaves CodeRun unassigned; only SetCodeRun gives this request the ACC14 code.
        /// </summary>
        public ACC14_Request() {
        }

        public override void SetCodeRun() {
            
            CodeRun = "ACC14";
        }
    }
}
