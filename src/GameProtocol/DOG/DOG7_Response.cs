/*
 * Response to DOG7 that carries an array of DogRacingHistory records under the optional parameter
 * key 24. Each constructor and SetCodeRun set the same DOG7 code.
 */
using UnityEngine;
using System.Collections.Generic;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.DOG
{
    public class DOG7_Response : GameProtocol.Protocol.ResponseBase
    {
        public DOG7_Response(Dictionary<byte, object> dict) : base(dict) { CodeRun = "DOG7"; }
        public DOG7_Response() : base() { CodeRun = "DOG7"; }
        public override void SetCodeRun() { CodeRun = "DOG7"; }
       

        [DataMember(Code = 24, IsOptional = true)]
        public DogRacingHistory[] Histories { get; set; }

    }
}
