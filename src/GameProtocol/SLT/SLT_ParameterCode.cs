/*
 * Byte keys 10 to 26 for slot spins. Here 16 is WinType, and IconEvent through Action sit five
 * lower than in SLF_ParameterCode.
 */
namespace GameProtocol.SLT
{
    public enum SLT_ParameterCode : byte
    {
        Blind = 10,
        GameId = 11,
        Jackpot = 12,
        MainSlots = 13,
        SubSlots=14,
        WinCash=15,
        WinType=16,
        CurrentCash=17,
        WinLines=18,
        Histories = 19,
        Tops=20,
        IconEvent = 21,
        CashType = 22,
        Players = 23,
        FromID = 24,
        ToID = 25,
        Action = 26
    }
}
