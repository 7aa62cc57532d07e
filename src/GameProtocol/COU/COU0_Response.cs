/*
 * Response returning an ItemCashout array under parameter code 14, marked required. The dictionary
 * constructor and SetCodeRun set CodeRun to "COU0"; the parameterless constructor does not set it
 * itself.
 */
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;

namespace GameProtocol.COU
{
    public class COU0_Response : ResponseBase
    {
        public COU0_Response()
        {

        }
        public COU0_Response(Dictionary<byte, object> data)
            : base(data)
        {
            CodeRun = "COU0";
        }
        /// <summary>
        /// Danh sách hiển thị thẻ cào
        /// </summary>        
        [DataMember(Code = (byte)14, IsOptional = false)]
        public ItemCashout[] Items { get; set; }
        public override void SetCodeRun()
        {
            CodeRun = "COU0"; ;
        }
    }
}
