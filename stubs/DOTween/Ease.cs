// Stand-in for DOTween (DG.Tweening.Ease and its curves): not the real DOTween.
using System;

namespace DG.Tweening
{
    /// <summary>The eases src asks for, plus OutQuad (the default for tweeners).</summary>
    public enum Ease { Linear, InSine, OutSine, OutQuad, InBack, OutBack, InOutBack }

    internal static class EaseCurves
    {
        const float Overshoot = 1.70158f;
        const float HalfPi = (float)(Math.PI / 2);

        /// <summary>Maps the time fraction t (0..1) to the eased fraction (Back eases overshoot).</summary>
        internal static float Evaluate(Ease ease, float t)
        {
            float s = Overshoot;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * HalfPi);
                case Ease.OutSine: return (float)Math.Sin(t * HalfPi);
                case Ease.InBack: return t * t * ((s + 1f) * t - s);
                case Ease.OutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
                case Ease.InOutBack:
                    s *= 1.525f;
                    t *= 2f;
                    if (t < 1f) return 0.5f * (t * t * ((s + 1f) * t - s));
                    t -= 2f;
                    return 0.5f * (t * t * ((s + 1f) * t + s) + 2f);
                default: return -t * (t - 2f);
            }
        }
    }
}
