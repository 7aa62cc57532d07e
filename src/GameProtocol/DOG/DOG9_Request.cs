/*
 * Request in the DOG group that sends one optional message string under key 25. DOG9_Push uses the
 * same key for its Message field, so the text keeps one key in both directions.
 */
namespace GameProtocol.DOG
{
    using Photon.SocketServer;
    using Photon.SocketServer.Rpc;
    using UnityEngine;

    public class DOG9_Request : GameProtocol.Protocol.RequestBase
    {
        public DOG9_Request(Photon.SocketServer.IRpcProtocol protocol, OperationRequest operationRequest) :
                base(protocol, operationRequest)
        {
        }

        public DOG9_Request() : base()
        {
        }

        public override void SetCodeRun()
        {
            CodeRun = "AIG9";
        }

        [DataMember(Code = (byte)25, IsOptional = true)]
        public string Message { get; set; }
    }
}
