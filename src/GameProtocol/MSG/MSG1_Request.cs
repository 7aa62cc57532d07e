using System;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.MSG
{

    /// <summary>
    /// Server request dữ liệu message
    /// </summary>
    public class MSG1_Request : GameProtocol.Protocol.RequestBase
    {
        public MSG1_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {

        }

        /// <summary>
        /// Server request dữ liệu message
        /// </summary>
        public MSG1_Request() : base()
        {
        }

        /// <summary>
        /// Type is the only data member and it is required; MSG5_Request has the same single field.
        /// </summary>
        public override void SetCodeRun()
        {
            CodeRun = CodeRunDefine.MSG1.ToString();
        }
	
	    /// <summary>
        /// Loai broadcast
        /// </summary>
        [DataMember(Code = (byte)RequestKeyMSG.Type, IsOptional = false)]
        public byte Type { get; set; }
    }
}
