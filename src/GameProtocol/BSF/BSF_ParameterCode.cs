/*
 * Byte keys 10 to 31 for table state, timers, bets, dice, players and messages.
 */
namespace GameProtocol.BSF
{
    public enum BSF_ParameterCode : byte
    {
        GameState = 10,
        RemainTime = 11,
        TotalBets = 12,
        CurrentBets = 13,
        Dices = 14,
        SlotId = 15,
        CashBet = 16,
        CurrentCash = 17,
        WinCash = 18,
        GameSession = 19,
        Players = 20,
        Nickname = 21,
        TotalBet = 22,
        OldDices = 23,
        MoneyPaySlots=24,
        LoseSlots=25,
        WinSlots=26,
        Histories = 27,
        Message = 28,
        FromID = 29,
        ToID = 30,
        Action = 31,
        /// <summary>
        /// State, SlotID, Session and Player alias GameState, SlotId, GameSession and Players, so
        /// each pair produces one key.
        /// </summary>
        State = GameState,
        SlotID = SlotId,
        Session = GameSession,
        Player = Players
    }
}
