/*
 * SLT6 operation request naming a sender id, a receiver id and an action string, each required.
 * The codes 0x18, 0x19 and 0x1a differ from the 0x1d to 0x1f that SLF5_Request uses for the same
 * three fields.
 */
namespace GameProtocol.SLT
{
    using GameProtocol.Protocol;
    using Photon.SocketServer;
    using Photon.SocketServer.Rpc;
    using System;

    public class SLT6_Request : RequestBase
    {
        public SLT6_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public SLT6_Request()
        {
        }

        public override void SetCodeRun()
        {
            base.CodeRun = "SLT6";
        }

        [DataMember(Code=0x18, IsOptional=false)]
        public long FromID { get; set; }

        [DataMember(Code=0x19, IsOptional=false)]
        public long ToID { get; set; }

        [DataMember(Code=0x1a, IsOptional=false)]
        public string Action { get; set; }
    }
}
