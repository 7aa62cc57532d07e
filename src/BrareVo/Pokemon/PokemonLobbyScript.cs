/*
 * Runs the lobby screen: it shows the user's gold balance and a jackpot value for each bet level,
 * and it loads the game scene with the bet the user picked. At start it wires the buttons and
 * registers handlers for the jackpot list response, the logged-in-elsewhere push and the cash
 * push. It then shows the current cash, starts polling jackpots every three real-time seconds, and
 * subscribes to APP broadcasts until the screen is destroyed. The chosen bet travels to the game
 * scene and the guide popup through the static PokemonScript.staticBet.
 */
using System.Collections;
using System.Collections.Generic;
using Broadcast;
using DG.Tweening;
using epic.common;
using UnityEngine;
using UnityEngine.UI;

namespace BrareVo.Pokemon
{
	public class PokemonLobbyScript : CoreBase.ScreenScript, Messenger
	{
		[Header("Texts")]
		[SerializeField] Text textSoDu;
		[SerializeField] Transform[] tfItems;
		
		[Header("Buttons")]
		[SerializeField] Button btnBack;
		[SerializeField] Button btnChoiThu;
		[SerializeField] Button btnLv1;
		[SerializeField] Button btnLv2;
		[SerializeField] Button btnLv3;


		/// <summary>
		/// Jackpot requests from LoopGetJackpots go through this controller, and SLF0 responses
		/// come back to Response_ListJackpotSLF0.
		/// </summary>
		protected override Interface.IController CreateController()
		{
			return new PokemonLobbyController(this);
		}

		protected override void InitGameScriptInAwake()
		{
			base.InitGameScriptInAwake();

		}

		/// <summary>
		/// The handlers are registered before the coroutine starts, and the coroutine's first
		/// request is sent at once by StartCoroutine.
		/// </summary>
		protected override void InitGameScriptInStart()
		{
			base.InitGameScriptInStart();
			AddButtonsListener();
			RegisterUpdateEvent(Response_ListJackpotSLF0);
			RegisterUpdateEvent(Push_UserLoginOtherDeviceATH0);
			RegisterUpdateEvent(Push_UpdateUserCashACC5);
			
			UpdateUserCash(AppConfig.ClientConfig.UserInfo.CASH_GOLD);
			StartCoroutine(LoopGetJackpots());

			// This subscription is undone in DestroyGameScript, so HandleMessage gets no calls
			// after the screen is gone.
			BroadcastReceiver.Instance.AddMessenger(MessageCode.APP, this);
		}

		protected override void DestroyGameScript()
		{
			base.DestroyGameScript();
			
			BroadcastReceiver.Instance.RemoveMessenger(MessageCode.APP, this);
		}

		/// <summary>
		/// Each button maps to a fixed bet: 0 for the trial button, then 100, 1000 and 10000.
		/// </summary>
		void AddButtonsListener()
		{
			btnBack.onClick.AddListener(BtnBackClicked);
			btnChoiThu.onClick.AddListener(() =>
			{
				BtnGameClicked(0);
			});
			btnLv1.onClick.AddListener(() =>
			{
				BtnGameClicked(100);
			});
			btnLv2.onClick.AddListener(() =>
			{
				BtnGameClicked(1000);
			});
			btnLv3.onClick.AddListener(() =>
			{
				BtnGameClicked(10000);
			});
		}
		
		void BtnBackClicked()
		{
			Static.Instance.ShowLoading(true);
			LoadAssetBundle.LoadScene(AssetBundles.TagAssetBundle.Tag_Scene.TAG_SCENE_HOME, AssetBundles.TagAssetBundle.SceneName.HOME_SCENE, delegate
			{
				Static.Instance.ShowLoading(false);
			});
		}

		/// <summary>
		/// The bet is stored in a static before the scene loads, because this screen is unloaded
		/// and the game scene and guide popup read it afterwards.
		/// </summary>
		void BtnGameClicked(long bet)
		{
			PokemonScript.staticBet = bet;
			Static.Instance.ShowLoading(true);
			LoadAssetBundle.LoadScene(AssetBundles.TagAssetBundle.Tag_Scene.TAG_SCENE_POKEMON, AssetBundles.TagAssetBundle.SceneName.POKEMON_SCENE, delegate
			{
				Static.Instance.ShowLoading(false);
			});
		}

		/// <summary>
		/// The tween starts from the number currently displayed, parsed back from the label, and
		/// runs for 0.5 s. OnComplete writes the exact newCash, so the label ends on the true value
		/// whatever the intermediate rounding.
		/// </summary>
		void UpdateUserCash(long newCash)
		{
			long startValue = epic.common.Utils.StringToLong(textSoDu.text);
			DOTween.To(() => startValue, x => startValue = x, newCash, 0.5f)
				.OnUpdate(() => { textSoDu.text = epic.common.Utils.formatNumber(startValue); })
				.OnComplete(() => { textSoDu.text = epic.common.Utils.formatNumber(newCash); });
		}
		
		/// <summary>
		/// Loops until Unity stops the coroutine with its object. Realtime waiting keeps the 3 s
		/// period independent of Time.timeScale, and a missing controller just skips that round.
		/// </summary>
		IEnumerator LoopGetJackpots()
		{
			while (true)
			{
				if (Controller != null)
				{
					Controller.OnHandleUIEvent(PokemonControllerEvent.Request_ListJackpotSLF0);
				}
				yield return new WaitForSecondsRealtime(3);
			}
		}

		/// <summary>
		/// Item i is shown and its "TextJackpot" label tweened to Jackpot[i] only while i &lt;
		/// Blinds.Length. With 4 items and 3 blinds, items 0 to 2 show and item 3 is hidden. Any
		/// exception, such as a bad cast of param[0], is swallowed, and items already processed
		/// keep their new state.
		/// </summary>
		void Response_ListJackpotSLF0(params object[] param)
		{
			try
			{
				GameProtocol.SLF.SLF0_Response response = (GameProtocol.SLF.SLF0_Response) param[0];
				for (int i = 0; i < tfItems.Length; i++)
				{
					Transform tfItem = tfItems[i];
					if (i < response.Blinds.Length) //Nếu nằm trong size thì hiển thị
					{
						if (tfItem != null)
						{
							tfItem.gameObject.SetActive(true);
							Transform tfTextJackpot = tfItem.Find("TextJackpot");
							if (tfTextJackpot == null)
							{
								// An item without the label child stays active but gets no value.
								continue;
							}
							UpdateTextCash(tfTextJackpot.GetComponent<Text>(),response.Jackpot[i]);
						}
					}
					else //Nếu ko nằm trong size thì chỉ ẩn
					{
						tfItem.gameObject.SetActive(false); 
					}		
				}
			}
			catch 
			{

			}
			
		}

		/// <summary>
		/// Uses the same start-from-displayed-text pattern as UpdateUserCash, for any jackpot
		/// label.
		/// </summary>
		void UpdateTextCash(Text text, long newCash, float duration = 0.3f)
		{
			long startValue = Utils.StringToLong(text.text);
			DOTween.To(() => startValue, x => startValue = x, newCash, 0.5f)
				.OnUpdate(() => { text.text = Utils.formatNumber(startValue); })
				.OnComplete(() => { text.text = Utils.formatNumber(newCash); });
		}
		
		
		
		/// <summary>
		/// Only APP/CashChanged is handled, and it rereads the shared cash value rather than using
		/// Msg.
		/// </summary>
		public void HandleMessage(MessageCode Code, MessageType Type, object Msg)
		{
            if (Code == MessageCode.APP && Type == MessageType.CashChanged)
            {
                UpdateUserCash(AppConfig.ClientConfig.UserInfo.CASH_GOLD);
            }
		}

		protected override void HideLoadingProgress(params object[] parameters)
		{
			base.HideLoadingProgress(parameters);
		}

		/// <summary>
		/// This pairs with OpenReconnecting, which turns the loading indicator on.
		/// </summary>
		protected override void HideReconnecting(params object[] parameters)
		{
			base.HideReconnecting(parameters);
			Static.Instance.ShowLoading(false);
		}
		
		/// <summary>
		/// param[0] is the alert text. User info is cleared before leaving, and the alert is shown
		/// only after the login scene has loaded.
		/// </summary>
		void Push_UserLoginOtherDeviceATH0(params object[] param)
		{
			AppConfig.ClientConfig.UserInfo.ClearUserInfo();
			epic.common.Static.Instance.ShowLoading(true);
			LoadAssetBundle.LoadScene(AssetBundles.TagAssetBundle.Tag_Scene.TAG_SCENE_LOGIN, AssetBundles.TagAssetBundle.SceneName.LOGIN_SCENE, delegate
			{
				epic.common.Static.Instance.ShowLoading(false);
				
				epic.common.AlertDialog
					.Create((string)param[0])
					.Show(PopupViewScript.Effect.NORMAL);
			});
		}

		/// <summary>
		/// param[0] is the new cash and param[1] the notification text. The global is written
		/// first, so later CashChanged broadcasts read the same value.
		/// </summary>
		void Push_UpdateUserCashACC5(params object[] param)
		{
			AppConfig.ClientConfig.UserInfo.CASH_GOLD = (long)param[0];
			UpdateUserCash(AppConfig.ClientConfig.UserInfo.CASH_GOLD);
			
			View.DialogEx.DialogExViewScript.Instance.ShowNotification((string)param[1]);
		}

		/// <summary>
		/// After the retry popup opens, the loading indicator is cleared and the network is
		/// restarted.
		/// </summary>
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

	}
}
