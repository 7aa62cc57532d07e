/*
 * Defines the RAD9 request, response and push. The request carries an optional Message string
 * under code 25; the push repeats that code and adds an optional Nickname under code 21, while the
 * response declares no members. SetCodeRun writes "RAD9" in each class.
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
///  Code=RAD9 base=Request 
/// </summary>

namespace GameProtocol.RAD
{
    /// <summary>
    /// Message is optional, so a request without it still passes data-member validation and Message
    /// reads as null.
    /// </summary>
    public class RAD9_Request : RequestBase
    {
		public RAD9_Request (IRpcProtocol protocol, OperationRequest operationRequest)
			: base(protocol, operationRequest)
		{
        }
        public RAD9_Request ()
		{ }

		#region implemented abstract members of RequestBase
		public override void SetCodeRun ()
		{
			this.CodeRun = "RAD9";
		}
		#endregion

        //chat message 
        [DataMember(Code = 25, IsOptional = true)]
        public DataString Message { get; set; }

    }
    
    /// <summary>
    /// These constructors, and the push constructors below, do not assign Flag, unlike the response
    /// and push constructors in the other RAD files, which set it to 0.
    /// </summary>
    public class RAD9_Response : ResponseBase
    {
        public RAD9_Response(Dictionary<byte, object> dict)
            : base(dict)
        { }
        public RAD9_Response()
        { }

		#region implemented abstract members of ResponseBase
		public override void SetCodeRun ()
		{
			this.CodeRun = "RAD9";
		}
		#endregion
    }

    /// <summary>
    ///  Code=RAD9 base=Push
    /// </summary>
    public class RAD9_Push : PushBase
    {
        public RAD9_Push(Dictionary<byte, object> dict)
            : base(dict)
        { }
        public RAD9_Push()
        { }

		#region implemented abstract members of PushBase
		public override void SetCodeRun ()
		{
			this.CodeRun = "RAD9";
		}
		#endregion

        //Nickname
        [DataMember(Code = 21, IsOptional = true)]
        public DataString Nickname { get; set; }

        //Chat message
        [DataMember(Code = 25, IsOptional = true)]
        public DataString Message { get; set; }

    }
}
