/*
 * Response UDT1 returns an optional string array of languages under code 24. It is built from a
 * dictionary through ResponseBase and tagged "UDT1".
 */
using Photon.SocketServer.Rpc;
using GameProtocol.Protocol;
using System.Collections.Generic;
using GameProtocol.PAY;

namespace GameProtocol.UDT {
    public class UDT1_Response : ResponseBase {

        [DataMember(Code = (byte)24, IsOptional = true)]
        public string[] Languages { get; set; }

        public UDT1_Response(Dictionary<byte, object> data):base(data) {
            CodeRun = "UDT1";
        }

        public override void SetCodeRun() {
            CodeRun = "UDT1";
        }
    }

}
