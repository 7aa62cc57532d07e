/*
 * Defines the SLF5 push, carrying required 64-bit FromID and ToID values and an Action string
 * under codes 29, 30 and 31. Both constructors set Flag to 0, and SetCodeRun writes "SLF5" into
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
///  Code=SLF5 base=Push 
/// </summary>

namespace GameProtocol.SLF
{
    /// <summary>
    /// These members mirror the RAD10 push, but under codes 29 to 31 rather than 26 to 28.
    /// </summary>
    public class SLF5_Push : PushBase
    {
        public SLF5_Push(Dictionary<byte, object> dict)
            : base(dict)
        { Flag = 0;}
        public SLF5_Push()
        { Flag = 0; }

		#region implemented abstract members of PushBase
		public override void SetCodeRun ()
		{
			this.CodeRun = "SLF5";
		}
		#endregion

        //Id Điểm spin 
        [DataMember(Code = 29, IsOptional = false)]
        public DataInt64 FromID { get; set; }

        //Id Điểm spin 
        [DataMember(Code = 30, IsOptional = false)]
        public DataInt64 ToID { get; set; }

        //Action
        [DataMember(Code = 31, IsOptional = false)]
        public DataString Action { get; set; }

	}
}
