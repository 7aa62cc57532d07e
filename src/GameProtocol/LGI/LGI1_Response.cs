/*
 * Response for LGI1 built on ResponseMessage, with no fields of its own. Both constructors set the
 * LGI1 code.
 */
namespace GameProtocol.LGI
{
    using Photon.SocketServer;
    using System.Collections.Generic;
    using Photon.SocketServer.Rpc;
    using UnityEngine;

    public class LGI1_Response : GameProtocol.Protocol.ResponseMessage
    {
        public LGI1_Response() : base()
        {
            CodeRun = "LGI1";
        }

        public LGI1_Response(Dictionary<byte, object> data) : base(data)
        {
            CodeRun = "LGI1";
        }
    }
}
