/*
 * Defines the SLF4 request, response and push. The request sends a required 32-bit Blind, a string
 * GameId and a 32-bit CashType under codes 10, 11 and 27. The response returns a required
 * IconEvent string and an optional SLF_Player array under code 28, and the push carries a single
 * SLF_Player under that same code. SetCodeRun writes "SLF4" in each class.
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
///  Code=SLF4 base=Request 
/// </summary>

namespace GameProtocol.SLF
{
    /// <summary>
    /// Code 11 holds a string GameId here, while RAD messages use code 11 for a 64-bit RemainTime;
    /// the codes only need to be unique within a single class.
    /// </summary>
    public class SLF4_Request : RequestBase
    {
		public SLF4_Request (IRpcProtocol protocol, OperationRequest operationRequest)
			: base(protocol, operationRequest)
		{
        }
        public SLF4_Request ()
		{ }

		#region implemented abstract members of RequestBase
		public override void SetCodeRun ()
		{
			this.CodeRun = "SLF4";
		}
		#endregion

        /// <summary>
        /// Phòng chơi 
        /// </summary>
        [DataMember(Code = 10, IsOptional = false)]
        public DataInt32 Blind { get; set; }

        //Id của game
        [DataMember(Code = 11, IsOptional = false)]
        public string GameId { get; set; }

        //id of cash type
        [DataMember(Code = 27, IsOptional = false)]
        public DataInt32 CashType { get; set; }

    }

    
    /// <summary>
    /// Players is optional, so a response may carry just IconEvent.
    /// </summary>
    public class SLF4_Response : ResponseBase
    {
        public SLF4_Response(Dictionary<byte, object> dict)
            : base(dict)
        { Flag = 0; }
        public SLF4_Response()
        { Flag = 0; }

		#region implemented abstract members of ResponseBase
		public override void SetCodeRun ()
		{
			this.CodeRun = "SLF4";
		}
		#endregion

        //Icon sự kiện
        [DataMember(Code = 26, IsOptional = false)]
        public string IconEvent { get; set; }

        //Player
        [DataMember(Code = 28, IsOptional = true)]
        public SLF_Player[] Players { get; set; }
    }

    /// <summary>
    /// Code=SLF4
    /// </summary>
    public class SLF4_Push : PushBase
    {
        /// <summary>
        /// Code 28 holds a single SLF_Player here but an array in the response, so each message
        /// must be decoded by its own type.
        /// </summary>
        public SLF4_Push(Dictionary<byte, object> dict)
            : base(dict)
        { Flag = 0;}
        public SLF4_Push()
        { Flag = 0; }

		#region implemented abstract members of PushBase
		public override void SetCodeRun ()
		{
			this.CodeRun = "SLF4";
		}
		#endregion


        //Player
        [DataMember(Code = 28, IsOptional = true)]
        public SLF_Player Player { get; set; }
	}
}
