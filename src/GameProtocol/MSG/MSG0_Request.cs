/*
 * Request for operation MSG0 carrying a message text and a one-byte broadcast type, both declared
 * as required DataMember keys from RequestKeyMSG.
 */
using System;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.MSG
{
	 /// <summary>
    /// Gửi message server
    /// </summary>
    public class MSG0_Request : GameProtocol.Protocol.RequestBase
    {
        /// <summary>
        /// Quản trị gửi message
        /// </summary>
        public MSG0_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {

        }
        /// <summary>
        /// Creates an empty request. Message stays null and Type stays 0 until the caller sets
        /// them.
        /// </summary>
        public MSG0_Request()
        {

        }

        /// <summary>
        /// Sets the operation code to MSG0, the same code MSG0_Response uses.
        /// </summary>
        public override void SetCodeRun()
        {
            CodeRun = CodeRunDefine.MSG0.ToString();
        }
		
        /// <summary>
        ///  Message
        /// </summary>
        [DataMember(Code = (byte)RequestKeyMSG.Message, IsOptional = false)]
        public string Message { get; set; }
		
		   /// <summary>
        /// Loai broadcast
        /// </summary>
        [DataMember(Code = (byte)RequestKeyMSG.Type, IsOptional = false)]
        public byte Type { get; set; }
    }
}
