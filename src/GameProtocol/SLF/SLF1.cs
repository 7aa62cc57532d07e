/*
 * Defines the SLF1 request, which sends a required 32-bit Blind under code 10, and its response,
 * which returns a required WinFactorItem array under code 24. SetCodeRun writes "SLF1" in both
 * classes.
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
///  Code=SLF1 base=Request 
/// </summary>

namespace GameProtocol.SLF
{
    public class SLF1_Request : RequestBase
    {
		public SLF1_Request (IRpcProtocol protocol, OperationRequest operationRequest)
			: base(protocol, operationRequest)
		{
        }
        public SLF1_Request ()
		{ }

		#region implemented abstract members of RequestBase
		public override void SetCodeRun ()
		{
			this.CodeRun = "SLF1";
		}
		#endregion

        //Phòng chơi
        [DataMember(Code = 10, IsOptional = false)]
        public DataInt32 Blind { get; set; }

    }

    
    /// <summary>
    /// Both constructors assign CodeRun directly rather than setting Flag, so CodeRun already holds
    /// "SLF1" before SetCodeRun is ever called.
    /// </summary>
    public class SLF1_Response : ResponseBase
    {
        public SLF1_Response(Dictionary<byte, object> dict)
            : base(dict)
        { CodeRun = "SLF1"; }
        public SLF1_Response()
        { CodeRun = "SLF1"; }

		#region implemented abstract members of ResponseBase
		public override void SetCodeRun ()
		{
			this.CodeRun = "SLF1";
		}
		#endregion

        //Danh sách tỷ lệ thắng
        [DataMember(Code = 24, IsOptional = false)]
        public WinFactorItem[] WinFactorItems { get; set; }

    }
}
