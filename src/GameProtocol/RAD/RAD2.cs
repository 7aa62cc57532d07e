/*
 * Defines the RAD2 request, response and push. The request sends a byte DogId under code 15 and a
 * 64-bit CashBet under code 16, both required. The response declares no members, and the push
 * carries required Nickname, CurrentCash, CashBet, TotalBet and DogId values. SetCodeRun writes
 * "RAD2" in each class.
 */
using Photon.SocketServer.Rpc;
using System;
using System.Collections.Generic;
using GameProtocol.Protocol;

using DataInt16 = System.Int16;
using DataInt32 = System.Int32;
using DataInt64 = System.Int64;
using DataByte = System.Byte;
using DataFloat = System.Single;
using DataBool = System.Boolean;
using DataString = System.String;
using Photon.SocketServer;
/// <summary>
///  Code=RAD2 base=Request 
/// </summary>

namespace GameProtocol.RAD
{
    /// <summary>
    /// DogId is a single byte, so its values range from 0 to 255.
    /// </summary>
    public class RAD2_Request : RequestBase
    {
		public RAD2_Request (IRpcProtocol protocol, OperationRequest operationRequest)
			: base(protocol, operationRequest)
		{
        }
        public RAD2_Request ()
		{ }

		#region implemented abstract members of RequestBase
		public override void SetCodeRun ()
		{
			this.CodeRun = "RAD2";
		}
		#endregion

        //Dog index
        [DataMember(Code = 15, IsOptional = false)]
        public DataByte DogId { get; set; }

        //The amount of bid
        [DataMember(Code = 16, IsOptional = false)]
        public DataInt64 CashBet { get; set; }

    }

    
    /// <summary>
    /// Declares no members, so it carries only base-class fields and the Flag of 0 set by both
    /// constructors.
    /// </summary>
    public class RAD2_Response : ResponseBase
    {
        public RAD2_Response(Dictionary<byte, object> dict)
            : base(dict)
        { Flag = 0; }
        public RAD2_Response()
        { Flag = 0; }


		#region implemented abstract members of ResponseBase
		public override void SetCodeRun ()
		{
			this.CodeRun = "RAD2";
		}
		#endregion
    }

    /// <summary>
    ///  Code=RAD2 base=Push
    /// </summary>
    public class RAD2_Push : PushBase
    {
        /// <summary>
        /// Codes 15 and 16 name DogId and CashBet here as in the request, so one key means the same
        /// value in both directions.
        /// </summary>
        public RAD2_Push(Dictionary<byte, object> dict)
            : base(dict)
        { Flag = 0; }
        public RAD2_Push()
        { Flag = 0; }

		#region implemented abstract members of PushBase
		public override void SetCodeRun ()
		{
			this.CodeRun = "RAD2";
		}
		#endregion

        //Nickname
        [DataMember(Code = 21, IsOptional = false)]
        public DataString Nickname { get; set; }

        //Player Cash
        [DataMember(Code = 17, IsOptional = false)]
        public DataInt64 CurrentCash { get; set; }

        //The amount of bid
        [DataMember(Code = 16, IsOptional = false)]
        public DataInt64 CashBet { get; set; }

        //Total bid
        [DataMember(Code = 22, IsOptional = false)]
        public DataInt64 TotalBet { get; set; }

        //Dog index
        [DataMember(Code = 15, IsOptional = false)]
        public DataByte DogId { get; set; }
    }
}
