namespace Broadcast
{
    /// <summary>
    /// Kind of a broadcast. The first group goes on MessageCode.APP, the second on
    /// MessageCode.NETWORK (Ping carries the round trip as a boxed float).
    /// </summary>
    public enum MessageType
    {
        CashChanged = 0,
        LangChanged = 1,
        UpdateBadge = 2,

        Connecting = 10,
        Connected = 11,
        Ready = 12,
        Disconnect = 13,
        Reconnected = 14,
        LostSession = 15,
        Death = 16,
        UpdateChange = 17,
        Ping = 18
    }
}
