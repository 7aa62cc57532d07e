/*
 * Defines the BSF0 push, which carries an optional Player of the type declared in
 * GameProtocol.DOG. Both constructors and SetCodeRun set CodeRun to "BSF0", so that string appears
 * three times.
 */
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;
using ParameterCode = GameProtocol.BSF.BSF_ParameterCode;

namespace GameProtocol.BSF
{
    public class BSF0_Push : PushBase
    {
        public BSF0_Push(Dictionary<byte, object> dict) : base(dict)
        {
            CodeRun = "BSF0";
        }

        public BSF0_Push() { CodeRun = "BSF0"; }

        public override void SetCodeRun()
        {
            CodeRun = "BSF0";
        }

		[DataMember(Code = (byte)ParameterCode.Player, IsOptional = true)]
        public GameProtocol.DOG.Player Player { get; set; }

    }
}
