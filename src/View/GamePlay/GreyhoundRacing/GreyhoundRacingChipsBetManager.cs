namespace View.GamePlay.GreyhoundRacing
{
    /// <summary>
    /// The racing table's chip row: the shared chip row of the racing games.
    /// </summary>
    public class GreyhoundRacingChipsBetManager : DuaCho.ChipsBetManager
    {
    }
}
