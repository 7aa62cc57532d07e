/*
 * Response returning the user's cash as a required long under code 11. CodeRun "COU5" is assigned
 * only through SetCodeRun, not in either constructor.
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;

namespace GameProtocol.COU
{
    public class COU5_Response : ResponseBase
    {
        public COU5_Response()
        {

        }
        public COU5_Response(Dictionary<byte, object> data)
            : base(data)
        {
        }
        public override void SetCodeRun()
        {
            CodeRun = "COU5";
        }
        [DataMember(Code = (byte)11, IsOptional = false)]
        public long UserCash { get; set; }
    }
}
