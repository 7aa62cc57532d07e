using System;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.MSG
{
     /// <summary>
    /// Server request dữ liệu message
    /// </summary>
    public class MSG4_Request : GameProtocol.Protocol.RequestBase
    {
		/// <summary>
        /// Server request dữ liệu message
        /// </summary>
        public MSG4_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }
		
		
		/// <summary>
        /// Server request dữ liệu message
        /// </summary>
        public MSG4_Request() : base()
        {
        }
		
        /// <summary>
        /// Declares the same two required fields as MSG3_Request; only this MSG4 code differs.
        /// </summary>
        public override void SetCodeRun()
        {
            CodeRun = CodeRunDefine.MSG4.ToString();
        }
        /// <summary>
        /// Loai broadcast
        /// </summary>
        [DataMember(Code = (byte)RequestKeyMSG.Type, IsOptional = false)]
        public byte Type { get; set; }


        /// <summary>
        /// UserId
        /// </summary>
        [DataMember(Code = (byte)RequestKeyMSG.UserId, IsOptional = false)]
        public long UserId { get; set; }
    }
}
