using Photon.SocketServer.Rpc;
using GameProtocol;
using GameProtocol.Protocol;
using System;

namespace GameProtocol.TCC
{
    /// <summary>
    /// TCC10
    /// Cap nhat thong tin cuoc xang
    /// </summary>
    public class TCC10_Push : PushBase
    {
        /// <summary>
        /// ID của client thực hiện
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)29, IsOptional = false)]
        public long FromID { get; set; }

        /// <summary>
        /// ID của client nhận
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)30, IsOptional = false)]
        public long ToID { get; set; }

        /// <summary>
        /// Hành động của client
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)31, IsOptional = false)]
        public string Action { get; set; }

        /// <summary>
        /// FromID, ToID and Action are required here, under codes 29 to 31. TCC10_Response marks
        /// the same codes optional, so the three classes must change together.
        /// </summary>
        public TCC10_Push(System.Collections.Generic.Dictionary<byte, object> dict) : base(dict) {
            Flag = (byte)0;
        }

        /// <summary>
        /// Used to build the push locally. Flag is set to 0 the same way as when decoding.
        /// </summary>
        public TCC10_Push() {
            Flag = (byte)0;
        }

        public override void SetCodeRun()
        {
            this.CodeRun = "TCC10";
        }
    }
}
