/*
 * Animates a modal popup. Showing activates the background and the content, fades the background
 * image to half alpha and the content group to full, and scales the content from zero to one with
 * an overshoot. Hiding reverses this and deactivates both objects once the shrink ends. The
 * optional close button hides the popup. Show uses components cached during start-up, so it must
 * run after that init.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
namespace BrareVo.MiniPoker
{
    public class PopupScript : CoreBase.ViewScript
    {
        [SerializeField] private Button btnClose;
        [SerializeField] private Transform background;
        [SerializeField] private Transform container;
        CanvasGroup cgContainer;
        Image imgBackground;
        float TIME_SHOW_UP = 0.35f;

        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();
            AddButtonListener();
            container.localScale = Vector3.zero;
            cgContainer = container.GetComponent<CanvasGroup>();
            imgBackground = background.GetComponent<Image>();
        }

        void AddButtonListener()
        {
            if (!btnClose) return;
            btnClose.onClick.AddListener(BtnCloseClicked);
        }
        void BtnCloseClicked()
        {
            Show(false);
        }
        public virtual void Show(bool show)
        {
            // Pending tweens on all three targets are killed without completing, so an interrupted
            // hide never deactivates the popup after a new show.
            imgBackground.DOKill();
            cgContainer.DOKill();
            container.DOKill();
            if (show)
            {
                background.gameObject.SetActive(true);
                container.gameObject.SetActive(true);
                cgContainer.alpha = 0;

                imgBackground.DOFade(.5f, TIME_SHOW_UP);
                cgContainer.DOFade(1f, TIME_SHOW_UP);
                container.DOScale(Vector3.one, TIME_SHOW_UP).SetEase(Ease.OutBack).OnComplete(() =>
                {

                });
            }
            else
            {
                imgBackground.DOFade(0, TIME_SHOW_UP);
                cgContainer.DOFade(0, TIME_SHOW_UP);
                container.DOScale(Vector3.zero, TIME_SHOW_UP).SetEase(Ease.InBack).OnComplete(() =>
                {
                    background.gameObject.SetActive(false);
                    container.gameObject.SetActive(false);
                });
            }
        }
    }
}
