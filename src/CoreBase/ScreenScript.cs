using UnityEngine;

using Broadcast;

namespace CoreBase
{
    /// <summary>
    /// Base of full-screen views. Its controller (a ScreenController) turns the network states
    /// into the updates registered here: OpenLoadingProgress / HideLoadingProgress while
    /// connecting, OpenReconnecting / HideReconnecting around a reconnect, OnReconnected after it,
    /// OpenRetryPopup when the connection is dead. Screens override these to show their overlay.
    /// </summary>
    public class ScreenScript : ViewScript
    {
        protected override void InitGameScriptInAwake()
        {
            base.InitGameScriptInAwake();
            RegisterUpdateEvent(OpenLoadingProgress);
            RegisterUpdateEvent(HideLoadingProgress);
            RegisterUpdateEvent(OpenReconnecting);
            RegisterUpdateEvent(HideReconnecting);
            RegisterUpdateEvent(OpenRetryPopup);
            RegisterUpdateEvent(OnReconnected);
            RegisterUpdateEvent(OnLoginSuccess);
        }

        protected virtual void OpenLoadingProgress(params object[] parameters)
        {
        }

        protected virtual void HideLoadingProgress(params object[] parameters)
        {
        }

        protected virtual void OpenReconnecting(params object[] parameters)
        {
            Debug.Log(GetType().Name + ": reconnecting");
        }

        protected virtual void HideReconnecting(params object[] parameters)
        {
        }

        protected virtual void OpenRetryPopup(params object[] parameters)
        {
            Debug.Log(GetType().Name + ": connection lost, retry");
        }

        protected virtual void OnReconnected(params object[] parameters)
        {
        }

        protected virtual void OnLoginSuccess(params object[] parameters)
        {
        }

        /// <summary>
        /// Broadcast hook for screens that add themselves as messengers; nothing by default.
        /// </summary>
        public virtual void HandleMessage(MessageCode Code, MessageType Type, object Msg)
        {
        }
    }
}
