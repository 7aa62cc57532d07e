/*
 * A gift code entry popup that asks for a captcha, submits the code and shows the result. Buttons
 * reach GiftCodePopupController through OnHandleUIEvent by request name. The controller answers
 * through the three update events registered in Start, whose names must match the strings it
 * passes to OnUpdateView. Showing without a callback fetches a captcha automatically; hiding
 * destroys the GameObject, and the CLOSE_FEATURE_POPUP topic also triggers a hide.
 */
using UnityEngine;
using DG.Tweening;
using CoreBase;
using Interface;
using Utilities.Custom;
using Base.Utils;
using UnityEngine.Events;
using DG.Tweening.Plugins;
using Utilities;
using CoUp.View;
using UnityEngine.UI;

namespace BrareVo.Home.GiftCode
{
	public class GiftCodePopupViewScript : PopupScript
	{
		public static GiftCodePopupViewScript Instance;

		[Header("UI")]
		[SerializeField] private GameObject	bgHide;
		[SerializeField] private Transform container;
		[SerializeField] private UIButton BtnClose;
		[SerializeField] private InputField inputGiftcode;
		[SerializeField] private InputField inputCaptcha;
		[SerializeField] private Image imgCaptcha;
		[SerializeField] private UIButton btnGetCaptcha;
		[SerializeField] private UIButton btnSubmitGiftcode;
		[SerializeField] private UIButton btnFanpage;

		float	TIME_SHOW_UP = .3f;
		#region __________Gameplay__________
		/// <summary>
		/// Create controller
		/// </summary>
		protected override IController CreateController()
		{
			return new GiftCodePopupController(this);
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

			RegisterUpdateEvent(ShowErrorDialog);
			RegisterUpdateEvent(UpdateCashAfterCharging);
			RegisterUpdateEvent(ShowCaptchaImage);

			if (BtnClose)
			{
				BtnClose.onClick.AddListener(BtnCloseClicked);
			}
			if (btnGetCaptcha)
			{
				btnGetCaptcha.onClick.AddListener(BtnGetCaptchaClicked);
			}
			if (btnSubmitGiftcode)
			{
				btnSubmitGiftcode.onClick.AddListener(BtnSubmitGiftcodeClicked);
			}
			if (btnFanpage)
			{
				btnFanpage.onClick.AddListener(BtnFanpageClicked);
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
		void BtnCloseClicked()
		{
			ShowPopup(false);
		}

		void BtnGetCaptchaClicked()
		{
			Controller.OnHandleUIEvent("Request_GetCaptchaATH6");
		}

		/// <summary>
		/// Trims both fields and checks the gift code first, then the captcha, showing an alert for
		/// the first empty one. For example, a blank code with a filled captcha reports only the
		/// code. When both are present, it sends them, clears the fields and requests a new captcha
		/// at once, without waiting for the charge response.
		/// </summary>
		void BtnSubmitGiftcodeClicked()
		{
			string giftcode = inputGiftcode.text.Trim();
			string captcha = inputCaptcha.text.Trim();

			if (string.IsNullOrEmpty(giftcode))
			{
				epic.common.AlertDialog.Create("Quý khách chưa nhập Giftcode").Show(epic.common.PopupViewScript.Effect.NORMAL);
			} else if (string.IsNullOrEmpty(captcha))
			{
				epic.common.AlertDialog.Create("Quý khách chưa nhập Captcha").Show(epic.common.PopupViewScript.Effect.NORMAL);
			} else {
				Controller.OnHandleUIEvent("Request_ChargingGiftcodeACC9", giftcode, captcha);
				inputGiftcode.text = string.Empty;
				inputCaptcha.text = string.Empty;
				BtnGetCaptchaClicked();

			}
		}

		/// <summary>
		/// Reads the fanpage URL from the home extras in DataDispatcher, with a null default. A
		/// null or whitespace-only value returns without opening anything.
		/// </summary>
		void BtnFanpageClicked()
		{
			string fanpageUrl = (string)DataDispatcher.Instance().GetExtra(AppConfig.GameConfig.KeyDatadispatcher.HOME,
            	AppConfig.GameConfig.KeyDatadispatcher.FANPAGE_URL, null);

			if (fanpageUrl == null || fanpageUrl.Trim().Length == 0)
				return;

			Application.OpenURL(fanpageUrl);
		}
		#endregion
		#region __________UI Methods__________
		/// <summary>
		/// true: hien
		/// false: an
		/// </summary>
		public void ShowPopup(bool isShow, UnityAction OnShowPopupDone = null)
		{
			if (isShow)
			{
				bgHide.gameObject.SetActive(true);
                container.transform.localScale = new Vector3(1.5f, 1.5f, 0);
                container.GetComponent<CanvasGroup>().alpha = 0;

                container.GetComponent<CanvasGroup>().DOFade(1, TIME_SHOW_UP);
				// A callback passed in by the caller replaces the automatic captcha request, so
				// showing with a callback leaves the captcha image as it was.
				container.transform.DOScale(Vector3.one, TIME_SHOW_UP).OnComplete(() => {
					if (OnShowPopupDone != null) {
						OnShowPopupDone();
						OnShowPopupDone = null;
					} else {
						BtnGetCaptchaClicked();
					}
				});
			} else {
				container.GetComponent<CanvasGroup>().DOFade(0, TIME_SHOW_UP);
				container.transform.DOScale(new Vector3(1.5f, 1.5f, 1), TIME_SHOW_UP).OnComplete(() => {
					container.transform.localScale = Vector3.zero;
					bgHide.gameObject.SetActive(false);
					Destroy(gameObject);
				});
			}
		}
		#endregion
		#region __________Update Views__________
		/// <summary>
		/// Turns off the shared loading indicator even when the message is empty; in that case no
		/// alert appears.
		/// </summary>
		private void ShowErrorDialog(params object[] param)
		{
			string errorMsg = (string)param[0];
			epic.common.Static.Instance.ShowLoading(false);

			if (!string.IsNullOrEmpty(errorMsg))
			{
				epic.common.AlertDialog.Create(errorMsg).Show(epic.common.PopupViewScript.Effect.NORMAL);
			}
		}

		/// <summary>
		/// param[0] must be a boxed long and param[1] a string, matching the response.Cash and
		/// message the controller sends. Any non-empty message is shown, even on success. The home
		/// screen, if present, then refreshes its money display.
		/// </summary>
		void UpdateCashAfterCharging(params object[] param)
		{
			epic.common.Static.Instance.ShowLoading(false);
			long cash = (long)param[0];
			string errorMsg = (string)param[1];

			if (!string.IsNullOrEmpty(errorMsg))
			{
				epic.common.AlertDialog.Create(errorMsg).Show(epic.common.PopupViewScript.Effect.NORMAL);
			}

			if (BrareVo.Home.View.HomeScript.Instance)
			{
				BrareVo.Home.View.HomeScript.Instance.UpdateUserMoney(-1);
			}

		}

		void ShowCaptchaImage(params object[] param)
		{
			string captchaUrl = (string)param[0];

			// Unity cannot start a coroutine on an inactive GameObject, so the captcha load is
			// skipped while the popup is inactive.
			if (gameObject.activeInHierarchy)
				StartCoroutine(ImageLoader.LoadCapcha(imgCaptcha, captchaUrl));
		}

		#endregion

	}
}
