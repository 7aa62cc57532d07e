using System;
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using Photon.SocketServer;
using GameProtocol.Protocol;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    /// <summary>
    /// Profile update in which every field is optional, so one request may carry any subset. Keys
    /// are Nickname 18, Avatar 21, PhoneNumber 22, Password 11, OldPassword 29, Otp 24, GenderValue
    /// 54, Age 35, MarriedValue 55, Description 40, PublicProfile 53, UrlFacebook 49 and UrlTwitter
    /// 50. Otp is an int here, as in ACC5_Request, while ACC4_Request sends key 24 as a long.
    /// </summary>
    public class ACC1_Request : RequestBase {
        public ACC1_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest) {
        }
        
        /// <summary>
        /// Assigns CodeRun at construction too, so a request built here carries "ACC1" before
        /// SetCodeRun runs.
        /// </summary>
        public ACC1_Request() {
			CodeRun = "ACC1";
        }

        public override void SetCodeRun() {
            
            CodeRun = "ACC1";
        }
				
        /// <summary> 
				///Nickname 
				///***
				///string
				///Profile: Nick Name
				///*** 
				///</summary> 
		[DataMember(Code = (byte)18, IsOptional = true)]
		public string Nickname { get; set; }
        
        
		
        /// <summary> 
				///Avatar 
				///***
				///string
				///Profile: avatar
				///*** 
				///</summary> 
		[DataMember(Code = (byte)21, IsOptional = true)]
		public string Avatar { get; set; }
        
        
		
        /// <summary> 
				///PhoneNumber 
				///***
				///string
				///Profile: Phone number
				///*** 
				///</summary> 
		[DataMember(Code = (byte)22, IsOptional = true)]
		public string PhoneNumber { get; set; }
        
        
		
        /// <summary> 
				///Password 
				///***
				///string
				///Profile: Password
				///*** 
				///</summary> 
		[DataMember(Code = (byte)11, IsOptional = true)]
		public string Password { get; set; }
        
        
		
        /// <summary> 
				///OldPassword 
				///***
				///string
				///Profile: Old Password
				///*** 
				///</summary> 
		[DataMember(Code = (byte)29, IsOptional = true)]
		public string OldPassword { get; set; }
        
        
		
        /// <summary> 
				///Otp 
				///***
				///Int32
				///Profile: Otp
				///*** 
				///</summary> 
		[DataMember(Code = (byte)24, IsOptional = true)]
		public int Otp { get; set; }
        
		
        /// <summary> 
				///GenderValue 
				///***
				///string
				///Profile: gender value
				///*** 
				///</summary> 
		[DataMember(Code = (byte)54, IsOptional = true)]
		public string GenderValue { get; set; }
        
        
		
        /// <summary> 
				///Age 
				///***
				///Int32
				///Profile: age
				///*** 
				///</summary> 
		[DataMember(Code = (byte)35, IsOptional = true)]
		public int Age { get; set; }
        
        
		
        /// <summary> 
				///MarriedValue 
				///***
				///string
				///Profile: married Value
				///*** 
				///</summary> 
		[DataMember(Code = (byte)55, IsOptional = true)]
		public string MarriedValue { get; set; }
        
		
        /// <summary> 
				///Description 
				///***
				///string
				///Profile: description
				///*** 
				///</summary> 
		[DataMember(Code = (byte)40, IsOptional = true)]
		public string Description { get; set; }
        
		
        /// <summary> 
				///PublicProfile 
				///***
				///Int32
				///Profile: publicProfile
				///*** 
				///</summary> 
		[DataMember(Code = (byte)53, IsOptional = true)]
		public int PublicProfile { get; set; }
        
		
        /// <summary> 
				///UrlFacebook 
				///***
				///string
				///Profile: url Facebook
				///*** 
				///</summary> 
		[DataMember(Code = (byte)49, IsOptional = true)]
		public string UrlFacebook { get; set; }
        
        
		
        /// <summary> 
				///UrlTwitter 
				///***
				///string
				///Profile: url Twitter
				///*** 
				///</summary> 
		[DataMember(Code = (byte)50, IsOptional = true)]
		public string UrlTwitter { get; set; }
        
        
    }
}
