/*
 * Carries one required long, GiftCardID, under parameter code 16, the same code COU6_Request uses
 * for its GiftCardID. It tags itself "COU5" through SetCodeRun, and neither constructor assigns
 * CodeRun.
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.COU
{
    public class COU5_Request : ResponseBase
    {
        public COU5_Request(IRpcProtocol protocol, OperationRequest operationRequest)
            : base(protocol, operationRequest)
        {
        }
        public COU5_Request()
            : base()
        {
        }
        public override void SetCodeRun()
        {
            CodeRun = "COU5";

        }
        [DataMember(Code = (byte)16, IsOptional = false)]
        public long GiftCardID { get; set; }
    }
}
