namespace GameProtocol
{
    /// <summary>
    /// Registration codes of custom wire types that take their code from here. Each must differ
    /// from every other RegisterType in the protocol, or the second registration fails.
    /// </summary>
    public enum CustomTypeDefine : byte
    {
        ChargingHistory = 20,
        Chats = 21,
        PokerHistory = 22,
        Product = 23,
        SmsDetail = 24,
        SmsPackage = 25
    }
}
