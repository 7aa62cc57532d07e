/*
 * Carries two required longs: ReceiveID under code 17 and GiftCardID under code 16. It tags itself
 * "COU6" through SetCodeRun. GiftCardID uses the same code and type as in COU5_Request, so a card
 * is identified the same way in both operations.
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.COU
{
    public class COU6_Request : ResponseBase
    {
        public COU6_Request(IRpcProtocol protocol, OperationRequest operationRequest)
            : base(protocol, operationRequest)
        {
        }
        public COU6_Request()
            : base()
        {
        }
        public override void SetCodeRun()
        {
            CodeRun = "COU6";

        }
        [DataMember(Code = (byte)17, IsOptional = false)]
        public long ReceiveID { get; set; }
        // ID thẻ
        [DataMember(Code = (byte)16, IsOptional = false)]
        public long GiftCardID { get; set; }
    }
}
