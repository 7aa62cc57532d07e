/*
 * Byte keys 10 to 28 with exactly the names and values of DOG_ParameterCode, so a key from either
 * enum maps to the same number.
 */
namespace GameProtocol.RAD
{
    public enum RAD_ParameterCode : byte
    {
        GameState = 10,
        RemainTime = 11,
        TotalBets = 12,
        CurrentBets = 13,
        DogRacings = 14,
        DogId = 15,
        CashBet = 16,
        CurrentCash = 17,
        WinCash = 18,
        GameSession = 19,
        Players = 20,
        Nickname = 21,
        TotalBet = 22,
        WinFactors = 23,
        Histories = 24,
        Message = 25,
        FromID = 26,
        ToID = 27,
        Action = 28
    }
}
