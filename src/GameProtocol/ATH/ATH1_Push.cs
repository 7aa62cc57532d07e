/*
 * Defines the ATH1 push, which carries a required Message string and a required one-byte Type, so
 * Type values are limited to 0-255. The constructor and SetCodeRun both set CodeRun to "ATH1".
 */
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System;
using System.Collections.Generic;
using ParameterCode = GameProtocol.ATH.ATH_ParameterCode;

namespace GameProtocol.ATH
{
    public class ATH1_Push : PushBase
    {
        public ATH1_Push(Dictionary<byte, object> data) : base(data)
        {
            CodeRun = "ATH1";
        }
		public override void SetCodeRun()
		{
		    CodeRun = "ATH1";
        }

		[DataMember(Code = (byte)ParameterCode.Message, IsOptional = false)]
        public string Message { get; set; }

		[DataMember(Code = (byte)ParameterCode.Type, IsOptional = false)]
        public byte Type { get; set; }

    }
}
