/*
 * Request for ACC6 with one required phone-number string under key 22. The parameterless
 * constructor and SetCodeRun both tag it ACC6; a null string is left for the handler to deal with.
 */
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using Photon.SocketServer;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class ACC6_Request : RequestBase {
        public ACC6_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest) {
        }
        
        public ACC6_Request() {
			CodeRun = "ACC6";
        }

        public override void SetCodeRun() {
            
            CodeRun = "ACC6";
        }
				
        /// <summary> 
				///PhoneNumber 
				///***
				///string
				///phone number
				///*** 
				///</summary> 
		[DataMember(Code = (byte)22, IsOptional = false)]
		public string PhoneNumber { get; set; }
        
    }
}
