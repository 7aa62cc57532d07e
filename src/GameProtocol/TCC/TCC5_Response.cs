using Photon.SocketServer.Rpc;
using GameProtocol;
using GameProtocol.Protocol;
using GameProtocol.TTC;

namespace GameProtocol.TCC
{
    /// <summary>
    /// TCC5
    /// </summary>
    public class TCC5_Response : ResponseBase
    {
        /// <summary>
        /// Số dư hiện tại của người chơi
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)17, IsOptional = true)]
        public long CurrentCash { get; set; }

        /// <summary>
        /// Số tiền cược
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)16, IsOptional = true)]
        public long CashBet { get; set; }

        /// <summary>
        /// message
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)28, IsOptional = true)]
        public string Msg { get; set; }

        /// <summary>
        /// All members are optional. CurrentCash and CashBet reuse codes 17 and 16 as longs, and
        /// Msg reuses code 28 from TCC2_Push.
        /// </summary>
        public TCC5_Response(System.Collections.Generic.Dictionary<byte, object> dict) : base(dict) {
            Flag = (byte)0;
        }

        public TCC5_Response() {
            Flag = (byte)0;
        }
        public override void SetCodeRun()
        {
            CodeRun = "TCC5";
        }
    }
}
