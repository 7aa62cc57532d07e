namespace Broadcast
{
    /// <summary>
    /// Channel of a broadcast: APP carries app events (cash, language, badges), NETWORK carries
    /// the connection states raised by the network layer.
    /// </summary>
    public enum MessageCode
    {
        APP = 0,
        NETWORK = 1
    }
}
