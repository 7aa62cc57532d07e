/*
 * Byte keys 10 to 15 for silver, gold and game spin rolls, the spin total and balances.
 */
namespace GameProtocol.SPN
{
    public enum SPN_ParameterCode : byte
    {
        RollSilvers = 10,
        TotalSpin = 11,
        CurrentCash = 12,
        RollGolds = 13,
        RollGames = 14,
        CurrentSilver = 15
    }
}
