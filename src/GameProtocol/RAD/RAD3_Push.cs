/*
 * Defines the RAD3 push, carrying two required 64-bit values: CurrentCash under code 17 and
 * WinCash under code 18. Both constructors set Flag to 0, and SetCodeRun writes "RAD3" into
 * CodeRun.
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
///  Code=RAD3 base=Push 
///  This push is sent to specific player
/// </summary>

namespace GameProtocol.RAD
{
    /// <summary>
    /// Code 17 holds CurrentCash here as in the RAD2 push and RAD10 response, so cash is read from
    /// one key in each.
    /// </summary>
    public class RAD3_Push : PushBase
    {
        public RAD3_Push(Dictionary<byte, object> dict)
            : base(dict)
        { Flag = 0;}
        public RAD3_Push()
        { Flag = 0; }

		#region implemented abstract members of PushBase
		public override void SetCodeRun ()
		{
			this.CodeRun = "RAD3";
		}
		#endregion

        //Player Cash
        [DataMember(Code = 17, IsOptional = false)]
        public DataInt64 CurrentCash { get; set; }

        //Change Cash
        [DataMember(Code = 18, IsOptional = false)]
        public DataInt64 WinCash { get; set; }
	}
}
