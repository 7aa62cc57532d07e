/*
 * Client bet request for TCC2, declared in namespace GameProtocol.TTC, which the TCC files import.
 * CashBet and SlotId are required and share codes 16 and 15 with TCC2_Response and TCC2_Push.
 * BetX2 and BetHis are optional flags under codes 33 and 34.
 */
using Photon.SocketServer;
using Photon.SocketServer.Rpc;
using GameProtocol;
using GameProtocol.Protocol;

namespace GameProtocol.TTC
{
    /// <summary>
    /// TCC2
    /// Bet
    /// </summary>
    public class TCC2_Request : RequestBase
    {
        /// <summary>
        /// Số tiền cược
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)16, IsOptional = false)]
        public long CashBet { get; set; }

        /// <summary>
        /// SlotId
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)15, IsOptional = false)]
        public byte SlotId { get; set; }

        /// <summary>
        /// BetX2
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)33, IsOptional = true)]
        public bool BetX2 { get; set; }

        /// <summary>
        /// BetHis
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)34, IsOptional = true)]
        public bool BetHis { get; set; }

        /// <summary>
        /// Passes the protocol and the incoming operation straight to RequestBase. This class adds
        /// no checks on CashBet or SlotId.
        /// </summary>
        public TCC2_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest) {
        }

        public TCC2_Request() {
        }
        public override void SetCodeRun()
        {
            CodeRun = "TCC2";
        }
    }
}
