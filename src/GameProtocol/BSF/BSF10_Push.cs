/*
 * Defines the BSF10 push with required FromID and ToID longs and a required Action string. Its
 * constructors set Flag to 0 rather than CodeRun, which leaves "BSF10" to be assigned by
 * SetCodeRun.
 */
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System;
using System.Collections.Generic;
using ParameterCode = GameProtocol.BSF.BSF_ParameterCode;

namespace GameProtocol.BSF
{
    public class BSF10_Push : PushBase
    {
        public BSF10_Push(Dictionary<byte, object> dict) : base(dict)
        {
            // Flag is not declared here, so it comes from PushBase; both constructors zero it.
            Flag = 0;
        }

        public BSF10_Push() { Flag = 0; }

        public override void SetCodeRun()
        {
            CodeRun = "BSF10";
        }
		
		[DataMember(Code = (byte)ParameterCode.FromID, IsOptional = false)]
        public long FromID { get; set; }

		[DataMember(Code = (byte)ParameterCode.ToID, IsOptional = false)]
        public long ToID { get; set; }

		[DataMember(Code = (byte)ParameterCode.Action, IsOptional = false)]
        public string Action { get; set; }

    }
}
