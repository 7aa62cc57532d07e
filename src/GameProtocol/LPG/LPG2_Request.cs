/*
 * LPG2 request that carries a bet amount as a long under code 24 and a slot as a byte under code
 * 25, both required; CodeRun comes only from SetCodeRun.
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.LPG
{
    public class LPG2_Request : RequestBase
    {
        public LPG2_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public LPG2_Request()
        {
        }

        public override void SetCodeRun()
        {
            CodeRun = "LPG2";
        }

        [DataMember(Code = 24, IsOptional = false)]
        public long CashBet { get; set; }

        [DataMember(Code = 25, IsOptional = false)]
        public byte Slot { get; set; }
    }
}
