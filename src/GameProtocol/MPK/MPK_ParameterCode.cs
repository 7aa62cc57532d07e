/*
 * Byte keys 10 to 17 for blind, cards, rank, winnings, history and balances.
 */
namespace GameProtocol.MPK
{
    public enum MPK_ParameterCode : byte
    {
        Blind = 10,
        Cards = 11,
        Rank = 12,
        WinCash = 13,
        CurrentCash = 14,
        Histories=15,
        CashType = 16,
        CurrentSilver = 17
    }
}
