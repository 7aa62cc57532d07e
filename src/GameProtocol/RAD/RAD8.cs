/*
 * Defines the RAD8 request, which has no members, and its response, which returns an optional
 * RacingDogHistoryByUser array under code 24. SetCodeRun writes "RAD8" in both classes, and both
 * response constructors set Flag to 0.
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
///  Code=RAD8 base=Request 
/// </summary>

namespace GameProtocol.RAD
{
    public class RAD8_Request : RequestBase
    {
		public RAD8_Request (IRpcProtocol protocol, OperationRequest operationRequest)
			: base(protocol, operationRequest)
		{
        }
        public RAD8_Request ()
		{ }

		#region implemented abstract members of RequestBase
		public override void SetCodeRun ()
		{
			this.CodeRun = "RAD8";
		}
		#endregion



    }

    
    /// <summary>
    /// Code 24 names Histories here as in RAD7, but the element type is RacingDogHistoryByUser,
    /// whose layout adds WinCash and CashBets.
    /// </summary>
    public class RAD8_Response : ResponseBase
    {
        public RAD8_Response(Dictionary<byte, object> dict)
            : base(dict)
        { Flag = 0; }
        public RAD8_Response()
        { Flag = 0; }

        //The list of histories
        [DataMember(Code = 24, IsOptional = true)]
        public RacingDogHistoryByUser[] Histories { get; set; }


		#region implemented abstract members of ResponseBase
		public override void SetCodeRun ()
		{
			this.CodeRun = "RAD8";
		}
		#endregion
    }
}
