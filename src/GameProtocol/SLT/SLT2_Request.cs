/*
 * SLT2 operation request carrying a single non-optional integer Blind under code 10, the same code
 * and type SLT0_Request uses for its blind.
 */
namespace GameProtocol.SLT
{
    using GameProtocol.Protocol;
    using Photon.SocketServer;
    using Photon.SocketServer.Rpc;

    public class SLT2_Request : RequestBase
    {
        public SLT2_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public SLT2_Request()
        {
        }

        public override void SetCodeRun()
        {
            base.CodeRun = "SLT2";
        }

        [DataMember(Code=10, IsOptional=false)]
        public int Blind { get; set; }
    }
}
