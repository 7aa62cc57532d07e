/*
 * Defines the RAD6 push, carrying optional WinFactors, RemainTime, GameState and a DogPlayer array
 * under codes 23, 11, 10 and 20. Both constructors set Flag to 0, and SetCodeRun writes "RAD6"
 * into CodeRun.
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
///  Code=RAD6 base=Push 
///  Sen to all players 
/// </summary>

namespace GameProtocol.RAD
{
    /// <summary>
    /// WinFactors is a jagged float array, so its inner arrays may differ in length; code 20 holds
    /// DogPlayer data here as it does in RAD0.
    /// </summary>
    public class RAD6_Push : PushBase
    {
        public RAD6_Push(Dictionary<byte, object> dict)
            : base(dict)
        { Flag = 0;}
        public RAD6_Push()
        { Flag = 0; }

		#region implemented abstract members of PushBase
		public override void SetCodeRun ()
		{
			this.CodeRun = "RAD6";
		}
		#endregion

        //List of winfactor
        [DataMember(Code = 23, IsOptional = true)]
        public DataFloat[][] WinFactors { get; set; }

        //Remaining time
        [DataMember(Code = 11, IsOptional = true)]
        public DataInt64 RemainTime { get; set; }

        //State of game
        [DataMember(Code = 10, IsOptional = true)]
        public DataByte GameState { get; set; }

        //List of player in game
        [DataMember(Code = 20, IsOptional = true)]
        public DogPlayer[] Players { get; set; }

	}
}
