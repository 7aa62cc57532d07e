using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.PAY
{
    /// <summary>
    /// Request xác nhận thanh toán IAP IOS
    /// </summary>
    public class PAY4_Request : GameProtocol.Protocol.RequestBase
    {
        public PAY4_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public PAY4_Request() : base()
        {
        }

        /// <summary>
        /// SignedData and Signature are both required strings, so each must be set before sending.
        /// </summary>
        public override void SetCodeRun()
        {
            CodeRun = CodeRunDefine.PAY4.ToString();
        }

        /// <summary>
        /// Thông tin giao dịch do SDK IOS cung cấp 
        /// </summary>
         [DataMember(Code = (byte)RequestKeyPAY.SignedData, IsOptional = false)]
        public string SignedData { get; set; }

        /// <summary>
        /// Dấu hợp lệ của Apple do SDK cung cấp
        /// </summary>
        [DataMember(Code = (byte)RequestKeyPAY.Signature, IsOptional = false)]
        public string Signature { get; set; }
    }
}
