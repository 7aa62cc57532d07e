/*
 * Declares an OperationRequest with no members, used only as a constructor parameter type.
 */
namespace Photon.SocketServer
{
    public class OperationRequest
    {
        public OperationRequest()
        {
        }
    }
}
