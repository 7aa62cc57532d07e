namespace BrareVo.CaoThap
{
    using Interface;

    /// <summary>
    /// Rules popup with no controller; it only animates itself open and closed (MiniPoker.PopupScript).
    /// </summary>
    public class CaoThapPopupGuideScript : MiniPoker.PopupScript
    {
        protected override IController CreateController()
        {
            return null;
        }
    }
}
