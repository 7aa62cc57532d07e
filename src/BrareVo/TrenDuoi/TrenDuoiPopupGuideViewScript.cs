/*
 * Drives a guide popup that has no controller and only animates open and shut. Start wires the
 * close button, collapses the container to zero scale and caches the container's CanvasGroup and
 * the background Image, which Show then tweens. Show must not run before that setup, since both
 * cached fields are null until then. Opening fades the dim background to half alpha while the
 * container fades in and grows with an overshoot. Closing reverses this and deactivates both
 * objects only once the shrink finishes.
 */
using CoreBase;
using DG.Tweening;
using GameProtocol;
using Interface;
using Listener;
using Network;
using UnityEngine;
using UnityEngine.UI;

namespace BrareVo.TrenDuoi
{
    /// <summary>
    /// ViewScript cua Popup Guide
    /// ViewScript of popup Guide
    /// </summary>
    public class TrenDuoiPopupGuideViewScript : ViewScript
    {
        #region Variable
        [SerializeField] private Button btnClose;
        [SerializeField] private Transform background;
        [SerializeField] private Transform container;

        private CanvasGroup cgContainer;
        private Image imgBackground;

        private float TIME_SHOW_UP = 0.35f;
        #endregion
        #region Creator
        /// <summary>
        /// No controller is created, so this popup sends no requests of its own.
        /// </summary>
        protected override IController CreateController()
        {
            return null;
        }

        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();
            AddButtonListener();

            // Starting at zero scale lets the first Show grow the panel out of nothing.
            container.localScale = Vector3.zero;
            cgContainer = container.GetComponent<CanvasGroup>();
            imgBackground = background.GetComponent<Image>();
        }
        #endregion
        #region Listener
        private void AddButtonListener()
        {
            if (btnClose)
            {
                btnClose.onClick.AddListener(BtnCloseClicked);
            }
        }

        private void BtnCloseClicked()
        {
            Show(false);
        }
        #endregion
        /// <summary>
        /// Show popup
        /// </summary>
        /// <param name="show"></param>
        #region Function Custom
        /// Hiển thị Popup
        /// Show popup
        public void Show(bool show)
        {
            // Killing the running tweens first lets a reversal mid-animation take over cleanly; a
            // killed close tween never reaches its OnComplete, so a popup reopened during closing
            // is not switched off afterwards.
            imgBackground.DOKill();
            cgContainer.DOKill();
            container.DOKill();
            if (show)
            {
                background.gameObject.SetActive(true);
                container.gameObject.SetActive(true);
                cgContainer.alpha = 0;
                imgBackground.DOFade(0.5f, TIME_SHOW_UP);
                cgContainer.DOFade(1, TIME_SHOW_UP);
                container.DOScale(Vector3.one, TIME_SHOW_UP).SetEase(Ease.OutBack).OnComplete(() =>
                {
                });
            }
            else
            {
                imgBackground.DOFade(0, TIME_SHOW_UP);
                cgContainer.DOFade(0, TIME_SHOW_UP);
                container.DOScale(Vector3.zero, TIME_SHOW_UP).SetEase(Ease.InSine).OnComplete(() =>
                {
                    background.gameObject.SetActive(false);
                    container.gameObject.SetActive(false);
                });
            }
        }
        #endregion
    }
}
