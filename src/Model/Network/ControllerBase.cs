namespace Model.Network
{
    using CoreBase;
    using CoreBase.Controller;

    /// <summary>
    /// Older controller base: the view is reached through pUpdateView.ExcuteCommand, UI actions come
    /// in by name through OnHandleUIEvent, and the lobby client (SocketClientLobby) hands its network
    /// events to OnHandlerNetworkEvents while the controller is started. Starting the controller
    /// starts its network (the "StartNetWork" action). The connection states reach the screen as for
    /// any ScreenController.
    /// </summary>
    public class ControllerBase : ScreenController
    {
        protected IUpdateView pUpdateView;

        public ControllerBase(IUpdateView pView)
            : base(pView as Interface.IView)
        {
            pUpdateView = pView;
        }

        public override void StartController()
        {
            base.StartController();
            SocketClientLobby.Instance.AddController(this);
            OnHandleUIEvent("StartNetWork");
        }

        public override void StopController()
        {
            SocketClientLobby.Instance.RemoveController(this);
            base.StopController();
        }

        /// <summary>
        /// Subclasses handle their actions in their own switch; nothing is registered here.
        /// </summary>
        public override void OnHandleUIEvent(string Function, params object[] Params)
        {
        }

        public virtual void OnHandlerNetworkEvents(string eventName, params object[] Params)
        {
        }
    }
}
