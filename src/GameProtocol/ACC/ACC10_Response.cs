/*
 * Answers ACC10 with an optional TotalFriend count under code 33, the same code ACC0_Response uses
 * for that field; the dictionary constructor sets CodeRun to "ACC10".
 */
using Photon.SocketServer;
using System.Collections.Generic;
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;

namespace GameProtocol.ACC
{
    public class ACC10_Response : ResponseBase
    {
        public ACC10_Response(Dictionary<byte, object> dict)
            : base(dict)
        {
            CodeRun = "ACC10";
        }

        public override void SetCodeRun()
        {
            CodeRun = "ACC10";
        }

        [DataMember(Code = 33, IsOptional = true)]
        public int TotalFriend { get; set; }
    }
}
