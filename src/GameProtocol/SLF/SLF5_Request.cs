/*
 * SLF5 operation request naming a sender id, a receiver id and an action string, all three marked
 * non-optional under codes 0x1d, 30 and 0x1f. SetCodeRun tags it SLF5.
 */
namespace GameProtocol.SLF
{
    using GameProtocol.Protocol;
    using Photon.SocketServer;
    using Photon.SocketServer.Rpc;
    using System;

    public class SLF5_Request : RequestBase
    {
        public SLF5_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public SLF5_Request()
        {
        }

        public override void SetCodeRun()
        {
            base.CodeRun = "SLF5";
        }

        [DataMember(Code=0x1d, IsOptional=false)]
        public long FromID { get; set; }

        [DataMember(Code=30, IsOptional=false)]
        public long ToID { get; set; }

        [DataMember(Code=0x1f, IsOptional=false)]
        public string Action { get; set; }
    }
}
