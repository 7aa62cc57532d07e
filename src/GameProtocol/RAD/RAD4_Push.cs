/*
 * Defines the RAD4 push, carrying an optional RacingDog array under code 14 and an optional 64-bit
 * RemainTime under code 11. Both constructors set Flag to 0, and SetCodeRun writes "RAD4" into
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
///  Code=RAD4 base=Push 
///  sent to all players 
/// </summary>

namespace GameProtocol.RAD
{
    /// <summary>
    /// Codes 14 and 11 hold the same members, DogRacings and RemainTime, as in the RAD0 response.
    /// </summary>
    public class RAD4_Push : PushBase
    {
        public RAD4_Push(Dictionary<byte, object> dict)
            : base(dict)
        { Flag = 0;}
        public RAD4_Push()
        { Flag = 0; }

		#region implemented abstract members of PushBase
		public override void SetCodeRun ()
		{
			this.CodeRun = "RAD4";
		}
		#endregion

        //Racing dogs
        [DataMember(Code = 14, IsOptional = true)]
        public RacingDog[] DogRacings { get; set; }

        //Remaining time
        [DataMember(Code = 11, IsOptional = true)]
        public DataInt64 RemainTime { get; set; }
    }
}
