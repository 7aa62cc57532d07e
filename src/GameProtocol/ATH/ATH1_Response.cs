/*
 * Defines the ATH1 response, which adds no parameters of its own; its constructor and SetCodeRun
 * both set CodeRun to "ATH1".
 */
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;

namespace GameProtocol.ATH
{
    public class ATH1_Response : ResponseBase
    {
        public ATH1_Response(Dictionary<byte, object> data) : base(data)
        {
            CodeRun = "ATH1";
        }
		public override void SetCodeRun()
        {
            CodeRun = "ATH1";
        }
    }
}
