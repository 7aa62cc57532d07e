/*
 * Response UDT0 carries client settings such as URLs, hotline, flags and latest version, each
 * bound to its own parameter code. Only GooglePurchase and IsEpicCard are marked IsOptional =
 * false. The constructor builds the response from a code-to-value dictionary through ResponseBase
 * and then tags it "UDT0".
 */
using Photon.SocketServer.Rpc;
using GameProtocol.Protocol;
using System.Collections.Generic;
using GameProtocol.PAY;

namespace GameProtocol.UDT {
    public class UDT0_Response : ResponseBase {

        [DataMember(Code = (byte)13, IsOptional = true)]
        public string BundleUrl { get; set; }

        [DataMember(Code = (byte)17, IsOptional = true)]
        public string WelvaToImage { get; set; }

        [DataMember(Code = (byte)16, IsOptional = true)]
        public string WelvaToUrl { get; set; }

        [DataMember(Code = (byte)15, IsOptional = true)]
        public byte IsExChange { get; set; }

        [DataMember(Code = (byte)18, IsOptional = true)]
        public string Hotline { get; set; }

        [DataMember(Code = (byte)19, IsOptional = true)]
        public string PolicyUrl { get; set; }

        [DataMember(Code = (byte)20, IsOptional = true)]
        public string FanpageUrl { get; set; }

        [DataMember(Code = (byte)21, IsOptional = true)]
        public byte IsDistributor { get; set; }

        [DataMember(Code = (byte)10, IsOptional = true)]
        public string LatestVersion { get; set; }

        /// <summary>
        /// Product comes from the imported GameProtocol.PAY namespace.
        /// </summary>
        [DataMember(Code = (byte)25, IsOptional = false)]
        public Product[] GooglePurchase { get; set; }

        [DataMember(Code = (byte)26, IsOptional = true)]
        public byte IsHisExChange { get; set; }

        [DataMember(Code = (byte)27, IsOptional = false)]
        public byte IsEpicCard { get; set; }

        /// <summary>
        /// Unlike the TCC responses, this constructor sets CodeRun directly and leaves Flag
        /// untouched, and the class has no parameterless constructor.
        /// </summary>
        public UDT0_Response(Dictionary<byte, object> data):base(data) {
            CodeRun = "UDT0";
        }
        
        public override void SetCodeRun() {
            CodeRun = "UDT0";
        }
    }

}
