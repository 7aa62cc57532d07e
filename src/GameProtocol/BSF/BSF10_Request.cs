/*
 * Defines the BSF10 request with three required members, FromID and ToID as longs and an Action
 * string, each bound to a BSF parameter code. Neither constructor sets CodeRun, and SetCodeRun
 * assigns "BSF10".
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;
using System;
using ParameterCode = GameProtocol.BSF.BSF_ParameterCode;

namespace GameProtocol.BSF
{
    public class BSF10_Request : RequestBase
    {
        public BSF10_Request(IRpcProtocol protocol, OperationRequest operationRequest)
            : base(protocol, operationRequest)
        {
        }

        public BSF10_Request() { }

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
