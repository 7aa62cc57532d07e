/*
 * Request UDT1 has no members, and the class is marked [Serializable]. Both constructors and
 * SetCodeRun set CodeRun to "UDT1", so the tag is present whichever way the object is built.
 */
using Photon.SocketServer;
using Photon.SocketServer.Rpc;
using GameProtocol;
using GameProtocol.Protocol;
using System;
using GameProtocol.PAY;

namespace GameProtocol.UDT {

    [Serializable]
    public class UDT1_Request : RequestBase {

        public UDT1_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest) {
            CodeRun = "UDT1";
        }

        public UDT1_Request() {
            CodeRun = "UDT1";
        }

        public override void SetCodeRun() {
            CodeRun = "UDT1";
        }
    }

}
