using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Interface;

namespace CoreBase.Controller
{
    /// <summary>
    /// Base controller of a view. The view sends UI events by name through OnHandleUIEvent, which
    /// calls the handler registered under that method name (usually in StartController).
    /// StartController registers the push handlers, StopController removes them again.
    /// </summary>
    public class UIController : Interface.IController, IPushHandler, CoreBase.ModuleBase.Interface.IController
    {
        private readonly Dictionary<string, DlgHandleUIEvent> eventHandlers = new Dictionary<string, DlgHandleUIEvent>();

        public UIController(IView view)
        {
            View = view;
        }

        public IView View
        {
            get; set;
        }

        public virtual void StartController()
        {
            RegisterPushHandlers();
        }

        public virtual void StopController()
        {
            UnregisterPushHandlers();
        }

        /// <summary>
        /// Registers the handler under its method name; a later handler with the same name
        /// replaces the earlier one.
        /// </summary>
        protected void RegisterEventHandler(DlgHandleUIEvent handler)
        {
            if (handler == null)
                return;
            eventHandlers[handler.Method.Name] = handler;
        }

        /// <summary>
        /// Calls the handler registered under Function; an unknown name is logged and ignored.
        /// </summary>
        public virtual void OnHandleUIEvent(string Function, params object[] Params)
        {
            DlgHandleUIEvent handler;
            if (Function != null && eventHandlers.TryGetValue(Function, out handler))
            {
                handler(Params);
            }
            else
            {
                Debug.LogWarning(GetType().Name + ": no UI event handler " + Function);
            }
        }

        /// <summary>
        /// Subclasses register with Network.PushManager the code groups they handle.
        /// </summary>
        protected virtual void RegisterPushHandlers()
        {
        }

        public virtual void UnregisterPushHandlers()
        {
        }

        public virtual IEnumerator HandlePush(string coderun, Dictionary<byte, object> data)
        {
            yield break;
        }
    }
}
