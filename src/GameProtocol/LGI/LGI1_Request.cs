/*
 * Request for LGI1 built on MessageBase rather than RequestBase. Only the parameterless
 * constructor sets the LGI1 code.
 */
namespace GameProtocol.LGI
{
    using Photon.SocketServer;
    using Photon.SocketServer.Rpc;
    using UnityEngine;

    public class LGI1_Request : GameProtocol.Protocol.MessageBase
    {
        public LGI1_Request(Photon.SocketServer.IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public LGI1_Request() : base()
        {
            CodeRun = "LGI1";
        }
    }
}
