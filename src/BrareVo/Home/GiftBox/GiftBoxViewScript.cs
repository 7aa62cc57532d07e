/*
 * A gift box popup without a controller that zooms in and out and hands over to the gift code
 * popup. Awake subscribes its close handler to CLOSE_FEATURE_POPUP, and destroy unsubscribes it.
 * Each hide ends by destroying the popup's GameObject, so the initializer loads a fresh one for
 * the next show.
 */
using UnityEngine;
using DG.Tweening;
using BrareVo.Home.GiftCode;
using CoreBase;
using Interface;
using Utilities.Custom;
using Base.Utils;
using UnityEngine.Events;
using DG.Tweening.Plugins;
using Utilities;
using CoUp.View;

namespace BrareVo.Home.GiftBox
{
	public class GiftBoxViewScript : PopupScript
	{
		public static GiftBoxViewScript Instance;

		[Header("UI")]
		[SerializeField] private GameObject	bgHide;
		[SerializeField] private Transform container;
		[SerializeField] private UIButton BtnOpenGiftCode;
		[SerializeField] private UIButton BtnClose;

		float	TIME_SHOW_UP = .3f;
		#region __________Gameplay__________
		/// <summary>
		/// Create controller
		/// </summary>
		protected override IController CreateController()
		{
			// Without a controller, the popup reacts only to its own buttons and to the close
			// topic.
			return null;
		}
		/// <summary>
		/// InitializeGame script in Awake
		/// </summary>
		protected override void InitGameScriptInAwake()
		{
			base.InitGameScriptInAwake();
			if (Instance == null)
				Instance = this;

			EventManager.Instance.SubscribeTopic(EventManager.CLOSE_FEATURE_POPUP, BtnCloseClicked);
		}
		/// <summary>
		/// InitializeGame script in Start
		/// </summary>
		protected override void InitGameScriptInStart()
		{
			base.InitGameScriptInStart();
			if (BtnOpenGiftCode)
			{
				BtnOpenGiftCode.onClick.AddListener(BtnOpenGiftCodeClicked);
			}
			if (BtnClose)
			{
				BtnClose.onClick.AddListener(BtnCloseClicked);
			}
		}
		/// <summary>
		/// Destroy this script
		/// </summary>
		protected override void DestroyGameScript()
		{
			base.DestroyGameScript();
			Instance = null;
			EventManager.Instance.UnSubscribeTopic(EventManager.CLOSE_FEATURE_POPUP, BtnCloseClicked);
		}
		#endregion
		#region __________EVENTS__________

		/// <summary>
		/// Hiding starts the fade-out that destroys this popup; the gift code popup is then shown
		/// through its initializer, if one exists.
		/// </summary>
		void BtnOpenGiftCodeClicked()
		{
			ShowPopup(false);

			if (GiftCodePopupInitializer.Instance)
			{
				GiftCodePopupInitializer.Instance.ShowPopup(true);
			}
		}

		void BtnCloseClicked()
		{
			
			ShowPopup(false);
		}
		#endregion
		#region __________UI Methods__________
		/// <summary>
		/// true: hien
		/// false: an
		/// </summary>
		public void ShowPopup(bool isShow, UnityAction OnShowPopupDone = null)
		{
			// Show starts at 1.5x scale and zero alpha and tweens both to normal over TIME_SHOW_UP
			// (0.3 s). OnShowPopupDone runs once the scale tween completes.
			if (isShow)
			{
				bgHide.gameObject.SetActive(true);
                container.transform.localScale = new Vector3(1.5f, 1.5f, 0);
                container.GetComponent<CanvasGroup>().alpha = 0;

                container.GetComponent<CanvasGroup>().DOFade(1, TIME_SHOW_UP);
				container.transform.DOScale(Vector3.one, TIME_SHOW_UP).OnComplete(() => {
					if (OnShowPopupDone != null) {
						OnShowPopupDone();
						OnShowPopupDone = null;
					}
				});
			} else {
				// Hide reverses the zoom, then zeroes the scale, turns off the backdrop and
				// destroys the GameObject, so this instance cannot be shown again.
				container.GetComponent<CanvasGroup>().DOFade(0, TIME_SHOW_UP);
				container.transform.DOScale(new Vector3(1.5f, 1.5f, 1), TIME_SHOW_UP).OnComplete(() => {
					container.transform.localScale = Vector3.zero;
					bgHide.gameObject.SetActive(false);
					Destroy(gameObject);
				});
			}
		}
		#endregion

	}
}
