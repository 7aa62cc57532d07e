namespace Broadcast
{
    /// <summary>
    /// Receiver of the messages sent through BroadcastReceiver on the codes it was added to.
    /// </summary>
    public interface Messenger
    {
        void HandleMessage(MessageCode Code, MessageType Type, object Msg);
    }
}
