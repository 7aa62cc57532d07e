/*
 * Carries ACC11 filters: optional Language, Nickname and Page under codes 43, 18 and 45, with Page
 * staying 0 unless set. CodeRun is assigned "ACC11" only by SetCodeRun, not by either constructor.
 */
using Photon.SocketServer;
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;

namespace GameProtocol.ACC
{
    public class ACC11_Request : RequestBase
    {
        public ACC11_Request(IRpcProtocol protocol, OperationRequest operationRequest)
            : base(protocol, operationRequest)
        {
        }

        public ACC11_Request()
        {
        }

        public override void SetCodeRun()
        {
            CodeRun = "ACC11";
        }

        [DataMember(Code = 43, IsOptional = true)]
        public string Language { get; set; }

        [DataMember(Code = 18, IsOptional = true)]
        public string Nickname { get; set; }

        [DataMember(Code = 45, IsOptional = true)]
        public int Page { get; set; }
    }
}
