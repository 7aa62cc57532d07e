using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.COU
{
    public class COU1_Request : RequestBase
    {
        public COU1_Request(IRpcProtocol protocol, OperationRequest operationRequest)
            : base(protocol, operationRequest)
        {
        }
        public COU1_Request()
            : base()
        {
        }

        /// <summary>
        /// ID thẻ cào
        /// </summary>        
        [DataMember(Code = (byte)10, IsOptional = false)]
        public string ItemId { get; set; }

        /// <summary>
        /// Giá thẻ cào đã chọn
        /// </summary>        
        [DataMember(Code = (byte)12, IsOptional = false)]
        public int Cash { get; set; }

        /// <summary>
        /// Mã cần nạp vào nhà mạng
        /// </summary>        
        [DataMember(Code = (byte)13, IsOptional = false)]
        public string Telco { get; set; }

        public override void SetCodeRun()
        {
            CodeRun = "COU1";

        }
    }
}
