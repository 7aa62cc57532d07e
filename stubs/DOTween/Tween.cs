// Stand-in for DOTween (DG.Tweening.Tween, Tweener, Sequence): a small tween engine on the engine's frame loop; not the real DOTween.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Has no Incremental value, unlike DOTween's LoopType.
    /// </summary>
    public enum LoopType { Restart, Yoyo }

    /// <summary>
    /// Has only Fast and LocalAxisAdd, unlike DOTween's RotateMode, which also has FastBeyond360
    /// and WorldAxisAdd.
    /// </summary>
    public enum RotateMode { Fast, LocalAxisAdd }

    /// <summary>A tween: delay, then duration x loops on the game clock; start values are read on the first update after the delay.</summary>
    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float delay, duration, delayElapsed, position;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete, onUpdate;
        internal Sequence parent;
        internal bool started, isComplete, killed;

        internal virtual void Startup() { }

        /// <summary>Sets the tweened values for the time fraction t (0..1) of loop number loop.</summary>
        internal abstract void Apply(int loop, float t);

        internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        internal bool TargetGone { get { return !ReferenceEquals(target, null) && !target; } }

        /// <summary>Done for WaitForCompletion: complete, killed, or inside a sequence that is.</summary>
        internal bool Done { get { return isComplete || killed || (parent != null && parent.Done); } }

        /// <summary>Moves the play head to pos, passing through the end of every loop on the way.</summary>
        internal void Goto(float pos)
        {
            if (!started) { started = true; Startup(); }
            float full = FullDuration;
            if (pos > full) pos = full;
            if (pos < 0f) pos = 0f;
            if (duration <= 0f)
            {
                Render(loops < 0 ? 0 : loops - 1, 1f);
                position = pos;
                return;
            }
            int from = (int)(position / duration), to = (int)(pos / duration);
            for (int l = from; l < to; l++) Render(l, 1f);
            if (pos < full) Render(to, (pos - to * duration) / duration);
            else if (from == to) Render(loops - 1, 1f);
            position = pos;
        }

        void Render(int loop, float t)
        {
            Apply(loop, loopType == LoopType.Yoyo && loop % 2 == 1 ? 1f - t : t);
        }

        /// <summary>One frame of a top-level tween; a destroyed target ends it without callbacks.</summary>
        internal void Tick(float dt)
        {
            if (killed) return;
            if (TargetGone) { killed = true; return; }
            if (delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay) return;
                dt = delayElapsed - delay;
                delayElapsed = delay;
            }
            Goto(position + dt);
            if (onUpdate != null) onUpdate();
            if (!killed && position >= FullDuration) Finish();
        }

        internal void Finish()
        {
            isComplete = true;
            killed = true;
            if (onComplete != null) onComplete();
        }
    }

    public abstract class Tweener : Tween { }

    /// <summary>A value tween: reads the start through the getter, writes start..end through the setter with the ease.</summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        readonly Func<T> getter;
        readonly Action<T> setter;
        readonly Func<T, T, float, T> lerp;
        readonly T end;
        readonly bool fixedStart;
        T start;

        internal ValueTweener(UnityEngine.Object target, Func<T> getter, Action<T> setter, Func<T, T, float, T> lerp, T end, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.lerp = lerp;
            this.end = end;
            this.duration = duration;
        }

        internal ValueTweener(Action<T> setter, Func<T, T, float, T> lerp, T start, T end, float duration)
            : this(null, null, setter, lerp, end, duration)
        {
            this.start = start;
            fixedStart = true;
        }

        internal override void Startup() { if (!fixedStart) start = getter(); }

        internal override void Apply(int loop, float t) { setter(lerp(start, end, EaseCurves.Evaluate(ease, t))); }
    }

    /// <summary>A timeline of nested tweens and callbacks; nested tweens start (read their start values) when the play head reaches them.</summary>
    public sealed class Sequence : Tween
    {
        sealed class Item
        {
            public float at;
            public Tween tween;
            public TweenCallback callback;
            public bool done;
        }

        readonly List<Item> items = new List<Item>();
        float lastAppendAt, headPos = -1f;
        int lastLoop = -1;

        internal Sequence() { ease = Ease.Linear; }

        internal void Add(float at, Tween t, TweenCallback callback)
        {
            if (t != null)
            {
                t.parent = this;
                if (t.loops < 0) t.loops = 1;
                float end = at + t.delay + t.FullDuration;
                if (end > duration) duration = end;
            }
            else if (at > duration) duration = at;
            items.Add(new Item { at = at, tween = t, callback = callback });
        }

        internal void Append(Tween t) { lastAppendAt = duration; Add(duration, t, null); }
        internal void Join(Tween t) { Add(lastAppendAt, t, null); }
        internal void AppendInterval(float interval) { duration += interval; }

        internal override void Apply(int loop, float t)
        {
            if (loop != lastLoop)
            {
                if (lastLoop >= 0 && loopType == LoopType.Restart)
                {
                    headPos = -1f;
                    foreach (Item it in items) it.done = false;
                }
                lastLoop = loop;
            }
            float sp = duration * EaseCurves.Evaluate(ease, t);
            if (sp > duration) sp = duration;
            if (sp < 0f) sp = 0f;
            if (sp >= headPos) Forward(sp); else Backward(sp);
            headPos = sp;
        }

        void Forward(float sp)
        {
            foreach (Item it in items.ToArray())
            {
                if (it.done || killed) continue;
                if (it.callback != null)
                {
                    if (sp >= it.at - 1e-5f || sp >= duration) { it.done = true; it.callback(); }
                    continue;
                }
                Tween tw = it.tween;
                float local = sp - it.at - tw.delay;
                if (local < 0f) continue;
                if (tw.killed || tw.TargetGone) { it.done = true; continue; }
                float full = tw.FullDuration;
                if (sp >= duration || local > full - 1e-5f) local = full;
                tw.Goto(local);
                if (tw.onUpdate != null) tw.onUpdate();
                if (local >= full)
                {
                    it.done = true;
                    tw.isComplete = true;
                    if (tw.onComplete != null) tw.onComplete();
                }
            }
        }

        void Backward(float sp)
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                Item it = items[i];
                Tween tw = it.tween;
                if (it.at + (tw == null ? 0f : tw.delay + tw.FullDuration) > sp) it.done = false;
                if (tw == null || !tw.started || tw.killed || tw.TargetGone || it.at + tw.delay > headPos) continue;
                tw.isComplete = false;
                tw.Goto(Math.Max(sp - it.at - tw.delay, 0f));
                if (tw.onUpdate != null) tw.onUpdate();
            }
        }
    }
}
