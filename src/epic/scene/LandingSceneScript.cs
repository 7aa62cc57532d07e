/*
 * Drives the landing screen: a countdown that gives way to an update panel, a gift code form
 * checked by a server-issued captcha, the player's name, cash and avatar, and a confirmed logout
 * back to the login scene. Click handlers validate input and call LandingSceneController, which
 * calls back OnResponseChargingGiftcode and OnResponseGetCaptcha. The controller comes from
 * CreateController and is used by the handlers registered in InitGameScriptInAwake; Start then
 * runs the countdown, requests the first captcha and draws user info.
 */
using AppConfig;
using GameProtocol.ATH;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Utilities.Custom;
using epic.common;
using Base.Utils;
using AssetBundles;
namespace epic.scene
{
	public class LandingSceneScript : CoreBase.ScreenScript
	{
		#region field
		/// <summary>
		/// Only one of these two panels is active at a time: the countdown while time remains, the
		/// update panel once the count is negative or has run out.
		/// </summary>
		[SerializeField]
		private GameObject goCountDown;
		[SerializeField]
		private GameObject goUpdate;

		/// <summary>
		/// Each digit container needs at least two children with a Text component: child 0 shows
		/// the tens digit, child 1 the units digit.
		/// </summary>
		[HeaderAttribute("Countdown")]
		[SerializeField]
		private Transform tfDay;
		[SerializeField]
		private Transform tfHours;
		[SerializeField]
		private Transform tfMinutes;
		[SerializeField]
		private Transform tfSeconds;

		[SerializeField]
		private Button btnBack;

		[SerializeField]
		private Image imageAvatar;
		[SerializeField]
		private Text textFullname;
		[SerializeField]
		private Text textCash;
		[SerializeField]
		private Image imageCaptcha;

		[SerializeField]
		private Button btnRefreshCaptcha;
		[SerializeField]
		private Button btnFanpage;


		[SerializeField]
		private InputField inputCode;
		[SerializeField]
		private InputField inputCaptcha;
		[SerializeField]
		private Button btnChargingCode;

		[HeaderAttribute("Update")]
		[SerializeField]
		private Button btnUpdate;
		#endregion

		private LandingSceneController controller;
		/// <summary>
		/// Read when the screen wakes and starts; a negative value shows the update panel at once,
		/// and zero switches to it as soon as the countdown coroutine first runs.
		/// </summary>
		public static long TIME_COUNTDOWN = 86400; //by second
		/// <summary>
		/// When left empty the update button does nothing.
		/// </summary>
		public static string URL_UPDATE = string.Empty;

		#region TIMESPAN
		private class DateTime
		{
			public string[] day;
			public string[] hours;
			public string[] minutes;
			public string[] seconds;

			public static DateTime LongToDateTime(long time)
			{
				System.TimeSpan data = System.TimeSpan.FromSeconds(time);

				// Each part is zero-padded to two digits, so 3725 seconds (1 h 2 min 5 s) gives
				// "00010205", split into the pairs 0 0, 0 1, 0 2 and 0 5; 86400 gives "01000000".
				string timestring = string.Format("{0:D2}{1:D2}{2:D2}{3:D2}", data.Days, data.Hours, data.Minutes, data.Seconds);

				DateTime time1 = new DateTime
				{
					day = new string[] { timestring.Substring(0, 1), timestring.Substring(1, 1) },
					hours = new string[] { timestring.Substring(2, 1), timestring.Substring(3, 1) },
					minutes = new string[] { timestring.Substring(4, 1), timestring.Substring(5, 1) },
					seconds = new string[] { timestring.Substring(6, 1), timestring.Substring(7, 1) }
				};

				return time1;
			}
		}
		#endregion

		protected override Interface.IController CreateController()
		{
			controller = new LandingSceneController(this);
			return controller;
		}

		protected override void InitGameScriptInAwake()
		{
			base.InitGameScriptInAwake();

			btnRefreshCaptcha.onClick.AddListener(() => { controller.Request_GetCaptchaATH6(); });

			btnUpdate.onClick.AddListener(() =>
			{
				if (string.IsNullOrEmpty(URL_UPDATE)) return;

				Application.OpenURL(URL_UPDATE);
			});

			btnFanpage.onClick.AddListener(() =>
			{
				string url = (string)DataDispatcher.Instance().GetExtra(AppConfig.GameConfig.KeyDatadispatcher.HOME, AppConfig.GameConfig.KeyDatadispatcher.FANPAGE_URL);
				Application.OpenURL(url);
			});

			btnChargingCode.onClick.AddListener(BtnChargingCodeClicked);
			btnBack.onClick.AddListener(BtnBackClicked);

			if (TIME_COUNTDOWN < 0)
			{
				goUpdate.gameObject.SetActive(true);
				goCountDown.gameObject.SetActive(false);
			}
			else
			{
				goUpdate.gameObject.SetActive(false);
				goCountDown.gameObject.SetActive(true);
			}
		}

		protected override void InitGameScriptInStart()
		{
			base.InitGameScriptInStart();
			StartCoroutine(IECountdownTime());
			controller.Request_GetCaptchaATH6();
			UpdateUserInfo();
		}

		#region RESPONSE
		public void OnResponseChargingGiftcode(GameProtocol.ACC.ACC9_Response response)
		{
			// A new captcha is requested on every outcome, success or failure, and the server's
			// message is shown either way.
			controller.Request_GetCaptchaATH6();
			AlertDialog.Create(response.ErrorMsg).Show(PopupViewScript.Effect.NORMAL);
		}
		public void OnResponseGetCaptcha(ATH6_Response response)
		{
			// On a non-zero error code the server message is shown and the current captcha image
			// is left in place.
			if (response.ErrorCode != 0)
			{
				AlertDialog.Create(response.ErrorMsg).Show(PopupViewScript.Effect.NORMAL);
				return;
			}
			StartCoroutine(ImageLoader.LoadCapcha(imageCaptcha, response.Url));
		}
		#endregion

		private IEnumerator IECountdownTime()
		{
			UpdateTextTime(TIME_COUNTDOWN);

			if (TIME_COUNTDOWN < 0) yield break;

			// Counting uses a local copy, so TIME_COUNTDOWN keeps its value after the timer runs.
			long _time = TIME_COUNTDOWN;
			UpdateTextTime(_time);

			// Ticks about once per second of scaled game time, redrawing every digit; at zero the
			// countdown panel gives way to the update panel.
			while (_time > 0)
			{
				yield return new WaitForSeconds(1);
				_time--;
				UpdateTextTime(_time);
			}

			goUpdate.gameObject.SetActive(true);
			goCountDown.gameObject.SetActive(false);
		}

		private void UpdateTextTime(long time)
		{
			DateTime _dateTime = DateTime.LongToDateTime(time);
			tfDay.GetChild(0).GetComponent<Text>().text = _dateTime.day[0];
			tfDay.GetChild(1).GetComponent<Text>().text = _dateTime.day[1];

			tfHours.GetChild(0).GetComponent<Text>().text = _dateTime.hours[0];
			tfHours.GetChild(1).GetComponent<Text>().text = _dateTime.hours[1];

			tfMinutes.GetChild(0).GetComponent<Text>().text = _dateTime.minutes[0];
			tfMinutes.GetChild(1).GetComponent<Text>().text = _dateTime.minutes[1];

			tfSeconds.GetChild(0).GetComponent<Text>().text = _dateTime.seconds[0];
			tfSeconds.GetChild(1).GetComponent<Text>().text = _dateTime.seconds[1];
		}

		private void BtnChargingCodeClicked()
		{
			// Both fields are trimmed and must be non-empty; an empty one shows an alert and
			// nothing is sent.
			string giftcode = inputCode.text.Trim();
			if (string.IsNullOrEmpty(giftcode))
			{
				AlertDialog.Create("Bạn chưa nhập mã Giftcode.").Show(PopupViewScript.Effect.NORMAL); ;
				return;
			}

			string captcha = inputCaptcha.text.Trim();
			if (string.IsNullOrEmpty(captcha))
			{
				AlertDialog.Create("Bạn chưa nhập mã Captcha.").Show(PopupViewScript.Effect.NORMAL); ;
				return;
			}

			controller.Request_ChargingGiftcodeACC9(giftcode, captcha);
		}

		private void BtnBackClicked()
		{
			ConfirmDialog confirmDialog = ConfirmDialog.Create("Bạn có muốn đăng xuất tài khoản?");
			// Logout happens only when the dialog closes with the confirm status; any other
			// dismissal leaves the player on this screen.
			confirmDialog.SetOnDismissedListener(_confirmDialog =>
			{
				if (_confirmDialog.GetStatus() == ConfirmDialog.Status.CONFIRM)
				{
					ClearInforAndLogout();
				}
			});
			confirmDialog.Show(PopupViewScript.Effect.NORMAL);
		}

		public void ClearInforAndLogout()
		{
			// Open feature popups close first, then local user data is cleared, the logout request
			// sent and the login scene loaded behind the loading overlay, which the load callback
			// hides.
			EventManager.Instance.RaiseEventInTopic(EventManager.CLOSE_FEATURE_POPUP);

			ClientConfig.UserInfo.ClearUserInfo();
			controller.Request_LogoutATH2();
			Static.Instance.ShowLoading(true);
			LoadAssetBundle.LoadScene(TagAssetBundle.Tag_Scene.TAG_SCENE_LOGIN, TagAssetBundle.SceneName.LOGIN_SCENE, () =>
			{
				Static.Instance.ShowLoading(false);
			});
		}

		public void UpdateUserInfo()
		{
			textCash.text = Utils.formatNumber(ClientConfig.UserInfo.CASH_GOLD);
			// Names longer than six characters are cut to six plus "..", so "Alexander" becomes
			// "Alexan..". A null name shows as empty.
			textFullname.text = (ClientConfig.UserInfo.DISPLAY_NAME ?? string.Empty).Length > 6 ? string.Format("{0}..", ClientConfig.UserInfo.DISPLAY_NAME.Substring(0, 6)) : ClientConfig.UserInfo.DISPLAY_NAME;
			StartCoroutine(ImageLoader.HTTPLoadImage(imageAvatar, ClientConfig.UserInfo.AVATAR));
		}

		#region OVERRIDE
		protected override void HideLoadingProgress(params object[] parameters)
		{
			base.HideLoadingProgress(parameters);
		}
		/// <summary>
		/// Reconnect handling is paired with the loading overlay: opening a reconnect shows it,
		/// while hiding one or opening the retry popup hides it, and the retry popup also restarts
		/// the network.
		/// </summary>
		protected override void HideReconnecting(params object[] parameters)
		{
			base.HideReconnecting(parameters);
			Static.Instance.ShowLoading(false);
		}
		protected override void OpenRetryPopup(params object[] parameters)
		{
			base.OpenRetryPopup(parameters);
			Static.Instance.ShowLoading(false);
			Network.Network.StartNetwork();
		}

		protected override void OpenReconnecting(params object[] parameters)
		{
			base.OpenReconnecting(parameters);
			Static.Instance.ShowLoading(true);
		}

		protected override void OpenLoadingProgress(params object[] parameters)
		{
			base.OpenLoadingProgress(parameters);
		}
		#endregion
	}
}
