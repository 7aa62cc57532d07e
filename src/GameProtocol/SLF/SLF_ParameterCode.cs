/*
 * Byte keys 10 to 31 for slot spins. Up to Histories (19) it matches SLT_ParameterCode except at
 * 16. Later names the two share differ, for example CashType is 27 here and 22 there.
 */
namespace GameProtocol.SLF
{
    public enum SLF_ParameterCode : byte
    {
        Blind = 10,
        GameId = 11,
        Jackpot = 12,
        MainSlots = 13,
        SubSlots=14,
        WinCash=15,
        FreeSpin=16,
        CurrentCash=17,
        WinLines=18,
        Histories = 19,
        Tops=20,
        Lines=21,
        Bonus=22,
        BigType=23,
        WinFactorItem=24,
        IconBigwin=25,
        IconEvent=26,
        CashType = 27,
        Players = 28,
        FromID = 29,
        ToID = 30,
        Action = 31
    }
}
