/*
 * Byte keys 10 to 28 for a race betting table: state, timing, bets, racers, win factors, players
 * and messages. RAD_ParameterCode uses the same names and values.
 */
namespace GameProtocol.DOG
{
    public enum DOG_ParameterCode : byte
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
