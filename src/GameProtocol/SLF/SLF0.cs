/*
 * Defines the SLF0 request, which has no members, and its response, which returns two required
 * 64-bit arrays: Blinds under code 10 and Jackpot under code 12. SetCodeRun writes "SLF0" in both
 * classes, and both response constructors set Flag to 0.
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
///  Code=SLF0 base=Request 
/// </summary>

namespace GameProtocol.SLF
{
    public class SLF0_Request : RequestBase
    {
		public SLF0_Request (IRpcProtocol protocol, OperationRequest operationRequest)
			: base(protocol, operationRequest)
		{
        }
        public SLF0_Request ()
		{ }

		#region implemented abstract members of RequestBase
		public override void SetCodeRun ()
		{
			this.CodeRun = "SLF0";
		}
		#endregion



    }

    
    /// <summary>
    /// Blinds holds 64-bit values here, while the SLF1, SLF2 and SLF4 requests send Blind under the
    /// same code 10 as a 32-bit int.
    /// </summary>
    public class SLF0_Response : ResponseBase
    {
        public SLF0_Response(Dictionary<byte, object> dict)
            : base(dict)
        { Flag = 0; }
        public SLF0_Response()
        { Flag = 0; }

        //List phòng
        [DataMember(Code = 10, IsOptional = false)]
        public DataInt64[] Blinds { get; set; }

        //Jackpot
        [DataMember(Code = 12, IsOptional = false)]
        public DataInt64[] Jackpot { get; set; }

		#region implemented abstract members of ResponseBase
		public override void SetCodeRun ()
		{
			this.CodeRun = "SLF0";
		}
		#endregion
    }
}
