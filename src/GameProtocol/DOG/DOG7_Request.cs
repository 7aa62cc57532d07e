/*
 * Request for operation DOG7 with no fields of its own. Both constructors defer to RequestBase,
 * and SetCodeRun stamps the DOG7 code.
 */
using UnityEngine;
using Photon.SocketServer;

namespace GameProtocol.DOG
{
    public class DOG7_Request : GameProtocol.Protocol.RequestBase
    {
        public DOG7_Request(Photon.SocketServer.IRpcProtocol protocol,OperationRequest operationRequest) :
                base(protocol, operationRequest)
        {
        }
        public DOG7_Request() : base() { }
        public override void SetCodeRun()
        {
            CodeRun = "DOG7";
        }
    }
}
