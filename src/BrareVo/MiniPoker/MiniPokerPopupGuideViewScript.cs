/*
 * Animated help popup with no controller. Show(true) activates the background and container, fades
 * the background to half alpha and fades the container in while scaling it up with an overshoot.
 * Show(false) runs the reverse and deactivates both once the tweens finish. The close button only
 * calls Show(false). InitGameScriptInStart must run before Show, because it caches the CanvasGroup
 * and Image that the tweens use.
 */
namespace BrareVo.MiniPoker
{
    using CoreBase;
    using Interface;

    using DG.Tweening;

    using UnityEngine;
    using UnityEngine.UI;

    public class MiniPokerPopupGuideViewScript : ViewScript
    {
        [SerializeField]
        private Button btnClose = null;
        [SerializeField]
        private Transform background = null;
        [SerializeField]
        private Transform container = null;

        private float TIME_SHOW_UP = 0.35f;
        private CanvasGroup cgContainer = null;
        private Image imgBackground = null;

        protected override IController CreateController()
        {
            return null;
        }

        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();

            this.AddButtonListener();

            // Starting at zero scale makes the first opening grow from nothing.
            this.container.localScale = Vector3.zero;

            this.cgContainer = this.container.GetComponent<CanvasGroup>();
            this.imgBackground = this.background.GetComponent<Image>();
        }

        void AddButtonListener()
        {
            if (this.btnClose)
            {
                this.btnClose.onClick.AddListener(this.BtnCloseClicked);
            }
        }

        void BtnCloseClicked()
        {
            this.Show(false);
        }

        public void Show(bool show)
        {
            // Killing running tweens first lets a quick open or close interrupt the previous
            // animation. Killing does not complete a tween, so a pending close callback is dropped
            // and reopening mid-close leaves the popup active.
            this.imgBackground.DOKill();
            this.cgContainer.DOKill();
            this.container.DOKill();
            if (show)
            {
                this.background.gameObject.SetActive(true);
                this.container.gameObject.SetActive(true);

                // Only the container alpha is reset; the background fades from whatever alpha it
                // has now.
                this.cgContainer.alpha = 0;

                this.imgBackground.DOFade(0.5f, this.TIME_SHOW_UP);
                this.cgContainer.DOFade(1, this.TIME_SHOW_UP);
                this.container.DOScale(Vector3.one, this.TIME_SHOW_UP).SetEase(Ease.OutBack).OnComplete(() =>
                {
                    
                });
            }
            else
            {
                this.imgBackground.DOFade(0f, this.TIME_SHOW_UP);
                this.cgContainer.DOFade(0, this.TIME_SHOW_UP);
                this.container.DOScale(Vector3.zero, this.TIME_SHOW_UP).SetEase(Ease.InBack).OnComplete(() =>
                {
                    this.background.gameObject.SetActive(false);
                    this.container.gameObject.SetActive(false);
                });
            }
        }
    }
}
