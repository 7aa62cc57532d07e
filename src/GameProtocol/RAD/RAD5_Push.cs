/*
 * Defines the RAD5 push, carrying an optional 64-bit RemainTime under code 11 and an optional byte
 * GameState under code 10. Both constructors set Flag to 0, and SetCodeRun writes "RAD5" into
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
///  Code=RAD5 base=Push 
///  sent to all players 
/// </summary>

namespace GameProtocol.RAD
{
    /// <summary>
    /// Both members are optional, so a push may carry either one alone; GameState is a byte,
    /// limiting it to 0 to 255.
    /// </summary>
    public class RAD5_Push : PushBase
    {
        public RAD5_Push(Dictionary<byte, object> dict)
            : base(dict)
        { Flag = 0;}
        public RAD5_Push()
        { Flag = 0; }

		#region implemented abstract members of PushBase
		public override void SetCodeRun ()
		{
			this.CodeRun = "RAD5";
		}
		#endregion



        //Remaining time
        [DataMember(Code = 11, IsOptional = true)]
        public DataInt64 RemainTime { get; set; }

        //State of game
        [DataMember(Code = 10, IsOptional = true)]
        public DataByte GameState { get; set; }

    }
}
