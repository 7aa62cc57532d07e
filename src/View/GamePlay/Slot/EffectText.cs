using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Utilites;

namespace View.GamePlay.Slot
{
    /// <summary>
    /// Counts the Text on the same object from START_VALUE up (or down) to END_VALUE over
    /// DURATION seconds. Effect starts the count; enabling the object starts it too, so a panel
    /// that only sets the values counts when it is shown (unless both are still 0).
    /// </summary>
    public class EffectText : MonoBehaviour
    {
        public long START_VALUE;
        public long END_VALUE;
        public float DURATION = 1f;

        private Tween tween;

        void OnEnable()
        {
            // Nothing set yet (0 to 0): the text is left to whoever writes it.
            if (START_VALUE != 0 || END_VALUE != 0)
                Effect();
        }

        void OnDisable()
        {
            if (tween != null)
            {
                tween.Kill();
                tween = null;
            }
        }

        /// <summary>
        /// A count still running is stopped first; the text always ends on END_VALUE.
        /// </summary>
        public void Effect()
        {
            Text text = GetComponent<Text>();
            if (tween != null)
            {
                tween.Kill();
                tween = null;
            }
            if (text == null)
            {
                return;
            }
            long value = START_VALUE;
            long end = END_VALUE;
            text.text = MoneyHelper.FormatNumberAbsolute(value);
            tween = DOTween.To(() => value, x => value = x, end, DURATION)
                .OnUpdate(() => text.text = MoneyHelper.FormatNumberAbsolute(value))
                .OnComplete(() =>
                {
                    text.text = MoneyHelper.FormatNumberAbsolute(end);
                    tween = null;
                });
        }
    }
}
