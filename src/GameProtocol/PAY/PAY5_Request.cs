/*
 * Request for operation PAY5 with no data members, so only its operation code is sent.
 */
using Photon.SocketServer;

namespace GameProtocol.PAY
{

    /// <summary>
    /// Request các thông tin tien ích nạp
    /// </summary>
    public class PAY5_Request : GameProtocol.Protocol.RequestBase
    {
        /// <summary>
        /// Passes the protocol and the operation request to the base class unchanged.
        /// </summary>
        public PAY5_Request(Photon.SocketServer.IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public PAY5_Request() : base()
        {
        }

        public override void SetCodeRun()
        {
            // Matches the code set by PAY5_Response.
            CodeRun = CodeRunDefine.PAY5.ToString();
        }

    }
}
