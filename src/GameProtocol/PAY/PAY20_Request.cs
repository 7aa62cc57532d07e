/*
 * Request for operation PAY20 with no data members, so the operation code is its whole content.
 */
using Photon.SocketServer;

namespace GameProtocol.PAY
{

    /// <summary>
    /// Request lấy danh sách lịch sử nạp thẻ
    /// </summary>
    public class PAY20_Request : GameProtocol.Protocol.RequestBase
    {
        /// <summary>
        /// Passes the protocol and the operation request through to the base class unchanged.
        /// </summary>
        public PAY20_Request(Photon.SocketServer.IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }
        public PAY20_Request() : base()
        {
        }

        /// <summary>
        /// PAY20 is the code PAY20_Response also uses.
        /// </summary>
        public override void SetCodeRun()
        {
            CodeRun = CodeRunDefine.PAY20.ToString();
        }
    }
}
