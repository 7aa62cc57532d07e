/*
 * SLT4 operation request naming a game by its string GameId, a required member under code 11,
 * which is the same code SLT0_Request uses for its GameId.
 */
namespace GameProtocol.SLT
{
    using GameProtocol.Protocol;
    using Photon.SocketServer;
    using Photon.SocketServer.Rpc;

    public class SLT4_Request : RequestBase
    {
        public SLT4_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public SLT4_Request()
        {
        }

        public override void SetCodeRun()
        {
            base.CodeRun = "SLT4";
        }

        [DataMember(Code=11, IsOptional=false)]
        public string GameId { get; set; }
    }
}
