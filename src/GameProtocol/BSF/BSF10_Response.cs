/*
 * Defines the BSF10 response, which has the same FromID, ToID and Action members as the BSF10
 * request, all optional here, plus a CurrentCash long. Like the BSF10 push, its constructors set
 * Flag to 0 and leave CodeRun to SetCodeRun, which assigns "BSF10".
 */
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System;
using System.Collections.Generic;
using ParameterCode = GameProtocol.BSF.BSF_ParameterCode;

namespace GameProtocol.BSF
{
    public class BSF10_Response : ResponseBase
    {
        public BSF10_Response(Dictionary<byte, object> dict) : base(dict)
        {
            Flag = 0;
        }

        public BSF10_Response() { Flag = 0; }

        public override void SetCodeRun()
        {
            CodeRun = "BSF10";
        }

		[DataMember(Code = (byte)ParameterCode.FromID, IsOptional = true)]
        public long FromID { get; set; }

		[DataMember(Code = (byte)ParameterCode.ToID, IsOptional = true)]
        public long ToID { get; set; }

		[DataMember(Code = (byte)ParameterCode.Action, IsOptional = true)]
        public string Action { get; set; }

		[DataMember(Code = (byte)ParameterCode.CurrentCash, IsOptional = true)]
        public long CurrentCash { get; set; }

    }
}
