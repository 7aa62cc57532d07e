/*
 * Animates the help popup in and out. Init caches the popup, backdrop and scroll view and wires
 * the close button. OpenHelp scales the popup over 0.3 s. Opening shows the backdrop first.
 * Closing hides the backdrop and deactivates the whole object once the shrink finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using CoUp.View;
using View.GamePlay.DuaCho;
using DG.Tweening;

namespace View.GamePlay.Slot
{
	public class HelpSlotAngryBirdView : MonoBehaviour
    {
        private UIButton btnClose;
        private Transform tranPopup;
        private Transform bgHide;
        private ScrollRect scrollRect;
        void Awake()
        {
            Init();
        }

        void Init()
        {
            btnClose = transform.Find("Popup/btnClose").GetComponent<UIButton>();
            tranPopup = transform.Find("Popup");
            bgHide = transform.Find("bgHide");
            scrollRect = tranPopup.Find("Content/ScrollView").GetComponent<ScrollRect>();
            btnClose.onClick.AddListener(BtnClickCloseHelp);
            Debug.Log("Init -------");
        }
        void BtnClickCloseHelp()
        {
            OpenHelp(false);
            // Closing also sets the RacingDogView canvas sort order back to 0, but only when that
            // instance exists.
            if (RacingDogView.Instance != null)
                RacingDogView.Instance.SetOrderSortCanvas(0);
        }

        public void OpenHelp(bool isOpen)
        {
            // Awake does not run while the object is inactive, so OpenHelp initialises lazily when
            // the references are not cached yet.
            if (bgHide == null)
                Init();
            Debug.Log("Init ------- DONE");
            if (isOpen)
                bgHide.gameObject.SetActive(true);
            // On close, the backdrop and object are switched off only in OnComplete so they stay
            // visible during the shrink; on open, the scroll view is reset to normalized position
            // (1,1).
            tranPopup.DOScale(isOpen ? Vector3.one : Vector3.zero, 0.3f).SetEase(isOpen ? Ease.OutBack : Ease.InBack).OnComplete(delegate { 
				if(!isOpen)
				{
					bgHide.gameObject.SetActive(false);
					gameObject.SetActive(false);
				}
				else
					scrollRect.normalizedPosition = Vector3.one;
			});
        }
    }
}
