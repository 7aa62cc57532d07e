/*
 * Response to EVN1 that holds an optional array of Popup records under key 10, the key
 * EVN0_Response uses for its events. Only a dictionary constructor exists.
 */
using UnityEngine;
using System.Collections.Generic;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.EVN
{
    public class EVN1_Response : GameProtocol.Protocol.ResponseBase
    {
        public EVN1_Response(Dictionary<byte, object> dict) : base(dict) { CodeRun = "EVN1"; }
      
        public override void SetCodeRun()
        {
            CodeRun = "EVN1";
        }

        [DataMember(Code = 10, IsOptional = true)]
        public Popup[] Popups { get; set; }
    }
}
