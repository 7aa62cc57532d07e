// Stand-in for DOTween (DG.Tweening.DOTween, DG.Tweening.Core delegates): runs every tween once per engine frame; not the real DOTween.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening.Plugins
{
    /// <summary>Placeholder: src only names this namespace in a using.</summary>
    internal static class PluginsPlaceholder { }
}

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> active = new List<Tween>();
        static int lastFrame;

        public static Tweener To(DOGetter<long> getter, DOSetter<long> setter, long endValue, float duration)
        {
            return Add(new ValueTweener<long>(null, () => getter(), v => setter(v), LerpLong, endValue, duration));
        }

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return Add(new ValueTweener<float>(v => setter(v), LerpFloat, startValue, endValue, duration));
        }

        public static Sequence Sequence() { return Add(new Sequence()); }

        internal static float LerpFloat(float a, float b, float e) { return a + (b - a) * e; }
        static long LerpLong(long a, long b, float e) { return (long)Math.Round(a + (double)(b - a) * e); }

        /// <summary>Registers a new top-level tween; it first moves on the next engine frame.</summary>
        internal static T Add<T>(T t) where T : Tween
        {
            if (Time.frameCount < lastFrame) active.Clear();
            lastFrame = Time.frameCount;
            EngineLoop.Frame -= Update;
            EngineLoop.Frame += Update;
            active.Add(t);
            return t;
        }

        /// <summary>Kills the top-level tweens on target; with complete, each first jumps to its end. Returns how many.</summary>
        internal static int Kill(UnityEngine.Object target, bool complete)
        {
            List<Tween> onTarget = active.FindAll(t => !t.killed && t.parent == null && ReferenceEquals(t.target, target));
            foreach (Tween t in onTarget) t.Kill(complete);
            return onTarget.Count;
        }

        static void Update()
        {
            lastFrame = Time.frameCount;
            float dt = Time.deltaTime;
            foreach (Tween t in active.ToArray())
            {
                if (t.parent != null || t.killed) continue;
                try { t.Tick(dt); }
                catch (Exception e)
                {
                    t.killed = true;
                    Debug.LogError("DOTween callback: " + e);
                }
            }
            active.RemoveAll(t => t.killed || t.parent != null);
        }
    }
}
