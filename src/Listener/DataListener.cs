namespace Listener
{
    /// <summary>
    /// Waits for one reply. Network.SendOperation sends the request with this object's hash as
    /// its request id, and the reply that echoes the id is handed to Handler.
    /// </summary>
    public class DataListener
    {
        public DataListener(HandleResponse handler)
        {
            Handler = handler;
        }

        public HandleResponse Handler { get; private set; }
    }
}
