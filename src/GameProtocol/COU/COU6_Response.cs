/*
 * Response with no fields of its own; its only behavior is SetCodeRun assigning "COU6", which
 * neither constructor does.
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;

namespace GameProtocol.COU
{
    public class COU6_Response : ResponseBase
    {
        public COU6_Response()
        {

        }
        public COU6_Response(Dictionary<byte, object> data)
            : base(data)
        {
        }
        public override void SetCodeRun()
        {
            CodeRun = "COU6";
        }
    }
}
