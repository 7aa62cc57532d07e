/*
 * SLT3 reply carrying an array of Slot3History records as a required member under code 0x13. Both
 * constructors set CodeRun to SLT3 without waiting for SetCodeRun.
 */
namespace GameProtocol.SLT
{
    using GameProtocol.Protocol;
    using Photon.SocketServer.Rpc;
    using System.Collections.Generic;

    public class SLT3_Response : ResponseBase
    {
        public SLT3_Response(Dictionary<byte, object> data) : base(data)
        {
            base.CodeRun = "SLT3";
        }

        public SLT3_Response()
        {
            base.CodeRun = "SLT3";
        }

        public override void SetCodeRun()
        {
            base.CodeRun = "SLT3";
        }

        [DataMember(Code=0x13, IsOptional=false)]
        public Slot3History[] Histories { get; set; }
    }
}
