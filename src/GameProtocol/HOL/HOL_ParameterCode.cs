/*
 * Byte keys 10 to 24 for blinds, jackpot and current cards, a choice, a continue flag, histories,
 * cash type and balances.
 */
namespace GameProtocol.HOL
{
    public enum HOL_ParameterCode : byte
    {
        JackpotCards = 10,
        Blind = 11,
        CurrentBlind = 12,
        LowCash = 13,
        HighCash =14,
        CurrentCard =15,
        CardHistories = 16,
        RemainTime =17,
        CurrentCash=18,
        Choose=19,
        IsContinue=20,
        Histories=21,
        CashType = 22,
        CurrentSilver = 23
    }
}
