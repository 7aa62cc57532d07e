using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.PAY
{
    /// <summary>
    /// Request nạp thẻ cào
    /// </summary>
    public class PAY2_Request : GameProtocol.Protocol.RequestBase
    {
        public PAY2_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public PAY2_Request() : base()
        {
        }

        /// <summary>
        /// All four fields are required; the reply is PAY2_Response.
        /// </summary>
        public override void SetCodeRun()
        {
            CodeRun = CodeRunDefine.PAY2.ToString();
        }

        /// <summary>
        /// Mã nhà mạng
        /// </summary>
        [DataMember(Code = (byte)RequestKeyPAY.Telco, IsOptional = false)]
        public string Telco { get; set; }

        /// <summary>
        /// Mã thẻ
        /// </summary>
        [DataMember(Code = (byte)RequestKeyPAY.CardNumber, IsOptional = false)]
        public string CardNumber { get; set; }

        /// <summary>
        /// Số seri
        /// </summary>
        [DataMember(Code = (byte)RequestKeyPAY.Seri, IsOptional = false)]
        public string Seri { get; set; }

        /// <summary>
        /// Mệnh giá thẻ
        /// </summary>
        [DataMember(Code = (byte)RequestKeyPAY.Cash, IsOptional = false)]
        public int Cash { get; set; }
    }
}
