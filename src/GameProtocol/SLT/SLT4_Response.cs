/*
 * SLT4 reply holding an array of TopGame entries under required code 20. Both constructors and
 * SetCodeRun all set the SLT4 tag, so it is present however the object is created.
 */
namespace GameProtocol.SLT
{
    using GameProtocol.Protocol;
    using Photon.SocketServer.Rpc;
    using System.Collections.Generic;

    public class SLT4_Response : ResponseBase
    {
        public SLT4_Response(Dictionary<byte, object> data) : base(data)
        {
            base.CodeRun = "SLT4";
        }

        public SLT4_Response()
        {
            base.CodeRun = "SLT4";
        }

        public override void SetCodeRun()
        {
            base.CodeRun = "SLT4";
        }

        [DataMember(Code=20, IsOptional=false)]
        public TopGame[] Tops { get; set; }
    }
}
