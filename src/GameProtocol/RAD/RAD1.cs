/*
 * Defines the RAD1 message pair, a request and a response that declare no data members of their
 * own, so only base-class content travels with them. SetCodeRun in each class writes "RAD1" into
 * CodeRun, and both response constructors set Flag to 0.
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
///  Code=RAD1 base=Request 
/// </summary>

namespace GameProtocol.RAD
{
    public class RAD1_Request : RequestBase
    {
		public RAD1_Request (IRpcProtocol protocol, OperationRequest operationRequest)
			: base(protocol, operationRequest)
		{
        }
        public RAD1_Request ()
		{ }

		#region implemented abstract members of RequestBase
		public override void SetCodeRun ()
		{
			this.CodeRun = "RAD1";
		}
		#endregion



    }

    
    /// <summary>
    /// The response declares no members, so it carries only base-class fields and its Flag value of
    /// 0.
    /// </summary>
    public class RAD1_Response : ResponseBase
    {
        public RAD1_Response(Dictionary<byte, object> dict)
            : base(dict)
        { Flag = 0; }
        public RAD1_Response()
        { Flag = 0; }


		#region implemented abstract members of ResponseBase
		public override void SetCodeRun ()
		{
			this.CodeRun = "RAD1";
		}
		#endregion
    }
}
