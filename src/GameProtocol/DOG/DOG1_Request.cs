/*
 * Request for leaving the room and its response, both tagged "DOG1" and carrying no fields. Both
 * response constructors set Flag to 0 after the base constructor.
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using System.Collections.Generic;

namespace GameProtocol.DOG
{
    /// <summary>
    /// Rời phòng chơi
    /// </summary>
    public class DOG1_Request : RequestBase
    {
        public DOG1_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest) { }
        public DOG1_Request() : base() { }
        public override void SetCodeRun() { CodeRun = "DOG1"; }
    }
    public class DOG1_Response : ResponseBase
    {
        public DOG1_Response(Dictionary<byte, object> dict) : base(dict) { this.Flag = 0; }
        public DOG1_Response() : base() { this.Flag = 0; }
        public override void SetCodeRun() { CodeRun = "DOG1"; }
    }
}
