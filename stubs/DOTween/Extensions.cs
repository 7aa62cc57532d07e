// Stand-in for DOTween (DG.Tweening settings, control and shortcut extension methods): not the real DOTween.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }

        /// <summary>loops: -1 is infinite (a tween put in a sequence plays once).</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t) { s.Append(t); return s; }
        public static Sequence Join(this Sequence s, Tween t) { s.Join(t); return s; }
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) { s.Add(atPosition, t, null); return s; }
        public static Sequence AppendInterval(this Sequence s, float interval) { s.AppendInterval(interval); return s; }
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { s.Add(s.duration, null, callback); return s; }
    }

    public static class TweenExtensions
    {
        /// <summary>Stops the tween; with complete, first jumps to its end and calls OnComplete.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed) return;
            if (complete && t.loops >= 0)
            {
                t.Goto(t.FullDuration);
                t.Finish();
            }
            t.killed = true;
        }

        /// <summary>Waits until the tween is complete or killed.</summary>
        public static CustomYieldInstruction WaitForCompletion(this Tween t) { return new TweenWait(t); }

        sealed class TweenWait : CustomYieldInstruction
        {
            readonly Tween tween;
            public TweenWait(Tween tween) { this.tween = tween; }
            public override bool keepWaiting { get { return !tween.Done; } }
        }
    }

    public static class ShortcutExtensions
    {
        public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target, complete); }

        static Vector3 LerpV3(Vector3 a, Vector3 b, float e) { return a + (b - a) * e; }

        static Tweener Float(Transform t, Func<float> get, Action<float> set, float end, float duration)
        {
            return DOTween.Add(new ValueTweener<float>(t, get, set, DOTween.LerpFloat, end, duration));
        }

        static Tweener V3(Transform t, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            return DOTween.Add(new ValueTweener<Vector3>(t, get, set, LerpV3, end, duration));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return V3(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>With snapping, every value written is rounded to whole units.</summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return V3(target, () => target.localPosition, v => target.localPosition = snapping ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v, endValue, duration);
        }

        /// <summary>
        /// These shortcuts take no snapping argument, unlike DOTween's DOLocalMoveX, DOLocalMoveY
        /// and DOMoveY, which accept one.
        /// </summary>
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localPosition.x, x => { Vector3 p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localPosition.y, y => { Vector3 p = target.localPosition; p.y = y; target.localPosition = p; }, endValue, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.position.y, y => { Vector3 p = target.position; p.y = y; target.position = p; }, endValue, duration);
        }

        /// <summary>Fast mode: each axis turns the short way from the current world rotation to endValue (degrees).</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            // Takes no RotateMode argument, unlike DOTween's DORotate, whose mode defaults to
            // Fast; only the fast path exists here.
            Vector3 start = Vector3.zero, delta = Vector3.zero;
            return Float(target, () =>
            {
                start = target.eulerAngles;
                delta = new Vector3(Shortest(endValue.x - start.x), Shortest(endValue.y - start.y), Shortest(endValue.z - start.z));
                return 0f;
            }, u => target.rotation = Quaternion.Euler(start + delta * u), 1f, duration);
        }

        static float Shortest(float d)
        {
            d %= 360f;
            return d > 180f ? d - 360f : d < -180f ? d + 360f : d;
        }

        /// <summary>Adds byValue (degrees) to the rotation; other tweens on the same rotation add up.</summary>
        public static Tweener DOBlendableRotateBy(this Transform target, Vector3 byValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 done = Vector3.zero;
            return V3(target, () => { done = Vector3.zero; return Vector3.zero; }, v =>
            {
                Quaternion step = Quaternion.Euler(v - done);
                done = v;
                if (mode == RotateMode.LocalAxisAdd) target.localRotation = target.localRotation * step;
                else target.rotation = step * target.rotation;
            }, byValue, duration);
        }

        /// <summary>Moves to endValue in a straight line in x/z and y, with numJumps arcs of jumpPower on y.</summary>
        public static Sequence DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            // Takes no snapping argument, unlike DOTween's DOLocalJump, which accepts one.
            if (numJumps < 1) numJumps = 1;
            Vector3 start = Vector3.zero;
            Tweener arc = new ValueTweener<float>(target, () => { start = target.localPosition; return 0f; }, u =>
            {
                float phase = u * numJumps * 2f;
                int half = Math.Min((int)phase, numJumps * 2 - 1);
                float f = phase - half;
                if (half % 2 == 1) f = 1f - f;
                Vector3 p = LerpV3(start, endValue, u);
                p.y += jumpPower * -f * (f - 2f);
                target.localPosition = p;
            }, DOTween.LerpFloat, 1f, duration).SetEase(Ease.Linear);
            Sequence s = DOTween.Sequence().SetEase(Ease.OutQuad);
            s.target = target;
            s.Append(arc);
            return s;
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.Add(new ValueTweener<float>(target, () => target.alpha, a => target.alpha = a, DOTween.LerpFloat, endValue, duration));
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.Add(new ValueTweener<float>(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, DOTween.LerpFloat, endValue, duration));
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return DOTween.Add(new ValueTweener<Color>(target, () => target.color, c => target.color = c,
                (a, b, e) => new Color(a.r + (b.r - a.r) * e, a.g + (b.g - a.g) * e, a.b + (b.b - a.b) * e, a.a + (b.a - a.a) * e), endValue, duration));
        }
    }
}
