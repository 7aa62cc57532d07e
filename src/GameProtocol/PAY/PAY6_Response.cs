using System.Collections.Generic;
using GameProtocol.Protocol;
using GameProtocol.USR;
using Photon.SocketServer.Rpc;

namespace GameProtocol.PAY
{

    /// <summary>
    /// Response get request nạp thẻ sms
    /// </summary>
    public class PAY6_Response : GameProtocol.Protocol.ResponseBase
    {
        /// <summary>
        /// Response get request gate sms
        /// </summary>
        public PAY6_Response(Dictionary<byte, object> data) : base(data)
        {
            CodeRun = CodeRunDefine.PAY6.ToString();
        }

        public override void SetCodeRun()
        {
            CodeRun = CodeRunDefine.PAY6.ToString();
        }

	    /// <summary>
        /// Danh sách gate
        /// </summary>
        [DataMember(Code = (byte)ResponseKeyPAY.SmsPackages, IsOptional = false)]
        public SmsPackage[] SmsPackages { get; set; }
        
        /// <summary>
        /// Sms holds SmsDetail items and SmsPackages holds SmsPackage items, each with its own
        /// binary layout. Both keys are required.
        /// </summary>
        [DataMember(Code = (byte)ResponseKeyPAY.Sms, IsOptional = false)]
        public SmsDetail[] Sms { get; set; }
    }
}
