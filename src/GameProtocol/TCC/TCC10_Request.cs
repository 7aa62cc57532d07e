using Photon.SocketServer;
using Photon.SocketServer.Rpc;
using GameProtocol;
using GameProtocol.Protocol;
using System;

namespace GameProtocol.TCC
{
    /// <summary>
    /// TCC10
    /// tac vu cuoc xang
    /// </summary>
    public class TCC10_Request : RequestBase
    {
        /// <summary>
        /// ID của client thực hiện
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)29, IsOptional = false)]
        public long FromID { get; set; }

        /// <summary>
        /// ID của client nhận
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)30, IsOptional = false)]
        public long ToID { get; set; }

        /// <summary>
        /// Hành động của client
        /// </summary>
        /// <value></value>
        [DataMember(Code = (byte)31, IsOptional = false)]
        public string Action { get; set; }

        /// <summary>
        /// Decoding path for an incoming operation request. Codes 29, 30 and 31 are shared with the
        /// TCC10 push and response, and all three are required.
        /// </summary>
        public TCC10_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest) {
        }

        /// <summary>
        /// Used to build a request for sending. Unlike the responses, no Flag is set here.
        /// </summary>
        public TCC10_Request() {
        }
        public override void SetCodeRun()
        {
            this.CodeRun = "TCC10";
        }
    }
}
