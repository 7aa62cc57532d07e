/*
 * Server push in the DOG group that carries an optional nickname under key 21 and optional message
 * text under key 25. The dictionary constructor is for received data, and the empty constructor is
 * for building a push.
 */
namespace GameProtocol.DOG
{
    using Photon.SocketServer.Rpc;
    using System.Collections.Generic;
    using UnityEngine;

    public class DOG9_Push : GameProtocol.Protocol.PushBase
    {
        public DOG9_Push(Dictionary<byte, object> dict) : base(dict)
        {
        }

        public DOG9_Push() : base()
        {
        }

        public override void SetCodeRun()
        {
            CodeRun = "AIG9";
        }

        [DataMember(Code = (byte)21, IsOptional = true)]
        public string Nickname { get; set; }

        [DataMember(Code = (byte)25, IsOptional = true)]
        public string Message { get; set; }
    }
}
