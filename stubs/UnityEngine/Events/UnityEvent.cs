// Stand-in for the Unity engine (UnityEngine.Events: UnityAction, UnityEvent, UnityEvent<T0>): not the real engine.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Runtime listener list. As in Unity, Invoke calls a snapshot, so listeners added or
    /// removed while invoking take effect from the next Invoke.</summary>
    public abstract class UnityEventBase
    {
        readonly List<Delegate> listeners = new List<Delegate>();

        protected void AddCall(Delegate call) { if (call != null) listeners.Add(call); }

        protected void RemoveCall(Delegate call) { listeners.Remove(call); }

        protected Delegate[] Snapshot() { return listeners.ToArray(); }

        public void RemoveAllListeners() { listeners.Clear(); }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddCall(call); }
        public void RemoveListener(UnityAction call) { RemoveCall(call); }

        public void Invoke()
        {
            foreach (Delegate d in Snapshot()) ((UnityAction)d)();
        }
    }

    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddCall(call); }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in Snapshot()) ((UnityAction<T0>)d)(arg0);
        }
    }
}
