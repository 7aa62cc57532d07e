/*
 * Response carrying a CashoutHistory array under required parameter code 14, the same code
 * COU0_Response uses for its ItemCashout array. CodeRun "COU2" is set by the dictionary
 * constructor and by SetCodeRun.
 */
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;

namespace GameProtocol.COU
{
    public class COU2_Response : ResponseBase
    {
        public COU2_Response()
        {

        }
        public COU2_Response(Dictionary<byte, object> data)
            : base(data)
        {
            CodeRun = "COU2";
        }
        /// <summary>
        /// Lịch sử quay
        /// </summary>        
        [DataMember(Code = (byte)14, IsOptional = false)]
        public CashoutHistory[] CashoutHistories { get; set; }
        public override void SetCodeRun()
        {
            CodeRun = "COU2"; ;
        }
    }
}
