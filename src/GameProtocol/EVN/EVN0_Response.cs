/*
 * Response to EVN0 that holds an optional array of EventDetail records under key 10. It has only a
 * dictionary constructor, so it is built from received parameters.
 */
using UnityEngine;
using System.Collections.Generic;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.EVN
{
    public class EVN0_Response : GameProtocol.Protocol.ResponseBase
    {
        public EVN0_Response(Dictionary<byte, object> dict) : base(dict) { CodeRun = "EVN0"; }
       
        [DataMember(Code = 10, IsOptional = true)]
        public EventDetail[] Events { get; set; }

        public override void SetCodeRun()
        {
            CodeRun = "EVN0";
        }
    }

}
