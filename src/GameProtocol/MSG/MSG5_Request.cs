/*
 * Request for operation MSG5 whose only field is the one-byte broadcast type, declared as a
 * required key.
 */
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.MSG
{

    /// <summary>
    /// Get message broadcast cua nha cai
    /// </summary>
    public class MSG5_Request : GameProtocol.Protocol.RequestBase
    {
        /// <summary>
        /// Hands the protocol and the incoming operation request straight to the base class and
        /// does nothing else.
        /// </summary>
        public MSG5_Request(IRpcProtocol protocol, OperationRequest request) : base(protocol, request)
        { }

        public MSG5_Request() : base()
        {
        }

        /// <summary>
        /// Sets the code to MSG5, matching MSG5_Response.
        /// </summary>
        public override void SetCodeRun()
        {
            CodeRun = CodeRunDefine.MSG5.ToString();
        }

        /// <summary>
        /// Loai broadcast
        /// </summary>
        [DataMember(Code = (byte)RequestKeyMSG.Type, IsOptional = false)]
        public byte Type { get; set; }
    }
}
