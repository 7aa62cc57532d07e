using System;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.MSG
{

    /// <summary>
    /// Server request dữ liệu message
    /// </summary>
    public class MSG3_Request : GameProtocol.Protocol.RequestBase
    {

        public MSG3_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        /// <summary>
        /// Server request dữ liệu message
        /// </summary>
        public MSG3_Request() : base()
        {
        }

        /// <summary>
        /// Type and UserId are both required; MSG4_Request declares the same two fields.
        /// </summary>
        public override void SetCodeRun()
        {
            CodeRun = CodeRunDefine.MSG3.ToString();
        }
	
	    /// <summary>
        /// Loai broadcast
        /// </summary>
        [DataMember(Code = (byte)RequestKeyMSG.Type, IsOptional = false)]
        public byte Type { get; set; }

        /// <summary>
        /// UserId uses the same key code as in MSG2_Request and MSG4_Request.
        /// </summary>
        [DataMember(Code = (byte)RequestKeyMSG.UserId, IsOptional = false)]
        public long UserId { get; set; }
    }
}
