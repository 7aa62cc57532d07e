/*
 * Defines the BSF5 push, which carries an optional RemainTime long and an optional one-byte
 * GameState sent under the State code. Both constructors and SetCodeRun set CodeRun to "BSF5".
 */
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;
using ParameterCode = GameProtocol.BSF.BSF_ParameterCode;

namespace GameProtocol.BSF
{
    public class BSF5_Push : PushBase
    {
        public BSF5_Push(Dictionary<byte, object> dict) : base(dict)
        {
            CodeRun = "BSF5";
        }

        public BSF5_Push() { CodeRun = "BSF5"; }

        public override void SetCodeRun()
        {
            CodeRun = "BSF5";
        }

		[DataMember(Code = (byte)ParameterCode.RemainTime, IsOptional = true)]
        public long RemainTime { get; set; }

		[DataMember(Code = (byte)ParameterCode.State, IsOptional = true)]
        public byte GameState { get; set; }

    }
}
