/*
 * Pushes the InviteTotal and MsgTotal counters under codes 56 and 58. PushBase's constructor runs
 * first and sets Flag to PUSH, so each constructor here then replaces it with ANSWER. CodeRun is
 * set only through SetCodeRun.
 */
using Photon.SocketServer;
using GameProtocol.Protocol;
using System.Collections.Generic;
using Photon.SocketServer.Rpc;

namespace GameProtocol.ACC
{
    public class ACC10_Push : PushBase
    {
        public ACC10_Push(Dictionary<byte, object> dict)
            : base(dict)
        {
            Flag = MessageBase.ANSWER;
        }
        public ACC10_Push()
        {
            Flag = MessageBase.ANSWER;
        }

        public override void SetCodeRun()
        {
            CodeRun = "ACC10";
        }

        [DataMember(Code = 56, IsOptional = true)]
        public long InviteTotal { get; set; }

        [DataMember(Code = 58, IsOptional = true)]
        public int MsgTotal { get; set; }
    }
}
