using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.MPK
{

    /// <summary>
    /// Get List Lịch sử Mini Poker
    /// </summary>
    public class MPK3_Request : GameProtocol.Protocol.RequestBase
    {
        /// <summary>
        /// Get List Lịch sử Mini Poker
        /// </summary>
        public MPK3_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        /// <summary>
        /// Get List Lịch sử Mini Poker
        /// </summary>
        public MPK3_Request()
        {
        }

        /// <summary>
        /// This request declares no data members, so the MPK3 code is the only thing that
        /// identifies it.
        /// </summary>
        public override void SetCodeRun()
        {
            CodeRun = CodeRunDefine.MPK3.ToString();
        }
    }
}
