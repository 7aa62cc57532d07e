/*
 * Byte keys for a dice betting round, numbered 15 to 35 rather than from 10 like the other module
 * enums, so 10 to 14 name nothing here.
 */
namespace GameProtocol.LPG
{
    public enum LPG_ParameterCode : byte
    {
        JackPot = 15,
        GameState = 16,
        RemainTime = 17,
        GameSession = 18,
        GameID = 19,
        Language = 20,
        Dices = 21,
        Histories = 22,
        CurrentCash = 23,
        CashBet = 24,
        Slot = 25,
        UserBetting = 26,
        BetCount = 27,
        BetMoney = 28,
        UserCount = 29,
        WinCash = 30,
        MyBet=31,
        WinSlots = 32,
        WinPoints = 33,
        Players = 34,
        IsJackpot = 35
    }
}
