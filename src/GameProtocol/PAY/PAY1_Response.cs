using System.Collections.Generic;
using GameProtocol.Protocol;
using GameProtocol.USR;
using Photon.SocketServer.Rpc;

namespace GameProtocol.PAY
{

    /// <summary>
    /// Response get request gate product nạp thẻ
    /// </summary>
    public class PAY1_Response : GameProtocol.Protocol.ResponseBase
    {
        /// <summary>
        /// Response get request gate product nạp thẻ
        /// </summary>
        public PAY1_Response(Dictionary<byte, object> data) : base(data)
        {
            // Products is required; each Product uses the binary layout in Product.Serialize.
            CodeRun = CodeRunDefine.PAY1.ToString();
        }

        public override void SetCodeRun()
        {
            CodeRun = CodeRunDefine.PAY1.ToString();
        }

	    /// <summary>
        /// Danh sách gói nạp
        /// </summary>
        [DataMember(Code = (byte)ResponseKeyPAY.Products, IsOptional = false)]
        public Product[] Products { get; set; }
    }
}
