using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.PAY
{
    /// <summary>
    /// Request xác nhận thanh toán IAP Apple
    /// </summary>
    public class PAY3_Request : GameProtocol.Protocol.RequestBase
    {
        public PAY3_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public PAY3_Request() : base()
        {
        }

        /// <summary>
        /// ProductId, TransactionId and ReceiptData are required; the reply is PAY3_Response.
        /// </summary>
        public override void SetCodeRun()
        {
            CodeRun = CodeRunDefine.PAY3.ToString();
        }

        [DataMember(Code = (byte)RequestKeyPAY.ProductId, IsOptional = false)]
        public string ProductId { get; set; }

        [DataMember(Code = (byte)RequestKeyPAY.TransactionId, IsOptional = false)]
        public string TransactionId { get; set; }

        /// <summary>
        /// Biên nhận do SDK IOS cung cấp
        /// </summary>
        [DataMember(Code = (byte)RequestKeyPAY.ReceiptData, IsOptional = false)]
        public string ReceiptData { get; set; }

        [DataMember(Code = (byte)RequestKeyPAY.Quantity, IsOptional = true)]
        public int Quantity { get; set; }

        [DataMember(Code = (byte)RequestKeyPAY.PurchaseDate, IsOptional = true)]
        public string PurchaseDate { get; set; }
    }
}
