/*
 * Base popup that animates a container in and out over a background, either sliding it sideways
 * (FULL) or scaling and fading it (NORMAL). The animated flag doubles as a busy guard: it is
 * cleared when a tween starts and set again in the tween's completion callback, so Dismiss is
 * ignored while a tween runs. Subclasses hook in through OnStartShow before the show tween,
 * OnShowed after it and OnDismissed after hiding. The container's start position is captured in
 * InitGameScriptInStart, so Show depends on that having run first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace epic.common
{
    public class PopupViewScript : CoreBase.PopupScript
    {
        public enum Effect
        {
            NORMAL,
            FULL
        }

        [NonSerialized] public bool IsShow = false;

        [SerializeField] protected Transform background;
        [SerializeField] protected Transform container;
        [SerializeField] protected Button btnClose;
        /// <summary>
        /// A caller can set this false before Show to skip the animation; Show then returns right
        /// after base.Show and leaves the background, container and IsShow untouched.
        /// </summary>
        [NonSerialized] public bool animated = true;

        /// <summary>
        /// Stored by Show so that Dismiss reverses with the matching effect.
        /// </summary>
        Effect m_effect;
        Vector3 m_containerStartPos;

        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();

            btnClose.onClick.AddListener(() =>
            {
                Dismiss();
            });
            m_containerStartPos = container.localPosition;
        }

        public virtual void Show(Effect showEffect = Effect.NORMAL)
        {
            base.Show();
            m_effect = showEffect;

            if (!animated)
                return;

            OnStartShow();  
      
            if (showEffect == Effect.FULL)
            {
                background.gameObject.SetActive(true);
                var position = m_containerStartPos;
                // The container starts 1024 units to the right and slides to x = 0, keeping the
                // captured y and z.
                position.x = 1024;
                container.localPosition = position;
                position.x = 0;
                container.gameObject.SetActive(true);
                container.DOLocalMove(position, 0.3f).SetEase(Ease.OutBack).OnComplete(() => {
                    animated = true;
                    OnShowed();
                });
            }
            else
            {
                background.gameObject.SetActive(true);
                container.localScale = Vector3.one / 2;
                container.gameObject.SetActive(true);
                // This needs a CanvasGroup on the container; the fade runs alongside the scale
                // from half size to full.
                container.GetComponent<CanvasGroup>().DOFade(1, 0.3f);
                container.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack).OnComplete(() => {
                    animated = true;
                    OnShowed();
                });
            }
            animated = false;
            IsShow = true;
        }

        public void Dismiss()
        {
            if (!animated)
                return;

            if (m_effect == Effect.FULL)
            {
                var position = m_containerStartPos;
                position.x = -1024;
                container.DOLocalMove(position, 0.3f).SetEase(Ease.InBack).OnComplete(() => {
                    animated = true;
                    background.gameObject.SetActive(false);
                    container.gameObject.SetActive(false);
                    IsShow = false;
                    OnDismissed();
                });
            }
            else
            {
                container.GetComponent<CanvasGroup>().DOFade(0, 0.3f);
                container.DOScale(Vector3.one / 2, 0.3f).SetEase(Ease.InBack).OnComplete(() => {
                    animated = true;
                    background.gameObject.SetActive(false);
                    container.gameObject.SetActive(false);
                    IsShow = false;
                    OnDismissed();
                });
            }
            animated = false;
        }

        public virtual void OnStartShow()
        {

        }

        public virtual void OnShowed()
        {

        }

        public virtual void OnDismissed()
        {

        }
    }
}
