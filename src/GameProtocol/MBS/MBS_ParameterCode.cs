/*
 * Byte keys 10 to 24 for a small/big dice bet: stakes, totals and counts per side, dice, timer,
 * winnings and session.
 */
namespace GameProtocol.MBS
{
    public enum MBS_ParameterCode : byte
    {
        CashBet = 10,
        CurrentCash = 11,
        SmallMoney = 12,
        SmallCount = 13,
        BigMoney = 14,
        BigCount = 15,
        Histories = 16,
        GameState = 17,
        RemainTime = 18,
        Dices = 19,
        WinCash = 20,
        Slot =21,
        SmallBet=22,
        BigBet=23,
        GameSession=24
    }
}
