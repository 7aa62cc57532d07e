/*
 * Defines the ATH0 push, which carries one required Message string; the data-dictionary
 * constructor and SetCodeRun both set CodeRun to "ATH0".
 */
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;
using ParameterCode = GameProtocol.ATH.ATH_ParameterCode;

namespace GameProtocol.ATH
{
    public class ATH0_Push : PushBase
    {
        public ATH0_Push(Dictionary<byte, object> data) : base(data)
        {
            CodeRun = "ATH0";
        }

		public override void SetCodeRun()
        {
            CodeRun = "ATH0";
        }

		[DataMember(Code = (byte)ParameterCode.Message, IsOptional = false)]
        public string Message { get; set; }

    }
}
