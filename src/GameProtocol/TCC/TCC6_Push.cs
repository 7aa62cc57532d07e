using Photon.SocketServer.Rpc;
using GameProtocol;
using GameProtocol.Protocol;
using System.Collections.Generic;

namespace GameProtocol.TCC
{
    /// <summary>
    /// TCC6
    /// Nhan thong cap nhat cac gia tri con cac user khac trong Ban
    /// </summary>
    public class TCC6_Push : PushBase
    {
        /// <summary>
        /// UserId
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)32, IsOptional = false)]
        public long UserId { get; set; }

        /// <summary>
        /// Cảu gold hiện tại của user
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)17, IsOptional = false)]
        public long CurrentCash { get; set; }

        /// <summary>
        /// So luong Tien cuoc duoc cuoc tren cac cua cua Slot
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)16, IsOptional = true)]
        public List<string> CashBets { get; set; }

        /// <summary>
        /// Here code 16 carries CashBets as a List&lt;string&gt;, not the single long that other
        /// TCC messages send under 16. A reader of key 16 must therefore know which message it
        /// holds. UserId and CurrentCash are required.
        /// </summary>
        public TCC6_Push(System.Collections.Generic.Dictionary<byte, object> dict) : base(dict) {
            Flag = (byte)0;
        }

        public TCC6_Push() {
            Flag = (byte)0;
        }

        public override void SetCodeRun()
        {
            this.CodeRun = "TCC6";
        }
    }
}
