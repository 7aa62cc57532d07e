/*
 * Defines the SLF3 request, which has no members, and its response, which returns a required
 * Slot5History array under code 19. SetCodeRun writes "SLF3" in both classes.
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
///  Code=SLF3 base=Request 
/// </summary>

namespace GameProtocol.SLF
{
    public class SLF3_Request : RequestBase
    {
		public SLF3_Request (IRpcProtocol protocol, OperationRequest operationRequest)
			: base(protocol, operationRequest)
		{
        }
        public SLF3_Request ()
		{ }

		#region implemented abstract members of RequestBase
		public override void SetCodeRun ()
		{
			this.CodeRun = "SLF3";
		}
		#endregion



    }

    
    public class SLF3_Response : ResponseBase
    {
        /// <summary>
        /// This is the only constructor, so a response can be built only from a parameter
        /// dictionary; it also assigns CodeRun directly.
        /// </summary>
        public SLF3_Response(Dictionary<byte, object> data)
            : base(data)
        { CodeRun = "SLF3"; }
		#region implemented abstract members of ResponseBase
		public override void SetCodeRun ()
		{
			this.CodeRun = "SLF3";
		}
		#endregion

        //Lịch sử quay
        [DataMember(Code = 19, IsOptional = false)]
        public Slot5History[] Histories { get; set; }

    }
}
