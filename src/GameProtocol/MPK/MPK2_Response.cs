using Photon.SocketServer.Rpc;
using System.Collections.Generic;

namespace GameProtocol.MPK
{

    /// <summary>
    /// Trả về kết quả Nổ hũ
    /// </summary>
    public class MPK2_Response : GameProtocol.Protocol.ResponseBase
    {
        /// <summary>
        /// Trả về kết quả Nổ hũ
        /// </summary>
        public MPK2_Response(Dictionary<byte, object> data) : base(data)
        {
            // The constructor sets CodeRun as well as SetCodeRun, so a response built from data
            // carries the MPK2 code even if SetCodeRun is never called.
            CodeRun = CodeRunDefine.MPK2.ToString();
        }

        /// <summary>
        /// Đăng kí mã lệnh xử lý
        /// </summary>
        public override void SetCodeRun()
        {
            // Keep this in step with the constructor so both paths give the same MPK2 CodeRun.
            CodeRun = CodeRunDefine.MPK2.ToString();
        }

        /// <summary>
        /// Mã bài: 3 byte, 3 byte, 3 byte
        /// </summary>
        [DataMember(Code = (byte)ResponseKeyMPK.Cards, IsOptional = true)]
        public byte[] Cards { get; set; }

        /// <summary>
        /// M? bài
        /// </summary>
        [DataMember(Code = (byte)ResponseKeyMPK.Rank, IsOptional = true)]
        public byte Rank { get; set; }

         /// <summary>
        /// Số tiền nhận được
        /// </summary>
        [DataMember(Code = (byte)ResponseKeyMPK.WinCash, IsOptional = true)]
        public long WinCash { get; set; }
	
	/// <summary>
        /// CurrentCash
        /// </summary>
        [DataMember(Code = (byte)ResponseKeyMPK.CurrentCash, IsOptional = true)]
        public long CurrentCash { get; set; }
		
		/// <summary>
        /// CurrentSilver
        /// </summary>
        [DataMember(Code = (byte)ResponseKeyMPK.CurrentSilver, IsOptional = true)]
        public long CurrentSilver { get; set; }
    }
}
