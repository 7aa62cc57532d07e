using GameProtocol.Protocol;
using Photon.SocketServer;

namespace GameProtocol.BSF
{
    /// <summary>
    /// yêu cầu lấy tất cả thông tin lịch sử chơi game của user
    /// </summary>
    public class BSF8_Request : RequestBase
    {
        public BSF8_Request(IRpcProtocol protocol, OperationRequest operationRequest)
            : base(protocol, operationRequest)
        {
        }
        public BSF8_Request()
            : base()
        {
        }

        /// <summary>
        /// Only SetCodeRun assigns CHD8 here. The constructors in this class do not set it.
        /// </summary>
        public override void SetCodeRun()
        {
            CodeRun = "CHD8";
        }
    }
}
