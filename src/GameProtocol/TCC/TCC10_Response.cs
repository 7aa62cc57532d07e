using Photon.SocketServer.Rpc;
using GameProtocol;
using GameProtocol.Protocol;
using System;

namespace GameProtocol.TCC
{
    /// <summary>
    /// TCC10
    /// tac vu cuoc xang
    /// </summary>
    public class TCC10_Response : ResponseBase
    {
        /// <summary>
        /// ID của client thực hiện
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)29, IsOptional = true)]
        public long FromID { get; set; }

        /// <summary>
        /// ID của client nhận
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)30, IsOptional = true)]
        public long ToID { get; set; }

        /// <summary>
        /// Hành động của client
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)31, IsOptional = true)]
        public string Action { get; set; }

        /// <summary>
        /// Số tiền hiện tại của người chơi
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)17, IsOptional = true)]
        public long CurrentCash { get; set; }

        /// <summary>
        /// Every member is optional here, so a reply may leave out FromID, ToID or Action.
        /// CurrentCash uses code 17, the same key the other TCC messages use for CurrentCash.
        /// </summary>
        public TCC10_Response(System.Collections.Generic.Dictionary<byte, object> dict) : base(dict) {
            // This is assigned after the base constructor, so Flag is 0 regardless of the
            // dictionary contents.
            Flag = (byte)0;
        }

        public TCC10_Response() {
            Flag = (byte)0;
        }
        public override void SetCodeRun()
        {
            CodeRun = "TCC10";
        }
    }
}
