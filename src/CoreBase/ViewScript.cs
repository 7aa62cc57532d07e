using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

using CoreBase.UI;

namespace CoreBase
{
    /// <summary>
    /// Base of every view script. Awake runs InitGameScriptInAwake, then creates the controller;
    /// Start starts the controller, then runs InitGameScriptInStart; OnDestroy stops the
    /// controller, then runs DestroyGameScript. The controller talks back through OnUpdateView,
    /// which calls the handler registered under that method name.
    /// </summary>
    public class ViewScript : MonoBehaviour, Interface.IView, IUpdateView
    {
        private readonly Dictionary<string, DlgUpdateView> updateEvents = new Dictionary<string, DlgUpdateView>();

        public Interface.IController Controller
        {
            get; set;
        }

        private void Awake()
        {
            RegisterMarkedEvents();
            InitGameScriptInAwake();
            Controller = CreateController();
        }

        private void Start()
        {
            if (Controller != null)
            {
                Controller.StartController();
            }
            InitGameScriptInStart();
        }

        private void OnDestroy()
        {
            if (Controller != null)
            {
                Controller.StopController();
            }
            DestroyGameScript();
        }

        /// <summary>
        /// Returns the controller of this view; null for a view without one.
        /// </summary>
        protected virtual Interface.IController CreateController()
        {
            return null;
        }

        protected virtual void InitGameScriptInAwake()
        {
        }

        protected virtual void InitGameScriptInStart()
        {
        }

        protected virtual void DestroyGameScript()
        {
        }

        /// <summary>
        /// Registers the handler under its method name; a later handler with the same name
        /// replaces the earlier one.
        /// </summary>
        protected void RegisterUpdateEvent(DlgUpdateView handler)
        {
            if (handler == null)
                return;
            updateEvents[handler.Method.Name] = handler;
        }

        /// <summary>
        /// Calls the update handler registered under Function; an unknown name is logged and
        /// ignored.
        /// </summary>
        public virtual void OnUpdateView(string Function, params object[] Params)
        {
            DlgUpdateView handler;
            if (Function != null && updateEvents.TryGetValue(Function, out handler))
            {
                handler(Params);
            }
            else
            {
                Debug.LogWarning(GetType().Name + ": no update handler " + Function);
            }
        }

        public virtual void ExcuteCommand(string command, params object[] args)
        {
            OnUpdateView(command, args);
        }

        /// <summary>
        /// Methods marked [HandleUpdateEvent] anywhere in the class chain are registered by name.
        /// </summary>
        private void RegisterMarkedEvents()
        {
            for (Type t = GetType(); t != null && t != typeof(ViewScript); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.IsDefined(typeof(HandleUpdateEventAttribute), false) && !updateEvents.ContainsKey(m.Name))
                    {
                        updateEvents[m.Name] = (DlgUpdateView)Delegate.CreateDelegate(typeof(DlgUpdateView), this, m);
                    }
                }
            }
        }
    }
}
