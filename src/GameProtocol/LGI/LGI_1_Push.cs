/*
 * Push with the code LGI-1 that carries a user name under key 10 and a message under key 24.
 * Neither DataMember sets IsOptional, so both fields take the attribute's default.
 */
namespace GameProtocol.LGI
{
    using Photon.SocketServer;
    using System.Collections.Generic;
    using Photon.SocketServer.Rpc;
    using UnityEngine;

    public class LGI_1_Push : GameProtocol.Protocol.MessageBase
    {
        public LGI_1_Push() : base()
        {
            CodeRun = "LGI-1";
        }

        public LGI_1_Push(Dictionary<byte, object> dict) : base(dict)
        {
            CodeRun = "LGI-1";
        }

        [DataMember(Code = 10)]
        public string uname { get; set; }

        [DataMember(Code = 24)]
        public string Message { get; set; }
    }
}
