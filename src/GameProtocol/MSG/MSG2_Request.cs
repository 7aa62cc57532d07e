/*
 * Request for operation MSG2 carrying a message, a one-byte broadcast type and a 64-bit UserId,
 * each declared as a required DataMember key from RequestKeyMSG.
 */
using System;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.MSG
{

    /// <summary>
    /// Request chat
    /// </summary>
    public class MSG2_Request : GameProtocol.Protocol.RequestBase
    {
        /// <summary>
        /// Request Chat
        /// </summary>
        public MSG2_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        /// <summary>
        /// Creates an empty request. Message is null and Type and UserId are 0 until the caller
        /// assigns them.
        /// </summary>
        public MSG2_Request()
        {

        }

        public override void SetCodeRun()
        {
            // Uses the MSG2 code, the same one MSG2_Push sets, so the request and the push share
            // one operation code.
            CodeRun = CodeRunDefine.MSG2.ToString();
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
		
		    /// <summary>
        /// UserId
        /// </summary>
        [DataMember(Code = (byte)RequestKeyMSG.UserId, IsOptional = false)]
        public long UserId { get; set; }
    }
}
