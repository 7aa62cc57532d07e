/*
 * Ping request for operation PNG0 with no data members.
 */
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.PNG
{
    /// <summary>
    /// Request ping
    /// </summary>
    public class PNG0_Request : GameProtocol.Protocol.RequestBase
    {

        /// <summary>
        /// Does not set CodeRun itself, unlike the parameterless constructor below.
        /// </summary>
        public PNG0_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {

        }

        public PNG0_Request() : base()
        {
            // The parameterless constructor assigns PNG0 directly, the same value that SetCodeRun
            // assigns.
            CodeRun = CodeRunDefine.PNG0.ToString();
        }

        public override void SetCodeRun()
        {
            CodeRun = CodeRunDefine.PNG0.ToString();
        }
	
    }
}
