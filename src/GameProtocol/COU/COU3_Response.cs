/*
 * Response returning one required long under code 12, the same code and type as Cash in
 * COU3_Request. CodeRun "COU3" is set by both the dictionary constructor and SetCodeRun.
 */
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;

namespace GameProtocol.COU
{
    public class COU3_Response : ResponseBase
    {
        public COU3_Response()
        {

        }
        public COU3_Response(Dictionary<byte, object> data)
            : base(data)
        {
            CodeRun = "COU3";
        }
        /// <summary>
        /// Trả về tiền tương ứng với cách sạc
        /// </summary>        
        [DataMember(Code = (byte)12, IsOptional = false)]
        public long Cash { get; set; }
        public override void SetCodeRun()
        {
            CodeRun = "COU3"; ;
        }
    }
}
