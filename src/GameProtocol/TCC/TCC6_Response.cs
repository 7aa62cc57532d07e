using Photon.SocketServer.Rpc;
using GameProtocol;
using GameProtocol.Protocol;
using System.Collections.Generic;

namespace GameProtocol.TCC
{
    /// <summary>
    /// TCC6
    /// Request lay thong tin cac gia tri Cashbet cua tat ca cac cua
    /// </summary>
    public class TCC6_Response : ResponseBase
    {
        /// <summary>
        /// So luong Tien cuoc duoc cuoc tren cac cua Slot ben duoi
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)16, IsOptional = true)]
        public List<string> CashBets { get; set; }

        /// <summary>
        /// Số tiền cược của From user
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)13, IsOptional = true)]
        public long[] CurrentBets { get; set; }

        /// <summary>
        /// Tổng tiền cược của from User
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)12, IsOptional = true)]
        public long[] TotalBets { get; set; }

        /// <summary>
        /// Cảu gold hiện tại của user
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)17, IsOptional = true)]
        public long CurrentCash { get; set; }

        /// <summary>
        /// Combines the per-slot CashBets strings with the CurrentBets and TotalBets long arrays.
        /// Codes 13 and 12 are the same keys TCC0_Response uses. All members are optional, so each
        /// array may be absent.
        /// </summary>
        public TCC6_Response(System.Collections.Generic.Dictionary<byte, object> dict) : base(dict) {
            Flag = (byte)0;
        }

        public TCC6_Response() {
            Flag = (byte)0;
        }
        public override void SetCodeRun()
        {
            CodeRun = "TCC6";
        }
    }
}
