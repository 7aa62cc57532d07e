/*
 * Operation can only be built with its parameterless constructor; the protocol overload always
 * throws InvalidOperationException, pointing to the dictionary form.
 */
using System;
using System.Collections.Generic;

namespace Photon.SocketServer.Rpc
{
    public class Operation
    {
        public Operation(IRpcProtocol rpcProtocol, OperationRequest operationRequest)
        {
            throw new InvalidOperationException("This method only available on server side\n " +
                                                "Use Operation(Dictionary) instead!");
        }

        public Operation()
        {
        }
    }
}
