/*
 * Request for operation EVN0 with no payload fields. The operation-request constructor forwards to
 * RequestBase, and SetCodeRun stamps the EVN0 code.
 */
using UnityEngine;
using Photon.SocketServer;

namespace GameProtocol.EVN
{
    public class EVN0_Request : GameProtocol.Protocol.RequestBase
    {
        public EVN0_Request(Photon.SocketServer.IRpcProtocol protocol, OperationRequest operationRequest) :
                base(protocol, operationRequest)
        {
        }
        public EVN0_Request() : base() { }       

        public override void SetCodeRun()
        {
            CodeRun = "EVN0";
        }
    }
}
