using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.PAY
{

    /// <summary>
    /// Request lấy danh sách loại điện thoại
    /// </summary>
    public class PAY0_Request : GameProtocol.Protocol.RequestBase
    {
        public PAY0_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public PAY0_Request() : base()
        {
        }

        /// <summary>
        /// Type is required; the documented values are 0 all, 1 charging, 2 cashout. PAY1_Request
        /// uses the same field.
        /// </summary>
        public override void SetCodeRun()
        {
            CodeRun = CodeRunDefine.PAY0.ToString();
        }

        /// <summary>
        /// Loại 0 - All,1 - Charging,2 - Cashout
        /// </summary>
        [DataMember(Code = (byte)RequestKeyPAY.Type, IsOptional = false)]

        public byte Type { get; set; }
    }
}
