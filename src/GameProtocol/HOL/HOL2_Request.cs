/*
 * Request for HOL2 that sends the player's choice as one optional byte under key 19. No range is
 * enforced on that byte here.
 */
namespace GameProtocol.HOL
{
    using Photon.SocketServer;
    using Photon.SocketServer.Rpc;

    public class HOL2_Request : GameProtocol.Protocol.RequestBase
    {
        public HOL2_Request(Photon.SocketServer.IRpcProtocol protocol, OperationRequest operationRequest) :
                base(protocol, operationRequest)
        {
        }

        public HOL2_Request() : base() { }

        public override void SetCodeRun()
        {
            CodeRun = "HOL2";
        }

        [DataMember(Code = 19, IsOptional = true)]
        public byte Choose { get; set; }
    }
}
