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
///  Code=RAD0 base=Request 
/// </summary>

namespace GameProtocol.RAD
{
    /// <summary>
    /// Request with no DataMember fields of its own; only the code from SetCodeRun identifies it.
    /// </summary>
    public class RAD0_Request : RequestBase
    {
		public RAD0_Request (IRpcProtocol protocol, OperationRequest operationRequest)
			: base(protocol, operationRequest)
		{
        }
        public RAD0_Request ()
		{ }

		#region implemented abstract members of RequestBase
		/// <summary>
		/// Request, Response and Push of this message all set "RAD0"; keep the three strings
		/// identical.
		/// </summary>
		public override void SetCodeRun ()
		{
			this.CodeRun = "RAD0";
		}
		#endregion



    }

    
    /// <summary>
    /// Members are keyed by DataMember Code, not by declaration order, so GameSession (19) sitting
    /// between 13 and 14 is harmless. Codes must stay unique within the class. Every member is
    /// optional and may be absent.
    /// </summary>
    public class RAD0_Response : ResponseBase
    {
        public RAD0_Response(Dictionary<byte, object> dict)
            : base(dict)
        { Flag = 0; }
        public RAD0_Response()
        { Flag = 0; }

        //State of game
        [DataMember(Code = 10, IsOptional = true)]
        public DataByte GameState { get; set; }

        //Remaining time
        [DataMember(Code = 11, IsOptional = true)]
        public DataInt64 RemainTime { get; set; }

        //List of total opened bid in the game session of each dog
        [DataMember(Code = 12, IsOptional = true)]
        public DataInt64[] TotalBets { get; set; }

        //List of total opened bid by player in the game session of each dog
        [DataMember(Code = 13, IsOptional = true)]
        public DataInt64[] CurrentBets { get; set; }

        //GameSession is an index of game 
        [DataMember(Code = 19, IsOptional = true)]
        public DataInt64 GameSession { get; set; }

        //List of racing dog
        [DataMember(Code = 14, IsOptional = true)]
        public RacingDog[] DogRacings { get; set; }

        //List of players
        [DataMember(Code = 20, IsOptional = true)]
        public DogPlayer[] Players { get; set; }


		#region implemented abstract members of ResponseBase
		public override void SetCodeRun ()
		{
			this.CodeRun = "RAD0";
		}
		#endregion
    }

    /// <summary>
    ///  Code=RAD0 base=Push
    /// </summary>
    public class RAD0_Push : PushBase
    {
        /// <summary>
        /// Code 20 holds a single DogPlayer here but a DogPlayer array in RAD0_Response, so the
        /// type comes from the message, not the code.
        /// </summary>
        public RAD0_Push(Dictionary<byte, object> dict)
            : base(dict)
        { Flag = 0; }
        public RAD0_Push()
        { Flag = 0; }

		#region implemented abstract members of PushBase
		public override void SetCodeRun ()
		{
			this.CodeRun = "RAD0";
		}
		#endregion

        //Player
        [DataMember(Code = 20, IsOptional = true)]
        public DogPlayer Player { get; set; }
    }
}
