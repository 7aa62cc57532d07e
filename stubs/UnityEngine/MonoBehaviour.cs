// Stand-in for the Unity engine (MonoBehaviour life cycle and coroutines): not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Script base: Awake/OnEnable/Start/Update/LateUpdate/OnDisable/OnDestroy found by name through reflection.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enabledState;

        /// <summary>
        /// Unlike Unity, FixedUpdate and the physics, collision and application messages are not in
        /// this list, so Messages never looks them up and Send cannot call them.
        /// </summary>
        static readonly string[] MessageNames = { "Awake", "OnEnable", "Start", "Update", "LateUpdate", "OnDisable", "OnDestroy" };
        internal const int MsgAwake = 0, MsgOnEnable = 1, MsgStart = 2, MsgUpdate = 3, MsgLateUpdate = 4, MsgOnDisable = 5, MsgOnDestroy = 6;
        static readonly Dictionary<Type, MethodInfo[]> messageCache = new Dictionary<Type, MethodInfo[]>();

        static MethodInfo[] Messages(Type type)
        {
            MethodInfo[] found;
            if (messageCache.TryGetValue(type, out found)) return found;
            found = new MethodInfo[MessageNames.Length];
            for (int i = 0; i < MessageNames.Length; i++)
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    MethodInfo m = t.GetMethod(MessageNames[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                    if (m != null) { found[i] = m; break; }
                }
            messageCache[type] = found;
            return found;
        }

        /// <summary>Calls a life-cycle message; exceptions are logged as Unity does.</summary>
        internal void Send(int msg)
        {
            MethodInfo m = Messages(GetType())[msg];
            if (m == null) return;
            try
            {
                object r = m.Invoke(this, null);
                IEnumerator routine = r as IEnumerator;
                if (routine != null && msg == MsgStart) StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { EngineLoop.ReportException(e.InnerException ?? e, this); }
        }

        internal override void OnHierarchyActivated()
        {
            if (!awoken)
            {
                awoken = true;
                EngineLoop.Register(this);
                Send(MsgAwake);
                if (isDestroyed || !go.activeInHierarchy) return;
            }
            if (enabled && !enabledState)
            {
                enabledState = true;
                Send(MsgOnEnable);
                Clips.Play(this, GetType().FullName);
            }
        }

        internal override void OnHierarchyDeactivated()
        {
            StopAllCoroutines();
            OnBehaviourDisabled();
        }

        internal override void OnBehaviourDisabled()
        {
            if (!enabledState) return;
            enabledState = false;
            Send(MsgOnDisable);
        }

        internal override void OnDestroyed()
        {
            StopAllCoroutines();
            OnBehaviourDisabled();
            if (awoken) Send(MsgOnDestroy);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (isDestroyed || go == null || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine);
            EngineLoop.coroutines.Add(co);
            co.Step();
            return co;
        }

        /// <summary>
        /// There are no string overloads of StartCoroutine or StopCoroutine here, unlike Unity,
        /// which can start and stop a coroutine by method name.
        /// </summary>
        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == this) routine.Stop();
        }

        public void StopCoroutine(IEnumerator routine)
        {
            if (routine == null) return;
            foreach (Coroutine co in EngineLoop.coroutines)
                if (co.owner == this && !co.done && co.root == routine) co.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in EngineLoop.coroutines)
                if (co.owner == this) co.Stop();
        }
    }

    public class YieldInstruction { }

    /// <summary>A running coroutine: a stack of nested enumerators and what the top one waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal double resumeAt;
        internal int yieldFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            root = routine;
            stack.Push(routine);
        }

        internal void Stop() { done = true; stack.Clear(); waitingFor = null; }

        /// <summary>True when the awaited condition allows resuming in the given phase.</summary>
        internal bool Ready(EngineLoop.Phase phase)
        {
            if (done) return false;
            object w = waitingFor;
            if (w is WaitForEndOfFrame) return phase == EngineLoop.Phase.EndOfFrame;
            if (phase == EngineLoop.Phase.EndOfFrame) return false;
            if (w is WaitForFixedUpdate) return phase == EngineLoop.Phase.Fixed;
            if (phase == EngineLoop.Phase.Fixed) return false;
            if (yieldFrame == Time.frameCount) return false;
            if (w == null) return true;
            if (w is WaitForSeconds) return Time.timeAsDouble + 1e-6 >= resumeAt;
            if (w is Coroutine) return ((Coroutine)w).done;
            if (w is CustomYieldInstruction) return !((CustomYieldInstruction)w).keepWaiting;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            return true;
        }

        /// <summary>Runs the coroutine until its next yield.</summary>
        internal void Step()
        {
            waitingFor = null;
            while (!done && stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Stop();
                    EngineLoop.ReportException(e, owner);
                    return;
                }
                if (done) return;
                if (!more) { stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator && !(y is CustomYieldInstruction)) { stack.Push((IEnumerator)y); continue; }
                waitingFor = y;
                yieldFrame = Time.frameCount;
                if (y is WaitForSeconds) resumeAt = Time.timeAsDouble + ((WaitForSeconds)y).seconds;
                return;
            }
            done = true;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    /// <summary>Waits on the simulated unscaled clock (advances by EngineLoop.FrameTime per frame).</summary>
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly double until;
        public WaitForSecondsRealtime(float time) { until = Time.timeAsDouble + time; }
        public override bool keepWaiting { get { return Time.timeAsDouble + 1e-6 < until; } }
    }

    /// <summary>
    /// Only isDone is offered here, while Unity's AsyncOperation also has progress, priority,
    /// allowSceneActivation and a completed event.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        public bool isDone { get { return done; } }
    }
}
