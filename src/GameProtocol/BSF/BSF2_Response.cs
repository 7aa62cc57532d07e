/*
 * Defines the BSF2 response, which holds one optional CurrentCash long. Both constructors and
 * SetCodeRun set CodeRun to "BSF2", so all three must change together.
 */
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;
using ParameterCode = GameProtocol.BSF.BSF_ParameterCode;

namespace GameProtocol.BSF
{
    public class BSF2_Response : ResponseBase
    {
        public BSF2_Response(Dictionary<byte, object> dict) : base(dict)
        {
            CodeRun = "BSF2";
        }

        public BSF2_Response() { CodeRun = "BSF2"; }

        public override void SetCodeRun()
        {
            CodeRun = "BSF2";
        }

		[DataMember(Code = (byte)ParameterCode.CurrentCash, IsOptional = true)]
        public long CurrentCash { get; set; }

    }
}
