namespace BrareVo.CaoThap
{
    /// <summary>
    /// The game panel: forwards its enable and disable to the listeners CaoThapScript attaches,
    /// as Mini Poker's panel does.
    /// </summary>
    public class CaoThapInGame : MiniPoker.MiniPokerInGame
    {
    }
}
