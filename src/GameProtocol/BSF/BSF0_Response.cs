/*
 * Defines the BSF0 response, and every member is optional. It carries a session and state, a
 * remaining time, current and total bet arrays, a Player array from GameProtocol.DOG, and current
 * and old dice bytes. Both constructors and SetCodeRun set CodeRun to "BSF0".
 */
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;
using ParameterCode = GameProtocol.BSF.BSF_ParameterCode;

namespace GameProtocol.BSF
{
    public class BSF0_Response : ResponseBase
    {
        public BSF0_Response(Dictionary<byte, object> dict) : base(dict)
        {
            CodeRun = "BSF0";
        }

        public BSF0_Response() { CodeRun = "BSF0"; }

		/// <summary>
		/// GameSession is a long carried under the Session code, and GameState is a byte under the
		/// State code, so these property names differ from their keys.
		/// </summary>
		[DataMember(Code = (byte)ParameterCode.Session, IsOptional = true)]
        public long GameSession { get; set; }

		[DataMember(Code = (byte)ParameterCode.State, IsOptional = true)]
        public byte GameState { get; set; }

		[DataMember(Code = (byte)ParameterCode.RemainTime, IsOptional = true)]
        public long RemainTime { get; set; }

		[DataMember(Code = (byte)ParameterCode.CurrentBets, IsOptional = true)]
        public long[] CurrentBets { get; set; }

		[DataMember(Code = (byte)ParameterCode.TotalBets, IsOptional = true)]
        public long[] TotalBets { get; set; }

		[DataMember(Code = (byte)ParameterCode.Player, IsOptional = true)]
        public GameProtocol.DOG.Player[] Players { get; set; }

		[DataMember(Code = (byte)ParameterCode.Dices, IsOptional = true)]
        public byte[] Dices { get; set; }

		[DataMember(Code = (byte)ParameterCode.OldDices, IsOptional = true)]
        public byte[] OldDices { get; set; }

        public override void SetCodeRun()
        {
            CodeRun = "BSF0";
        }
    }
}
