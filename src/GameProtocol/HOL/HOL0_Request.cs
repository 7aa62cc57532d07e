/*
 * Request for operation HOL0 with no payload fields. The operation-request constructor forwards to
 * RequestBase, and SetCodeRun stamps the HOL0 code.
 */
using Photon.SocketServer;

using UnityEngine;
namespace GameProtocol.HOL
{
    public class HOL0_Request : GameProtocol.Protocol.RequestBase
    {
        public HOL0_Request(Photon.SocketServer.IRpcProtocol protocol,OperationRequest operationRequest) :
                base(protocol, operationRequest)
        {
        }
        public HOL0_Request() : base() { } 

        public override void SetCodeRun()
        {
            CodeRun = "HOL0";
        }
    }
}
