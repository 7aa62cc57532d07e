/*
 * Request for operation EVN1 with no payload fields. Both constructors defer to RequestBase, and
 * SetCodeRun stamps the EVN1 code afterward.
 */
using UnityEngine;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.EVN
{
    public class EVN1_Request : GameProtocol.Protocol.RequestBase
    {
        public EVN1_Request(Photon.SocketServer.IRpcProtocol protocol, OperationRequest operationRequest) :
                base(protocol, operationRequest)
        {
        }
        public EVN1_Request() : base() { } 
      
        public override void SetCodeRun()
        {
            CodeRun = "EVN1";
        }
    }
}
