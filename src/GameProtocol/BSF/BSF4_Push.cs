/*
 * Defines the BSF4 push, which carries an optional byte array of Dices with one byte per entry;
 * both constructors and SetCodeRun set CodeRun to "BSF4".
 */
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;
using ParameterCode = GameProtocol.BSF.BSF_ParameterCode;

namespace GameProtocol.BSF
{
    public class BSF4_Push : PushBase
    {
        public BSF4_Push(Dictionary<byte, object> dict) : base(dict)
        {
            CodeRun = "BSF4";
        }

        public BSF4_Push() { CodeRun = "BSF4"; }

        public override void SetCodeRun()
        {
            CodeRun = "BSF4";
        }

		[DataMember(Code = (byte)ParameterCode.Dices, IsOptional = true)]
        public byte[] Dices { get; set; }

    }
}
