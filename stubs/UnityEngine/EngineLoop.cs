// Stand-in for the Unity engine (the player loop and Time): not the real engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The frame loop: a fixed simulated step of 1/30 s, so runs are repeatable.
    /// Order in a frame: Start (new scripts), WaitForFixedUpdate resumes, Update, coroutines,
    /// Frame event, LateUpdate, WaitForEndOfFrame resumes, late Destroy, pressed keys let go, pending scene load.
    /// </summary>
    public static class EngineLoop
    {
        /// <summary>
        /// Unlike Unity, where frame length follows the real clock, every frame here moves time
        /// forward by exactly this step, whatever the wall clock does.
        /// </summary>
        public const float FrameTime = 1f / 30f;

        /// <summary>Raised once per frame after Update and the coroutines (tweens hook here).</summary>
        public static event Action Frame;

        internal enum Phase { Fixed, Normal, EndOfFrame }

        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
        internal static Action pendingSceneLoad;

        internal static void Register(MonoBehaviour b) { behaviours.Add(b); }

        internal static void ReportException(Exception e, Object context)
        {
            Debug.LogError((context == null ? "" : "[" + context + "] ") + e);
        }

        public static void RunFrame()
        {
            SceneManagement.SceneManager.inFrame = true;
            try { RunFrameBody(); }
            finally { SceneManagement.SceneManager.inFrame = false; }
        }

        static void RunFrameBody()
        {
            Time.Advance();
            MonoBehaviour[] snapshot = behaviours.ToArray();
            foreach (MonoBehaviour b in snapshot)
                if (!b.started && b.enabledState && !b.isDestroyed) { b.started = true; b.Send(MonoBehaviour.MsgStart); }
            ResumeCoroutines(Phase.Fixed);
            foreach (MonoBehaviour b in snapshot)
                if (b.started && b.enabledState && !b.isDestroyed) b.Send(MonoBehaviour.MsgUpdate);
            ResumeCoroutines(Phase.Normal);
            if (Frame != null)
            {
                try { Frame(); }
                catch (Exception e) { ReportException(e, null); }
            }
            foreach (MonoBehaviour b in snapshot)
                if (b.started && b.enabledState && !b.isDestroyed) b.Send(MonoBehaviour.MsgLateUpdate);
            ResumeCoroutines(Phase.EndOfFrame);
            RunPendingDestroys();
            Input.EndFrame();
            behaviours.RemoveAll(b => b.isDestroyed);
            if (pendingSceneLoad != null)
            {
                Action load = pendingSceneLoad;
                pendingSceneLoad = null;
                load();
            }
        }

        public static void RunFor(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < frames; i++) RunFrame();
        }

        /// <summary>Destroys every object, stops every coroutine, resets the clocks, the active scene and the
        /// asset cache (for tests). Frame subscribers stay.</summary>
        public static void Reset()
        {
            for (int pass = 0; pass < 8 && Hierarchy.roots.Count > 0; pass++) foreach (GameObject root in Hierarchy.Roots()) DestroyNow(root);
            Hierarchy.roots.Clear();
            behaviours.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            pendingSceneLoad = null;
            Time.ResetClock();
            SceneManagement.SceneManager.ResetState();
            Assets.ResetState();
        }

        static void ResumeCoroutines(Phase phase)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.Ready(phase)) co.Step();
            coroutines.RemoveAll(c => c.done);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            pendingDestroy.Add(new KeyValuePair<Object, double>(obj, Time.timeAsDouble + delay));
        }

        static void RunPendingDestroys()
        {
            if (pendingDestroy.Count == 0) return;
            for (int i = 0; i < pendingDestroy.Count; i++)
                if (pendingDestroy[i].Value <= Time.timeAsDouble + 1e-6)
                {
                    Object obj = pendingDestroy[i].Key;
                    pendingDestroy.RemoveAt(i--);
                    DestroyNow(obj);
                }
        }

        /// <summary>Destroys now: OnDisable/OnDestroy on the subtree, detach, fake-null.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go == null && comp is Transform) go = comp.gameObject;
            if (go != null)
            {
                DestroyTree(go);
                Transform t = go.transform;
                if (t.parentTf != null) Hierarchy.RemoveRef(t.parentTf.children, t); else Hierarchy.RemoveRef(Hierarchy.roots, go);
                return;
            }
            if (comp != null)
            {
                comp.OnDestroyed();
                comp.isDestroyed = true;
                if (comp.go != null) Hierarchy.RemoveRef(comp.go.components, comp);
                return;
            }
            obj.isDestroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                if (!c.isDestroyed) c.OnDestroyed();
                c.isDestroyed = true;
            }
            go.isDestroyed = true;
        }
    }

    public static class Time
    {
        static long frames;
        internal static double timeAsDouble { get { return frames * (double)EngineLoop.FrameTime; } }

        internal static void Advance() { frames++; }
        internal static void ResetClock() { frames = 0; }

        public static int frameCount { get { return (int)frames; } }
        /// <summary>
        /// Always the fixed step in this stub, and the same holds for unscaledDeltaTime; Unity
        /// gives the measured length of the last frame, with deltaTime scaled by Time.timeScale,
        /// which this stub does not have.
        /// </summary>
        public static float deltaTime { get { return EngineLoop.FrameTime; } }
        public static float unscaledDeltaTime { get { return EngineLoop.FrameTime; } }
        public static float time { get { return (float)timeAsDouble; } }
        /// <summary>
        /// Simulated time in this stub, unlike Unity, which measures real elapsed time. Here it
        /// stays put between frames and goes back to zero on EngineLoop.Reset.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)timeAsDouble; } }
    }
}
