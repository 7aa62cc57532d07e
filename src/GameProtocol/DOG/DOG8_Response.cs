/*
 * Response to DOG8 that carries DogRacingHistoryByUser records under the optional key 24.
 * DOG7_Response uses the same key for its own history array.
 */
using UnityEngine;
using System.Collections.Generic;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.DOG
{
    public class DOG8_Response : GameProtocol.Protocol.ResponseBase
    {
        public DOG8_Response(Dictionary<byte, object> dict) : base(dict) { CodeRun = "DOG8"; }
        public DOG8_Response() : base() { CodeRun = "DOG8"; }
        public override void SetCodeRun() { CodeRun = "DOG8"; }

        [DataMember(Code = 24, IsOptional = true)]
        public DogRacingHistoryByUser[] Histories { get; set; }
    }
}
