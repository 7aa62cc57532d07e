/*
 * LOB3 request with no parameters of its own; only the parameterless constructor sets CodeRun to
 * "LOB3".
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.LOB
{
    public class LOB3_Request : RequestBase
    {
        public LOB3_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public LOB3_Request()
        {
            CodeRun = "LOB3";
        }
    }
}
