/*
 * Reply for operation PAY5 bundling two TelcoDetail arrays with three pairs of values. Each pair
 * is a long[] list under a KindOf key and a float under the matching Rate key. Every member is
 * declared required, so all of them have to be filled before the response is built.
 */
using System.Collections.Generic;
using GameProtocol.Protocol;
using GameProtocol.USR;
using Photon.SocketServer.Rpc;

namespace GameProtocol.PAY
{

    /// <summary>
    /// Response get request chi tiết topup
    /// </summary>
    public class PAY5_Response : GameProtocol.Protocol.ResponseBase
    {
        /// <summary>
        /// Response get request chi tiết topup
        /// </summary>
        public PAY5_Response(Dictionary<byte, object> data) : base(data)
        {
            CodeRun = CodeRunDefine.PAY5.ToString();
        }

        public override void SetCodeRun()
        {
            CodeRun = CodeRunDefine.PAY5.ToString();
        }

	    /// <summary>
        /// Danh sách chi tiết nhà mạng
        /// </summary>
        [DataMember(Code = (byte)ResponseKeyPAY.TelcoDetails, IsOptional = false)]
        public TelcoDetail[] TelcoDetails { get; set; }
        
        /// <summary>
        /// KindOfCashout and RateCashout form the first pair: a list of long values with one float
        /// rate under its own key.
        /// </summary>
        [DataMember(Code = (byte)ResponseKeyPAY.KindOfCashout, IsOptional = false)]
        public long[] KindOfCashout { get; set; }
        [DataMember(Code = (byte)ResponseKeyPAY.RateCashout, IsOptional = false)]
        public float RateCashout { get; set; }

        /// <summary>
        /// KindOfCharging is paired with RateCharing. The key names are spelled as they are in
        /// ResponseKeyPAY.
        /// </summary>
        [DataMember(Code = (byte)ResponseKeyPAY.KindOfCharging, IsOptional = false)]
        public long[] KindOfCharging { get; set; }
        [DataMember(Code = (byte)ResponseKeyPAY.RateCharing, IsOptional = false)]
        public float RateCharing { get; set; }

        /// <summary>
        /// KindOfExChangeGC is paired with RateExChangeGC and follows the same list-plus-rate
        /// shape.
        /// </summary>
        [DataMember(Code = (byte)ResponseKeyPAY.KindOfExChangeGC, IsOptional = false)]
        public long[] KindOfExChangeGC { get; set; }
        [DataMember(Code = (byte)ResponseKeyPAY.RateExChangeGC, IsOptional = false)]
        public float RateExChangeGC { get; set; }

         /// <summary>
        /// Danh sách chi tiết nhà mạng
        /// </summary>
        [DataMember(Code = (byte)ResponseKeyPAY.CharingDetails, IsOptional = false)]
        public TelcoDetail[] CharingDetails { get; set; }
    }
}
