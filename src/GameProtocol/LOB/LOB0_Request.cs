/*
 * Request for LOB0 that names a game by its GameId string under the required key 10. Only the
 * parameterless constructor sets the LOB0 code.
 */
using Photon.SocketServer;

using UnityEngine;

using Photon.SocketServer.Rpc;
namespace GameProtocol.LOB
{
    public class LOB0_Request : GameProtocol.Protocol.RequestBase
    {
        public LOB0_Request(Photon.SocketServer.IRpcProtocol protocol,OperationRequest operationRequest) :
                base(protocol, operationRequest)
        {
        }
        public LOB0_Request() : base() { CodeRun = "LOB0"; }

        [DataMember(Code = 10, IsOptional = false)]
        public string GameId { get; set; }
    }
}
