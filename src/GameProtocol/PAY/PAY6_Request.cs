/*
 * Request for operation PAY6 with no data members, so the operation code alone identifies it.
 */
using Photon.SocketServer;

namespace GameProtocol.PAY
{
    /// <summary>
    /// Request chi tiết SMS
    /// </summary>
    public class PAY6_Request : GameProtocol.Protocol.RequestBase
    {
        /// <summary>
        /// Passes the protocol and the operation request to the base class unchanged.
        /// </summary>
        public PAY6_Request(Photon.SocketServer.IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public PAY6_Request() : base()
        {
        }

        public override void SetCodeRun()
        {
            // PAY6 is shared with PAY6_Response.
            CodeRun = CodeRunDefine.PAY6.ToString();
        }
    }
}
