namespace Photon.SocketServer
{
    /// <summary>
    /// The server's wire protocol. Only the server-side message constructors take it, so the
    /// client never holds one and it declares nothing.
    /// </summary>
    public interface IRpcProtocol
    {
    }
}
