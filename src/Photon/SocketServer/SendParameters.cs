namespace Photon.SocketServer
{
    /// <summary>
    /// Send options a message carries along. The client sends every message the same way, so it
    /// holds no data, like OperationRequest.
    /// </summary>
    public struct SendParameters
    {
    }
}
