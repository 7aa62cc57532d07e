/*
 * Request for ACC18 with the same optional fields as the ACC12 to ACC14 requests: language (key
 * 43), nickname (key 18) and page (key 45). It differs from them in how its parameterless
 * constructor handles the operation code.
 */
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using Photon.SocketServer;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class ACC18_Request : RequestBase {
        public ACC18_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest) {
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
        /// Unlike the ACC12 to ACC14 requests, this parameterless constructor sets CodeRun itself,
        /// so an instance built in code carries ACC18 even before SetCodeRun is called.
        /// </summary>
        public ACC18_Request() {
            CodeRun = "ACC18";
        }

        public override void SetCodeRun() {
            
            CodeRun = "ACC18";
        }
    }
}
