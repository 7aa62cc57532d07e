using System;
using DG.Tweening;
using UnityEngine;

namespace BrareVo.Home.View
{
    /// <summary>
    /// Moves its RectTransform from FromLocation to ToLocation (anchored positions) in Duration
    /// seconds at a steady speed; onPlayForwardAction is called when a pass ends.
    /// </summary>
    public class DOTweenLocation : MonoBehaviour
    {
        public Vector2 FromLocation;
        public Vector2 ToLocation;
        public float Duration = 1f;
        public Action onPlayForwardAction;

        private Tween tween;

        /// <summary>
        /// Starts a pass from FromLocation; a pass still running is stopped first.
        /// </summary>
        public void PlayForward()
        {
            RectTransform rt = transform as RectTransform;
            if (tween != null)
            {
                tween.Kill();
            }
            Vector2 from = FromLocation, to = ToLocation;
            rt.anchoredPosition = from;
            tween = DOTween.To(t => rt.anchoredPosition = Vector2.Lerp(from, to, t), 0f, 1f, Duration)
                .SetEase(Ease.Linear)
                .OnComplete(() =>
                {
                    tween = null;
                    if (onPlayForwardAction != null)
                    {
                        onPlayForwardAction();
                    }
                });
        }

        void OnDestroy()
        {
            if (tween != null)
            {
                tween.Kill();
            }
        }
    }
}
