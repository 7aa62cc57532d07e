namespace CoreBase.Controller
{
    /// <summary>
    /// Base of the app's game controllers (BaseGameController adds the ping).
    /// </summary>
    public class BaseAppController : ScreenController
    {
        public BaseAppController(Interface.IView view) : base(view)
        {
        }
    }
}
