/*
 * Defines the BSF2 request with two required values, a long CashBet and a byte SlotId, each under
 * its BSF parameter code. Neither constructor sets CodeRun, and SetCodeRun assigns it "BSF2".
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;
using ParameterCode = GameProtocol.BSF.BSF_ParameterCode;

namespace GameProtocol.BSF
{
    public class BSF2_Request : RequestBase
    {
        public BSF2_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public BSF2_Request() { }

        public override void SetCodeRun()
        {
            CodeRun = "BSF2";
        }

		[DataMember(Code = (byte)ParameterCode.CashBet, IsOptional = false)]
        public long CashBet { get; set; }

		[DataMember(Code = (byte)ParameterCode.SlotID, IsOptional = false)]
        public byte SlotId { get; set; }

    }
}
