/*
 * Request for LOB1 that selects a channel: a game id string under key 10 and a channel number
 * under key 11, both required. Only the parameterless constructor sets the LOB1 code.
 */
namespace GameProtocol.LOB
{
    using Photon.SocketServer;
    using Photon.SocketServer.Rpc;

    public class LOB1_Request : GameProtocol.Protocol.RequestBase
    {
        public LOB1_Request(Photon.SocketServer.IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public LOB1_Request() : base()
        {
            CodeRun = "LOB1";
        }

        [DataMember(Code = 10, IsOptional = false)]
        public string GameId { get; set; }

        [DataMember(Code = 11, IsOptional = false)]
        public int Channel { get; set; }
    }
}
