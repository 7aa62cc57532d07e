/*
 * Response for ANN0 with one required AnnCate array under key 12. ANN0 is set in both the
 * constructor and SetCodeRun.
 */
using System;
using System.Collections.Generic;
using GameProtocol.Data;
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Protocol;

namespace GameProtocol.ANN
{
    public class ANN0_Response : ResponseBase
    {
        public ANN0_Response(Dictionary<Byte, Object> data) : base(data)
        {
            CodeRun = "ANN0";
        }

        public override void SetCodeRun()
        {

            CodeRun = "ANN0";
        }

        [DataMember(Code = (byte)12, IsOptional = false)]
        public AnnCate[] AnnCates { get; set; }
    }
}
