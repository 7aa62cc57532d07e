/*
 * Runs a dice betting view that polls the controller every three realtime seconds with
 * Request_MBS1 and redraws totals, player counts, session, history and round state from each MBS1
 * response. The player picks a side, builds an amount with preset chips or a digit keypad, and
 * Agree sends Request_MBS2 with side, amount and money type. Response_MBS2 then adds the confirmed
 * amount to the shown totals. MBS0 pushes are held in lastPush until the result animation or the
 * bowl opening shows the win, or are broadcast at once when the view is hidden. The fields
 * bettingButton, curState, firstUpdate and isShow tie these paths together, and the enable
 * callback resets them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AppConfig;
using Broadcast;
using DG.Tweening;
using GameProtocol;
using GameProtocol.MBS;
using epic.common;
using Base.Utils;
using CoreBase;
using Facebook.Unity;
using Interface;
using View.DialogEx;
using BrareVo.Home.ChargingBox;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace BrareVo.TrenDuoi
{
	public class TrenDuoiScript : ViewScript
	{
		#region Enums

		/// <summary>
		/// Round state as sent in MBS1 GameState; the BETTING value 0 is also compared as a raw int
		/// in Response_MBS1.
		/// </summary>
		public enum EGameState : byte
		{
			BETTING = 0,
			REFUND = 2
		}

		/// <summary>
		/// Money source for a bet. Its byte value is sent as the last argument of Request_MBS2 and
		/// picks which ClientConfig balance is updated.
		/// </summary>
		private enum EMoneyType : byte
		{
			ROLL_GOLD = 0,
			ROLL_SILVER = 1
		}

		#endregion

		#region In Game UI

		[SerializeField] private TrenDuoiInGame inGame;
		
		[Header("Button")]
		[SerializeField]private Button btnClose;
		[SerializeField]private Button btnGuide;
		[SerializeField]private Button btnVinhDanh;
		[SerializeField]private Button btnHistory;
		[SerializeField]private Button btnChat;
		[SerializeField]private Button btnBetUp;
		[SerializeField]private Button btnBetDown;
		[SerializeField]private Button btnNan;
		[SerializeField]private Button btnSoiCau;
		
		[Header("Text")] 
		[SerializeField] private Text textSession;
		[SerializeField] private Text textTotalCoinUp;
		[SerializeField] private Text textTotalCoinDown;
		[SerializeField] private Text textUserCoinUp;
		[SerializeField] private Text textUserCoinDown;
		[SerializeField] private Text textUserCoinBetedUp;
		[SerializeField] private Text textUserCoinBetedDown;
		[SerializeField] private Text textUserNumberUp;
		[SerializeField] private Text textUserNumberDown;
		[SerializeField] private Text textWinCashEffect;
		
		[Header("Image")]
		[SerializeField] private Image imgUp;
		[SerializeField] private Image imgDown;
		[SerializeField] private Image imgWinCashEffect;

		[Header("Layout bet")] 
		[SerializeField] private Transform tfLayoutBet;
		[SerializeField] private Transform tfLayoutButtonBet;
		[SerializeField] private Transform tfLayoutOtherButtonBet;
		[SerializeField] private Button btnCancel;
		[SerializeField] private Button btnAgree;
		[SerializeField] private Button btnOtherNumber;
		[SerializeField] private Button btnAllIn;

		[Header("")] 
		[SerializeField] private TrenDuoiPlace place;
		[SerializeField] private TrenDuoiBowl bowl;
		[SerializeField] private TrenDuoiToast toast;
		[SerializeField] private Transform tfLayoutHistories;
		
		[Header("Popups")]
		[SerializeField] private TrenDuoiChatScript popupChat;
		[SerializeField] private TrenDuoiPopupHistoryViewScript popupHistory;
		[SerializeField] private TrenDuoiPopupGuideViewScript popupGuide;
		[SerializeField] private TrenDuoiPopupVinhDanhViewScript popupVinhDanh;
		[SerializeField] private TrenDuoiPopupSoiCauViewScript popupSoiCau;
		
		[Header("Sprites")]
		[SerializeField] private Sprite sprBtnNanNormal;
		[SerializeField] private Sprite sprBtnNanActived;
		
		/// <summary>
		/// Preset chip amounts; Init clones one chip button per entry, in this order.
		/// </summary>
		private List<int> bets = new List<int>
		{
			100,
			500,
			1000,
			5000,
			10000,
			100000,
			500000,
			1000000,
			2000000
		};

		/// <summary>
		/// Selected side: -1 none, 0 up (textUserCoinUp), 1 down (textUserCoinDown). Every input
		/// handler routes by this value.
		/// </summary>
		private int bettingButton = -1;

		/// <summary>
		/// True until the first MBS1 state change after the view is enabled. That first change
		/// shows a non-betting round as TIME_LEFT_NEW_TURN instead of SHOW_RESULT and draws the
		/// history at once.
		/// </summary>
		private bool firstUpdate = true;
		/// <summary>
		/// Starts at -1 so the first response always counts as a state change.
		/// </summary>
		private int curState = -1;
		/// <summary>
		/// Histories from the latest state change. The result callbacks apply them later, so the
		/// history strip changes only after the result is revealed.
		/// </summary>
		private byte[] curHistories;
		/// <summary>
		/// Latest cash push, kept until a result callback shows its win, then cleared so the effect
		/// plays once.
		/// </summary>
		private MBS0_Push lastPush;
		private bool isShow;
		private EMoneyType eMoneyType;

		#endregion

		#region In Mini Game

		[Header("ButtonMiniGame")] 
		[SerializeField] private TrenDuoiInMiniButton inMiniButton; 

		#endregion
		
		private Coroutine coroutineRefresh;

		public static TrenDuoiScript Instance;
		protected override Interface.IController CreateController()
		{
			return new TrenDuoiController(this);
		}

		protected override void InitGameScriptInAwake()
		{
			base.InitGameScriptInAwake();
			
			if (Instance == null)
			{
				Instance = this;
			}

			// Asks for fresh state as soon as a countdown ends, instead of waiting up to three
			// seconds for the next poll.
			place.onTimeLeftShowResultEnded = () =>
			{
				if (this.Controller != null)
				{
					this.Controller.OnHandleUIEvent("Request_MBS1");
				}
			};
			
			// When isNan is off, the end of the result animation applies the history and shows the
			// win. When it is on, the bowl listener below does it instead.
			place.onAnimShowResultEnded = () =>
			{
				if (this.Controller != null)
				{
					this.Controller.OnHandleUIEvent("Request_MBS1");
				}
				
				if(!IsNanEnable())
				{
					UpdateHistories(curHistories);
				}

				if (!IsNanEnable() && lastPush != null)
				{
					// The win effect only appears for a positive WinCash, but the push is cleared
					// either way so a later callback cannot replay it.
					if (lastPush.WinCash > 0)
					{
						textWinCashEffect.text = $"+{epic.common.Utils.formatNumber(lastPush.WinCash)}";
						imgWinCashEffect.gameObject.SetActive(true);
						// The animation listener hides the effect image once its animation ends.
						imgWinCashEffect.GetComponent<TrenDuoiAnimateListener>().onEnded = () =>
						{
							imgWinCashEffect.gameObject.SetActive(false);
						};
						
						BroadcastReceiver.Instance.BroadcastMessage(MessageCode.APP, MessageType.CashChanged, null);
					}
					
					lastPush = null;
				}
			};

			place.onTimeLeftNewTurnEnded = () =>
			{
				if (this.Controller != null)
				{
					this.Controller.OnHandleUIEvent("Request_MBS1");
				}
				
				UpdateHistories(curHistories);
			};

			// Open-bowl path used when isNan is on; it applies the same history and win display as
			// the result-animation callback.
			bowl.AddOpenBowlListener(this, () =>
			{
				UpdateHistories(curHistories);
				
				if (lastPush != null)
				{
					if (lastPush.WinCash > 0)
					{
						textWinCashEffect.text = $"+{epic.common.Utils.formatNumber(lastPush.WinCash)}";
						imgWinCashEffect.gameObject.SetActive(true);
						imgWinCashEffect.GetComponent<TrenDuoiAnimateListener>().onEnded = () =>
						{
							imgWinCashEffect.gameObject.SetActive(false);
						};
						
						BroadcastReceiver.Instance.BroadcastMessage(MessageCode.APP, MessageType.CashChanged, null);
					}
					
					lastPush = null;
				}
			});
		}

		protected override void InitGameScriptInStart()
		{
			base.InitGameScriptInStart();

			// Keeps the device screen awake while this view is in use.
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			
			Init();
			AddButtonListener();

			// Binds the controller's MBS1 and MBS2 responses and MBS0 pushes to the handlers
			// below.
			RegisterUpdateEvent(Response_MBS1);
			RegisterUpdateEvent(Response_MBS2);
			RegisterUpdateEvent(Push_MBS0);
			
			if (EventManager.Instance != null)
			{
				// Hides the view when CLOSE_FEATURE_POPUP is published; DestroyGameScript removes
				// this subscription.
				EventManager.Instance.SubscribeTopic(EventManager.CLOSE_FEATURE_POPUP, OtherUserLogined);
			}
		}

		protected override void DestroyGameScript()
		{
			base.DestroyGameScript();
			
			if (EventManager.Instance != null)
			{
				EventManager.Instance.UnSubscribeTopic(EventManager.CLOSE_FEATURE_POPUP, OtherUserLogined);
			}

			// Clears the static handle, which InitGameScriptInAwake only sets while it is null.
			Instance = null;
		}

		private void Init()
		{
			tfLayoutOtherButtonBet.gameObject.SetActive(false);
			tfLayoutButtonBet.gameObject.SetActive(true);
			
			// Child 0 is a hidden template for the chip buttons. InteractableAllButtonBets still
			// walks it along with its clones.
			var goItem = tfLayoutButtonBet.GetChild(0).gameObject;
			goItem.SetActive(false);
			
			for (int i = 0; i < bets.Count; i++)
			{
				// Copies the loop index so each closure keeps its own chip amount.
				var _i = i;
				var go = Instantiate(goItem, tfLayoutButtonBet);
				go.gameObject.SetActive(true);
				go.transform.localScale = Vector3.one;
				go.transform.Find("Text").GetComponent<Text>().text = epic.common.Utils.abbreviateNumber(bets[i]);
				go.GetComponent<Button>().onClick.AddListener(() =>
				{
					BtnBetClicked(bets[_i]);
				});
			}
			
			// Keypad keys: each child's name is either the digit it appends to the selected side's
			// amount or "del", which drops the last character. The key does nothing when no side
			// is chosen.
			for (int i = 0; i < tfLayoutOtherButtonBet.childCount; i++)
			{
				var _i = i;
				var btnBet = tfLayoutOtherButtonBet.GetChild(i);
				btnBet.gameObject.SetActive(true);
				btnBet.transform.localScale = Vector3.one;
				btnBet.GetComponent<Button>().onClick.AddListener(() =>
				{
					Text text = null;
					if (bettingButton == 0)
					{
						text = textUserCoinUp;
					}
					else if (bettingButton == 1)
					{
						text = textUserCoinDown;
					}

					if (text == null)
					{
						return;
					}
					
					long curCoin = 0;

					if (btnBet.name == "del")
					{
						curCoin = epic.common.Utils.StringToLong(text.text.Substring(0, text.text.Length - 1));
					}
					else
					{
						curCoin = epic.common.Utils.StringToLong(text.text + string.Empty + btnBet.name);
					}

					// Caps keypad input at eight digits. For example, appending 9 to 99.999.999
					// would exceed the cap, so the amount stays at 99999999.
					if (curCoin > 99999999L)
					{
						curCoin = 99999999L;
					}

					text.text = epic.common.Utils.formatNumber(curCoin);
				});
			}

			// Started once here. WaitForSecondsRealtime keeps the poll going at three seconds even
			// if timeScale changes, and it runs whether or not the view is shown.
			coroutineRefresh = StartCoroutine(Refresh_Request_MBS1());

			// Each enable plays a 0.3 s fade and scale-in from 1.5. It resets firstUpdate and
			// curState so the next MBS1 is handled as a first update, and drops any stale push.
			// ResetView disables bet buttons until that response re-enables them.
			inGame.onEnableListener = () =>
			{
				isShow = true;
				eMoneyType = EMoneyType.ROLL_GOLD;
				inGame.transform.localScale = new Vector3(1.5f, 1.5f, 0f);
				inGame.GetComponent<CanvasGroup>().alpha = 0f;
				inGame.GetComponent<CanvasGroup>().DOFade(1f, 0.3f);
				inGame.transform.DOScale(Vector3.one, 0.3f);

				firstUpdate = true;
				curState = -1;
				
				lastPush = null;
				imgWinCashEffect.gameObject.SetActive(false);
				bowl.Hidden();
				
				if (this.Controller != null)
				{
					this.Controller.OnHandleUIEvent("Request_MBS1");
				}
				
				ResetView();

				inMiniButton.gameObject.SetActive(false);
			};
			
			// On hide, other listeners are told to refresh cash and the mini button takes over
			// showing round state.
			inGame.onDisableListener = () =>
			{
				BroadcastReceiver.Instance.BroadcastMessage(MessageCode.APP, MessageType.CashChanged, null);
				isShow = false;
				inMiniButton.gameObject.SetActive(true);
			};
		}

		/// <summary>
		/// Hiding fades and scales out over 0.3 s and deactivates only on completion, which in turn
		/// fires onDisableListener.
		/// </summary>
		public void Show(bool show)
		{
			if (show)
			{
				inGame.gameObject.SetActive(true);
			}
			else
			{
				inGame.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.3f);
				inGame.transform.DOScale(new Vector3(1.5f, 1.5f, 1f), 0.3f).OnComplete(() =>
				{
					inGame.gameObject.SetActive(false);
				});
			}
		}

		/// <summary>
		/// Toggled by BtnNanClicked. It decides whether histories and wins are shown when the
		/// result animation ends or when the bowl opens.
		/// </summary>
		private bool isNan = false;
		
		public bool IsNanEnable()
		{
			return isNan;
		}

		private void OtherUserLogined()
		{
			Show(false);
		}
		
		#region METHOD SUPPORTED OTHER

		/// <summary>
		/// Endless poll; it lives as long as this MonoBehaviour's coroutines do.
		/// </summary>
		private IEnumerator Refresh_Request_MBS1()
		{
			while (true)
			{
				if (this.Controller != null)
				{
					this.Controller.OnHandleUIEvent("Request_MBS1");
				}
				
				yield return new WaitForSecondsRealtime(3f);
			}
		}
		
		private void Response_MBS1(params object[] param)
		{
			MBS1_Response response = (MBS1_Response)param[0];
			
			// Amount labels pulse only while the round is in the BETTING state (GameState 0).
			UpdateCashText(textUserCoinBetedUp, response.BigBet, response.GameState == 0);
			UpdateCashText(textUserCoinBetedDown, response.SmallBet, response.GameState == 0);
			UpdateCashText(textTotalCoinUp, response.BigMoney, response.GameState == 0);
			UpdateCashText(textTotalCoinDown, response.SmallMoney, response.GameState == 0);

			textUserNumberUp.text = epic.common.Utils.formatNumber(response.BigCount);
			textUserNumberDown.text = epic.common.Utils.formatNumber(response.SmallCount);
			
			textSession.text = $"#{response.GameSession}";
			
			// Place and history updates run only when GameState differs from the last one seen, so
			// repeated polls of the same state do not restart animations.
			if (response.GameState != curState)
			{
				curState = response.GameState;

				if (!firstUpdate)
				{
					if (isShow)
					{
						place.UpdatePlace(new TrenDuoiPlace.Data()
						{
							status = response.GameState == (int)EGameState.BETTING ? TrenDuoiPlace.EState.NEW_TURN : TrenDuoiPlace.EState.SHOW_RESULT, 
							dices = response.Dices,
							time = response.RemainTime,
							win = response.Dices[0] + response.Dices[1] + response.Dices[2] >= 11 ? 0 : 1
						});
					}
				}
				else
				{
					if (isShow)
					{
						place.UpdatePlace(new TrenDuoiPlace.Data()
						{
							status = response.GameState == (int)EGameState.BETTING ? TrenDuoiPlace.EState.NEW_TURN : TrenDuoiPlace.EState.TIME_LEFT_NEW_TURN,
							dices = response.Dices,
							time = response.RemainTime,
							win = response.Dices[0] + response.Dices[1] + response.Dices[2] >= 11 ? 0 : 1
						});
					}

					UpdateHistories(response.Histories);
					
					InteractableAllButtonBets(true);
				}
				
				// On later changes the history is applied by the place or bowl callbacks, not
				// here.
				curHistories = response.Histories;

				firstUpdate = false;
			}
			
			curState = response.GameState;
			
			// In REFUND the side buttons are disabled and pending input is cleared. Otherwise they
			// are re-enabled, and inputs emptied by a refund return to "0".
			if (curState == (int)EGameState.REFUND)
			{
				btnBetUp.interactable = false;
				btnBetDown.interactable = false;
				btnBetUp.transform.Find("Light").gameObject.SetActive(false);
				btnBetDown.transform.Find("Light").gameObject.SetActive(false);
				textUserCoinUp.text = string.Empty;
				textUserCoinDown.text = string.Empty;
			}
			else if(bettingButton >= 0)
			{
				btnBetUp.interactable = true;
				btnBetDown.interactable = true;
				btnBetUp.transform.Find("Light").gameObject.SetActive(bettingButton == 0);
				btnBetDown.transform.Find("Light").gameObject.SetActive(bettingButton == 1);
				if (textUserCoinUp.text == string.Empty)
				{
					textUserCoinUp.text = "0";
				}

				if (textUserCoinDown.text == string.Empty)
				{
					textUserCoinDown.text = "0";
				}
			}
			else
			{
				// With no side chosen, both inputs are reset to "0" on every poll.
				btnBetUp.interactable = true;
				btnBetDown.interactable = true;
				textUserCoinUp.text = "0";
				textUserCoinDown.text = "0";
			}
			
			// The final argument is the same sum-of-11 test, passed as a bool.
			inMiniButton.UpdateState(this, isShow, response.GameState, response.RemainTime, response.Dices[0] + response.Dices[1] + response.Dices[2] >= 11);
		}

		/// <summary>
		/// Children 0–3 of the layout are templates: 0 and 1 for older entries, 2 and 3 for the
		/// newest entry (index 0). The choice depends on whether the byte equals 1.
		/// </summary>
		private void UpdateHistories(byte[] histories)
		{
			if (histories == null)
			{
				return;
			}
			
			var ob1 = tfLayoutHistories.GetChild(0).gameObject;
			ob1.SetActive(false);
			var ob2 = tfLayoutHistories.GetChild(1).gameObject;
			ob2.SetActive(false);
			var ob3 = tfLayoutHistories.GetChild(2).gameObject;
			ob3.SetActive(false);
			var ob4 = tfLayoutHistories.GetChild(3).gameObject;
			ob4.SetActive(false);

			// After the templates are deactivated, every still-active child is a clone from a
			// previous call. Unity defers Destroy to the end of the frame, so childCount stays
			// stable during this loop.
			for (int i = 0; i < tfLayoutHistories.childCount; i++)  
			{  
				GameObject childObject = tfLayoutHistories.GetChild(i).gameObject;  
                
				if (childObject.activeSelf)  
				{              
					Destroy(childObject);  
				}  
			}  
			
			// Shows at most 15 entries. It instantiates from the oldest (length-1) down to index
			// 0, so the newest lands last in the layout. With 20 entries, indexes 14..0 are drawn.
			var length = histories.Length > 15 ? 15 : histories.Length;
			for (int i = length - 1; i >= 0; i--)
			{
				GameObject go;
				if (i == 0)
				{
					go = Instantiate(histories[i] == 1 ? ob3 : ob4, tfLayoutHistories);
				}
				else
				{
					go = Instantiate(histories[i] == 1 ? ob1 : ob2, tfLayoutHistories);
				}
				
				go.SetActive(true);
			}
		}

		/// <summary>
		/// Writes the new balance into the gold or safe balance by the current money type. If the
		/// view is hidden, no animation will consume the push, so cash is broadcast now and the
		/// push dropped.
		/// </summary>
		private void Push_MBS0(params object[] param)
		{
			lastPush = (MBS0_Push)param[0];

			if (eMoneyType == EMoneyType.ROLL_GOLD)
			{
				ClientConfig.UserInfo.CASH_GOLD = lastPush.CurrentCash;
			}
			else
			{
				ClientConfig.UserInfo.CASH_SAFE = lastPush.CurrentCash;
			}

			if (!isShow)
			{
				BroadcastReceiver.Instance.BroadcastMessage(MessageCode.APP, MessageType.CashChanged, null);
				
				lastPush = null;
			}
		}

		#endregion

		#region Start Button Click

		/// <summary>
		/// Each listener is added only when its button is assigned.
		/// </summary>
		private void AddButtonListener()
		{
			if (btnClose)
			{
				btnClose.onClick.AddListener(BtnCloseClicked);
			}

			if (btnGuide)
			{
				btnGuide.onClick.AddListener(BtnGuideClicked);
			}
			
			if (btnVinhDanh)
			{
				btnVinhDanh.onClick.AddListener(BtnVinhDanhClicked);
			}
			
			if (btnHistory)
			{
				btnHistory.onClick.AddListener(BtnHistoryClicked);
			}
			
			if (btnChat)
			{
				btnChat.onClick.AddListener(BtnChatClicked);
			}
			
			if (btnBetUp)
			{
				btnBetUp.onClick.AddListener(BtnBetUpClicked);
			}
			
			if (btnBetDown)
			{
				btnBetDown.onClick.AddListener(BtnBetDownClicked);
			}
			
			if (btnCancel)
			{
				btnCancel.onClick.AddListener(BtnCancelClicked);
			}
			
			if (btnAgree)
			{
				btnAgree.onClick.AddListener(BtnAgreeClicked);
			}
			
			if (btnOtherNumber)
			{
				btnOtherNumber.onClick.AddListener(BtnOtherNumberClicked);
			}
			
			if (btnNan)
			{
				btnNan.onClick.AddListener(BtnNanClicked);
			}

			if (btnSoiCau)
			{
				btnSoiCau.onClick.AddListener(BtnSoiCauClicked);
			}
			
			if (btnAllIn)
			{
				btnAllIn.onClick.AddListener(BtnAllInClicked);
			}
		}

		/// <summary>
		/// Hides the toast and locks all bet inputs until the first MBS1 state change unlocks them.
		/// </summary>
		private void ResetView()
		{
			toast.gameObject.SetActive(false);

			InteractableAllButtonBets(false);
		}
		
		private void InteractableAllButtonBets(bool interactable)
		{
			btnOtherNumber.interactable = interactable;
			btnAgree.interactable = interactable;
			btnCancel.interactable = interactable;
			btnAllIn.interactable = interactable;
			btnBetUp.interactable = interactable;
			btnBetDown.interactable = interactable;

			foreach (Transform child in tfLayoutButtonBet)
			{
				child.GetComponent<Button>().interactable = interactable;
			}
		}

		private void BtnCloseClicked()
		{
			Show(false);
		}

		private void BtnGuideClicked()
		{
			popupGuide.Show(true);
		}
		
		private void BtnVinhDanhClicked()
		{
			popupVinhDanh.Show(true);
		}
		
		private void BtnHistoryClicked()
		{
			popupHistory.Show(true);
		}
		
		private void BtnChatClicked()
		{
			popupChat.Show(!popupChat.gameObject.activeSelf);
		}
		
		/// <summary>
		/// Selects side 0, lights its button and zeroes the other side's input so only one side
		/// holds a pending amount.
		/// </summary>
		private void BtnBetUpClicked()
		{
			btnBetUp.transform.Find("Light").gameObject.SetActive(true);
			btnBetDown.transform.Find("Light").gameObject.SetActive(false);
			bettingButton = 0;
			textUserCoinDown.text = "0";
			tfLayoutBet.gameObject.SetActive(true);
		}
		
		private void BtnBetDownClicked()
		{
			btnBetUp.transform.Find("Light").gameObject.SetActive(false);
			btnBetDown.transform.Find("Light").gameObject.SetActive(true);
			bettingButton = 1;
			textUserCoinUp.text = "0";
			tfLayoutBet.gameObject.SetActive(true);
		}
		
		/// <summary>
		/// Adds a chip to the selected side's input after stripping "." separators. For example,
		/// "1.000" plus a 500 chip gives 1500, shown re-formatted. Nothing happens when no side is
		/// chosen.
		/// </summary>
		private void BtnBetClicked(long coin)
		{
			if (bettingButton == 0)
			{
				var userBet = (long)Convert.ToDouble(textUserCoinUp.text.Replace(".", string.Empty).Trim());
				userBet += coin;

				textUserCoinUp.text = epic.common.Utils.formatNumber(userBet);
			}
			else if (bettingButton == 1)
			{
				var userBet = (long)Convert.ToDouble(textUserCoinDown.text.Replace(".", string.Empty).Trim());
				userBet += coin;
				
				textUserCoinDown.text = epic.common.Utils.formatNumber(userBet);
			}
		}
		
		/// <summary>
		/// Checks in order: a side is chosen, the amount is positive, and the balance for the
		/// current money type covers it. A failed balance check shows a dialog whose confirm opens
		/// the charging popup.
		/// </summary>
		private void BtnAgreeClicked()
		{
			if (bettingButton < 0)
			{
				toast.Show("Vui lòng chọn một cửa.");
				return;
			}

			long userBet = 0;
			byte lastBetType = 0;
			
			// Side 0 is sent with bet type 1 and side 1 with bet type 0.
			if (bettingButton == 0)
			{
				userBet = (long)Convert.ToDouble(textUserCoinUp.text.Replace(".", string.Empty).Trim());
				lastBetType = 1;
			}
			else if (bettingButton == 1)
			{
				userBet = (long)Convert.ToDouble(textUserCoinDown.text.Replace(".", string.Empty).Trim());
				lastBetType = 0;
			}

			if (userBet <= 0)
			{
				toast.Show("Bạn cần chọn mức cược.");
				return;
			}

			if (eMoneyType == EMoneyType.ROLL_GOLD && ClientConfig.UserInfo.CASH_GOLD < userBet)
			{
				ConfirmDialog confirmDialog = ConfirmDialog.Create("Số dư không đủ, vui lòng nạp thêm.");
				confirmDialog.SetOnDismissedListener(_confirmDialog =>
				{
					if (_confirmDialog.GetStatus() == ConfirmDialog.Status.CONFIRM && ChargingBoxInitializer.Instance)
					{
						ChargingBoxInitializer.Instance.ShowPopup();
					}
				});
                
				confirmDialog.Show();
				return;
			} 
			else if(eMoneyType == EMoneyType.ROLL_SILVER && ClientConfig.UserInfo.CASH_SAFE < userBet)
			{
				ConfirmDialog confirmDialog = ConfirmDialog.Create("Số dư không đủ, vui lòng nạp thêm.");
				confirmDialog.SetOnDismissedListener(_confirmDialog =>
				{
					if (_confirmDialog.GetStatus() == ConfirmDialog.Status.CONFIRM && ChargingBoxInitializer.Instance)
					{
						ChargingBoxInitializer.Instance.ShowPopup();
					}
				});
                
				confirmDialog.Show();
				return;
			}

			// Inputs stay locked until Response_MBS2 arrives, which blocks a second send of the
			// same amount.
			InteractableAllButtonBets(false);
			this.Controller.OnHandleUIEvent("Request_MBS2", lastBetType, userBet, (byte)eMoneyType);
		}

		private void BtnNanClicked()
		{
			isNan = !isNan;
			btnNan.GetComponent<Image>().sprite = isNan ? sprBtnNanActived : sprBtnNanNormal;
		}

		private void BtnSoiCauClicked()
		{
			popupSoiCau.Show(true);
		}
		
		/// <summary>
		/// On success the pending amount is added locally to the player's and the side's totals, so
		/// they update before the next poll overwrites them with server values. The returned cash
		/// becomes the current money type's balance.
		/// </summary>
		private void Response_MBS2(params object[] param)
		{
			MBS2_Response response = (MBS2_Response)param[0];
			if (response.ErrorCode == 0)
			{
				if (bettingButton == 0)
				{
					var highBet = epic.common.Utils.StringToLong(textTotalCoinUp.text);
					var highPlayerBet = epic.common.Utils.StringToLong(textUserCoinBetedUp.text);

					var addHighBet = epic.common.Utils.StringToLong(textUserCoinUp.text);
					textUserCoinBetedUp.text = epic.common.Utils.formatNumber(highPlayerBet + addHighBet);
					textTotalCoinUp.text = epic.common.Utils.formatNumber(highBet + addHighBet);
					UpdateCashText(textTotalCoinUp, highBet + addHighBet);
				}
				else if (bettingButton == 1)
				{
					var lowBet = epic.common.Utils.StringToLong(textTotalCoinDown.text);
					var lowPlayerBet = epic.common.Utils.StringToLong(textUserCoinBetedDown.text);
					
					var addlowBet = epic.common.Utils.StringToLong(textUserCoinDown.text);
					textUserCoinBetedDown.text = epic.common.Utils.formatNumber(lowPlayerBet + addlowBet);
					textTotalCoinDown.text = epic.common.Utils.formatNumber(lowBet + addlowBet);
					UpdateCashText(textTotalCoinDown, lowBet + addlowBet);
				}

				if (eMoneyType == EMoneyType.ROLL_GOLD)
				{
					ClientConfig.UserInfo.CASH_GOLD = response.CurrentCash;
				}
				else
				{
					ClientConfig.UserInfo.CASH_SAFE = response.CurrentCash;
				}
			}
			else
			{
				toast.Show(response.ErrorMsg);
			}
			
			// Runs for success and failure alike: inputs reset, controls unlock and cash listeners
			// are notified.
			textUserCoinUp.text = "0";
			textUserCoinDown.text = "0";
			InteractableAllButtonBets(true);
			
			BroadcastReceiver.Instance.BroadcastMessage(MessageCode.APP, MessageType.CashChanged, null);
		}
		
		/// <summary>
		/// Clears the side choice, both inputs and the lights, and hides the bet layout.
		/// </summary>
		private void BtnCancelClicked()
		{
			bettingButton = -1;
			textUserCoinUp.text = "0";
			textUserCoinDown.text = "0";
			btnBetUp.transform.Find("Light").gameObject.SetActive(false);
			btnBetDown.transform.Find("Light").gameObject.SetActive(false);
			tfLayoutBet.gameObject.SetActive(false);
		}

		/// <summary>
		/// Swaps the preset chip row and the keypad, relabelling the button from the language
		/// table. The toast for a missing side does not stop the swap.
		/// </summary>
		private void BtnOtherNumberClicked()
		{
			if (bettingButton == -1)
			{
				toast.Show("Vui lòng chọn cửa đặt!");
			}

			if (tfLayoutButtonBet.gameObject.activeSelf)
			{
				btnOtherNumber.transform.GetComponentInChildren<Text>().text = AppConfig.ClientConfig.Language.GetText("Quick");
				tfLayoutOtherButtonBet.gameObject.SetActive(true);
				tfLayoutButtonBet.gameObject.SetActive(false);
			}
			else
			{
				btnOtherNumber.transform.GetComponentInChildren<Text>().text = AppConfig.ClientConfig.Language.GetText("Other");
				tfLayoutOtherButtonBet.gameObject.SetActive(false);
				tfLayoutButtonBet.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Fills the selected side's input with the gold balance.
		/// </summary>
		private void BtnAllInClicked()
		{
			Text text = null;
			if (bettingButton == 0)
			{
				text = textUserCoinUp;
			}
			else if (bettingButton == 1)
			{
				text = textUserCoinDown;
			}

			if (text != null)
			{
				text.text = epic.common.Utils.formatNumber(ClientConfig.UserInfo.CASH_GOLD);
			}
		}
		
		/// <summary>
		/// Full popup whose confirm action opens the charging box when one exists.
		/// </summary>
		private void ShowPopupIAP()
		{
			DialogExViewScript.Instance.ShowFullPopup(
				"Số dư không đủ, vui lòng nạp thêm.", 
				() => {
					if (ChargingBoxInitializer.Instance)
					{
						ChargingBoxInitializer.Instance.ShowPopup();
					}
				}, 
				null, 
				"popup_tittle_thongbao", 
				string.Empty, 
				string.Empty, 
				true, 
				DialogExViewScript.depth.nomarl
			);
		}
		
		/// <summary>
		/// Flips between gold and silver. Each enable of the view sets it back to gold.
		/// </summary>
		private void BtnRollTypeClicked()
		{
			if (eMoneyType == EMoneyType.ROLL_GOLD)
			{
				eMoneyType = EMoneyType.ROLL_SILVER;
			}
			else
			{
				eMoneyType = EMoneyType.ROLL_GOLD;
			}
		}

		/// <summary>
		/// Empty input zeroes both sides and non-numeric input is ignored. Otherwise the amount is
		/// capped at the current money type's balance and written to the selected side. For
		/// example, 50000 with a 30000 gold balance shows 30000.
		/// </summary>
		private void OnChangeInput(string str)
		{
			if (string.IsNullOrEmpty(str))
			{
				textUserCoinUp.text = textUserCoinDown.text = "0";
				return;
			}

			long amount;
			if (!long.TryParse(str, out amount)) return;
			if (eMoneyType == EMoneyType.ROLL_GOLD)
			{
				if (amount > ClientConfig.UserInfo.CASH_GOLD)
				{
					amount = ClientConfig.UserInfo.CASH_GOLD;
				}
			}
			else if (amount > ClientConfig.UserInfo.CASH_SAFE)
			{
				amount = ClientConfig.UserInfo.CASH_SAFE;
			}
			
			if (bettingButton == 0)
			{
				textUserCoinUp.text = epic.common.Utils.formatNumber(amount);
			}
			else if (bettingButton == 1)
			{
				textUserCoinDown.text = epic.common.Utils.formatNumber(amount);
			}
		}

		#endregion

		/// <summary>
		/// Zero or negative amounts show "0" with no pulse. The pulse scales to 1.1 over 0.3 s with
		/// InOutBack, then snaps back to 1.
		/// </summary>
		private void UpdateCashText(Text text, long newCash, bool effect = false)
		{
			if (newCash > 0)
			{
				text.text = epic.common.Utils.formatNumber(newCash);
				
				if (effect)
				{
					text.transform.DOScale(new Vector2(1.1f, 1.1f), 0.3f).SetEase(Ease.InOutBack).OnComplete(() =>
					{
						text.transform.localScale = Vector3.one;
					});
				}
			}
			else
			{
				text.text = "0";
			}
		}
	}
}
