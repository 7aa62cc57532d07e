/*
 * Request carrying one required long, Cash, under code 12: the amount to price before an exchange.
 * SetCodeRun tags it "COU3", matching COU3_Response, which returns a long under the same code.
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.COU
{
    public class COU3_Request : RequestBase
    {
        public COU3_Request(IRpcProtocol protocol, OperationRequest operationRequest)
            : base(protocol, operationRequest)
        {
        }
        public COU3_Request()
            : base()
        {
        }
        /// <summary>
        /// Xem giá tiền trước khi đổi
        /// </summary>
        [DataMember(Code = (byte)12, IsOptional = false)]
        public long Cash { get; set; }
        public override void SetCodeRun()
        {
            CodeRun = "COU3";

        }
    }
}
