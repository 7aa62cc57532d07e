using UnityEngine;

using Broadcast;

namespace CoreBase.Controller
{
    /// <summary>
    /// Controller of a screen. While started it listens on MessageCode.NETWORK and turns each
    /// connection state into a HandleNetwork* call, whose default tells the view (a ScreenScript)
    /// to open or hide its loading / reconnecting overlay or its retry popup. Messages on
    /// MessageCode.APP reach HandleAppMessage when a subclass adds itself to that code.
    /// </summary>
    public class ScreenController : UIController, Messenger
    {
        public ScreenController(Interface.IView view) : base(view)
        {
        }

        public override void StartController()
        {
            base.StartController();
            RegisterMessengers();
        }

        public override void StopController()
        {
            UnregisterMessengers();
            base.StopController();
        }

        protected virtual void RegisterMessengers()
        {
            BroadcastReceiver.Instance.AddMessenger(MessageCode.NETWORK, this);
        }

        protected virtual void UnregisterMessengers()
        {
            BroadcastReceiver.Instance.RemoveMessenger(MessageCode.NETWORK, this);
        }

        public virtual void HandleMessage(MessageCode Code, MessageType Type, object Msg)
        {
            switch (Code)
            {
                case MessageCode.NETWORK:
                    HandleNetworkMessage(Type, Msg);
                    break;
                case MessageCode.APP:
                    HandleAppMessage(Type, Msg);
                    break;
            }
        }

        protected virtual void HandleAppMessage(MessageType Type, object Msg)
        {
        }

        protected virtual void HandleNetworkMessage(MessageType Type, object Msg)
        {
            switch (Type)
            {
                case MessageType.Connecting:
                    HandleNetworkConnecting(Msg);
                    break;
                case MessageType.Connected:
                    HandleNetworkConnected(Msg);
                    break;
                case MessageType.Ready:
                    HandleNetworkReady(Msg);
                    break;
                case MessageType.Disconnect:
                    HandleNetworkDisconnect(Msg);
                    break;
                case MessageType.Reconnected:
                    HandleNetworkReconnected(Msg);
                    break;
                case MessageType.LostSession:
                    HandleNetworkLostSession(Msg);
                    break;
                case MessageType.Death:
                    HandleNetworkDeath(Msg);
                    break;
                case MessageType.UpdateChange:
                    HandleNetworkUpdateChange(Msg);
                    break;
            }
        }

        protected virtual void HandleNetworkConnecting(object Msg)
        {
            View.OnUpdateView("OpenLoadingProgress", Msg);
        }

        protected virtual void HandleNetworkConnected(object Msg)
        {
        }

        protected virtual void HandleNetworkReady(object Msg)
        {
            View.OnUpdateView("HideLoadingProgress", Msg);
        }

        protected virtual void HandleNetworkDisconnect(object Msg)
        {
            View.OnUpdateView("OpenReconnecting", Msg);
        }

        /// <summary>
        /// Msg is the reply of the automatic re-login (ATH0_Response).
        /// </summary>
        protected virtual void HandleNetworkReconnected(object Msg)
        {
            View.OnUpdateView("HideReconnecting", Msg);
            View.OnUpdateView("OnReconnected", Msg);
        }

        /// <summary>
        /// The connection came back but the session could not be restored.
        /// </summary>
        protected virtual void HandleNetworkLostSession(object Msg)
        {
            View.OnUpdateView("HideReconnecting", Msg);
        }

        /// <summary>
        /// Reconnecting gave up.
        /// </summary>
        protected virtual void HandleNetworkDeath(object Msg)
        {
            View.OnUpdateView("HideReconnecting", Msg);
            View.OnUpdateView("OpenRetryPopup", Msg);
        }

        /// <summary>
        /// Msg is the settings reply (UDT0_Response) sent when the server settings change.
        /// </summary>
        protected virtual void HandleNetworkUpdateChange(object Msg)
        {
        }
    }
}
