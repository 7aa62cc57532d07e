/*
 * Response in the DOG group with no payload fields. It carries only what ResponseBase maps, plus
 * the code that SetCodeRun sets.
 */
namespace GameProtocol.DOG
{
    using Photon.SocketServer;
    using System.Collections.Generic;
    using UnityEngine;

    public class DOG9_Response : GameProtocol.Protocol.ResponseBase
    {
        public DOG9_Response(Dictionary<byte, object> dict) : base(dict) { }

        public DOG9_Response() : base() { }

        public override void SetCodeRun()
        {
            CodeRun = "AIG9";
        }
    }
}
