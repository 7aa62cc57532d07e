using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.PAY
{

    /// <summary>
    /// Request get request gate product nạp thẻ
    /// </summary>
    public class PAY1_Request : GameProtocol.Protocol.RequestBase
    {
        public PAY1_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }
        public PAY1_Request() : base()
        {
        }

        /// <summary>
        /// Has the same Type field as PAY0_Request and differs only in this PAY1 code.
        /// </summary>
        public override void SetCodeRun()
        {
            CodeRun = CodeRunDefine.PAY1.ToString();
        }

        /// <summary>
        /// Loại 0 - All,1 - Charging,2 - Cashout
        /// </summary>
        [DataMember(Code = (byte)RequestKeyPAY.Type, IsOptional = false)]

        public byte Type { get; set; }
    }
}
