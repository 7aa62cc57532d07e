namespace BrareVo.CaoThap
{
    using System;

    using DG.Tweening;

    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// The drawn card. Spin flips it back side up until ShowResult turns it over on the sprite
    /// given to SetResult; the callback of ShowResult runs once the face is fully shown.
    /// </summary>
    public class CaoThapCard : MonoBehaviour
    {
        [SerializeField]
        private Sprite sprCardBack;

        private float TIME_FLIP = 0.15f;
        private Image imgCard;
        private Sprite sprResult;
        private Tween tweenSpin;

        private Image ImgCard()
        {
            if (imgCard == null)
            {
                imgCard = GetComponent<Image>();
            }
            return imgCard;
        }

        private void StopSpin()
        {
            if (tweenSpin != null)
            {
                tweenSpin.Kill();
                tweenSpin = null;
            }
        }

        public void Spin()
        {
            StopSpin();
            ImgCard().sprite = sprCardBack;
            transform.localScale = Vector3.one;
            tweenSpin = transform.DOScale(new Vector3(0, 1, 1), TIME_FLIP).SetLoops(-1, LoopType.Yoyo);
        }

        public void SetResult(Sprite sprite)
        {
            sprResult = sprite;
        }

        /// <summary>
        /// Turns the card over: it closes to zero width, takes the result sprite, then opens again.
        /// </summary>
        public void ShowResult(Action onComplete)
        {
            StopSpin();
            transform.DOScale(new Vector3(0, 1, 1), TIME_FLIP).OnComplete(() =>
            {
                ImgCard().sprite = sprResult;
                transform.DOScale(Vector3.one, TIME_FLIP).OnComplete(() =>
                {
                    if (onComplete != null)
                    {
                        onComplete();
                    }
                });
            });
        }

        public void ResetUI()
        {
            StopSpin();
            transform.localScale = Vector3.one;
            ImgCard().sprite = sprCardBack;
        }
    }
}
