/*
 * Defines the RAD7 request, which has no members, and its response, which returns an optional
 * RacingDogHistory array under code 24. SetCodeRun writes "RAD7" in both classes, and both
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
///  Code=RAD7 base=Request 
/// </summary>

namespace GameProtocol.RAD
{
    public class RAD7_Request : RequestBase
    {
		public RAD7_Request (IRpcProtocol protocol, OperationRequest operationRequest)
			: base(protocol, operationRequest)
		{
        }
        public RAD7_Request ()
		{ }

		#region implemented abstract members of RequestBase
		public override void SetCodeRun ()
		{
			this.CodeRun = "RAD7";
		}
		#endregion



    }

    
    /// <summary>
    /// RacingDogHistory defines static Serialize and Desserialize methods for its elements, and
    /// their field order must stay matched for Histories entries to round-trip.
    /// </summary>
    public class RAD7_Response : ResponseBase
    {
        public RAD7_Response(Dictionary<byte, object> dict)
            : base(dict)
        { Flag = 0; }
        public RAD7_Response()
        { Flag = 0; }

        //The list of histories
        [DataMember(Code = 24, IsOptional = true)]
        public RacingDogHistory[] Histories { get; set; }

		#region implemented abstract members of ResponseBase
		public override void SetCodeRun ()
		{
			this.CodeRun = "RAD7";
		}
		#endregion
    }
}
