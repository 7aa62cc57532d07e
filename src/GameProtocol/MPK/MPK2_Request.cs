/*
 * MPK2 request that carries a blind and a cash type as required ints under codes 10 and 16;
 * neither constructor sets CodeRun, which this class assigns only in SetCodeRun, as "MPK2".
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.MPK
{
    public class MPK2_Request : RequestBase
    {
        public MPK2_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public MPK2_Request()
        {

        }

        public override void SetCodeRun()
        {
            CodeRun = "MPK2";
        }

        [DataMember(Code = 10, IsOptional = false)]
        public int Blind { get; set; }

        [DataMember(Code = 16, IsOptional = false)]
        public int CashType { get; set; }
    }
}
