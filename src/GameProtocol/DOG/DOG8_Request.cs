/*
 * Request for operation DOG8 with no payload fields. The operation-request constructor passes both
 * arguments to RequestBase, and SetCodeRun stamps the DOG8 code.
 */
using UnityEngine;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.DOG
{
    public class DOG8_Request : GameProtocol.Protocol.RequestBase
    {
        public DOG8_Request(Photon.SocketServer.IRpcProtocol protocol,OperationRequest operationRequest) :
                base(protocol, operationRequest)
        {
        }
        public DOG8_Request() : base() { }

        public override void SetCodeRun()
        {
            CodeRun = "DOG8";
        }
    }
}
