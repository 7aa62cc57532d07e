/*
 * Defines the RAD10 request, response and push, all three using the codes 26, 27 and 28 for
 * FromID, ToID and Action. The request and push mark these three as required, while the response
 * marks them optional and adds CurrentCash under code 17, the code the RAD2 and RAD3 pushes also
 * use for cash. SetCodeRun in each class writes "RAD10" into CodeRun, and every response and push
 * constructor sets Flag to 0.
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
///  Code=RAD10 base=Request 
/// </summary>

namespace GameProtocol.RAD
{
    /// <summary>
    /// FromID, ToID and Action are all declared with IsOptional = false, so a request lacking any
    /// of them fails Photon's data-member validation.
    /// </summary>
    public class RAD10_Request : RequestBase
    {
		public RAD10_Request (IRpcProtocol protocol, OperationRequest operationRequest)
			: base(protocol, operationRequest)
		{
        }
        public RAD10_Request ()
		{ }

		#region implemented abstract members of RequestBase
		public override void SetCodeRun ()
		{
			this.CodeRun = "RAD10";
		}
		#endregion

        //From id
        [DataMember(Code = 26, IsOptional = false)]
        public DataInt64 FromID { get; set; }

        //To id
        [DataMember(Code = 27, IsOptional = false)]
        public DataInt64 ToID { get; set; }

        //Action
        [DataMember(Code = 28, IsOptional = false)]
        public DataString Action { get; set; }

    }

    
    /// <summary>
    /// Every member here is optional, so a response may carry any subset of the three request
    /// values plus CurrentCash.
    /// </summary>
    public class RAD10_Response : ResponseBase
    {
        public RAD10_Response(Dictionary<byte, object> dict)
            : base(dict)
        { Flag = 0; }
        public RAD10_Response()
        { Flag = 0; }

		#region implemented abstract members of ResponseBase
		public override void SetCodeRun ()
		{
			this.CodeRun = "RAD10";
		}
		#endregion

        //From id
        [DataMember(Code = 26, IsOptional = true)]
        public DataInt64 FromID { get; set; }

        //To id
        [DataMember(Code = 27, IsOptional = true)]
        public DataInt64 ToID { get; set; }

        //Action
        [DataMember(Code = 28, IsOptional = true)]
        public DataString Action { get; set; }

        //Player Cash
        [DataMember(Code = 17, IsOptional = true)]
        public DataInt64 CurrentCash { get; set; }
    }

    /// <summary>
    ///  Code=RAD10 base=Push
    /// </summary>
    public class RAD10_Push : PushBase
    {
        /// <summary>
        /// Uses the same codes and required flags as the request, so values read from a request map
        /// onto this push member for member.
        /// </summary>
        public RAD10_Push(Dictionary<byte, object> dict)
            : base(dict)
        { Flag = 0; }
        public RAD10_Push()
        { Flag = 0; }

		#region implemented abstract members of PushBase
		public override void SetCodeRun ()
		{
			this.CodeRun = "RAD10";
		}
		#endregion

        //From id
        [DataMember(Code = 26, IsOptional = false)]
        public DataInt64 FromID { get; set; }

        //To id
        [DataMember(Code = 27, IsOptional = false)]
        public DataInt64 ToID { get; set; }

        //Action
        [DataMember(Code = 28, IsOptional = false)]
        public DataString Action { get; set; }
    }
}
