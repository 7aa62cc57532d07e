/*
 * Request for the ACC12 operation with three optional inputs: a language string (key 43), a
 * nickname (key 18) and a page number (key 45). The two-argument constructor builds it from an
 * incoming OperationRequest through the base, and the parameterless one is for building it in
 * code.
 */
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using Photon.SocketServer;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class ACC12_Request : RequestBase {
        public ACC12_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest) {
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
        /// This constructor assigns no CodeRun itself; within this class the ACC12 code is set only
        /// by SetCodeRun.
        /// </summary>
        public ACC12_Request() {
        }

        public override void SetCodeRun() {
            
            CodeRun = "ACC12";
        }
    }
}
