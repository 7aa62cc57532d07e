/*
 * Response holding the user's cash as a long under parameter code 12, marked required. CodeRun
 * "COU1" is assigned by the dictionary constructor and by SetCodeRun, but not by the parameterless
 * constructor.
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;

namespace GameProtocol.COU
{
    public class COU1_Response : ResponseBase
    {
        public COU1_Response()
        {

        }
        public COU1_Response(Dictionary<byte, object> data)
            : base(data)
        {
            CodeRun = "COU1";
        }
        /// <summary>
        /// Tiền của user sau khi đổi thẻ cào
        /// </summary>        
        [DataMember(Code = (byte)12, IsOptional = false)]
        public long Cash { get; set; }

        public override void SetCodeRun()
        {
            CodeRun = "COU1"; ;
        }
    }
}
