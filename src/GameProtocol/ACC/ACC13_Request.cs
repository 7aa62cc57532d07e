/*
 * Request for ACC13, with the same three optional fields as ACC12: language (key 43), nickname
 * (key 18) and page (key 45). Keys are per message, so these numbers must match what the ACC13
 * handler reads, not any other operation's layout.
 */
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using Photon.SocketServer;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class ACC13_Request : RequestBase {
        public ACC13_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest) {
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
        /// Sets nothing here; the ACC13 code comes only from SetCodeRun in this class.
        /// </summary>
        public ACC13_Request() {
        }

        public override void SetCodeRun() {
            
            CodeRun = "ACC13";
        }
    }
}
