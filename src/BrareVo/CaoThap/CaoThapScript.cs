/*
 * Runs the view for a card mini-game where the player picks a blind, pays to draw a card, then
 * guesses against it until the round ends. Button handlers send named requests such as
 * "Request_HOL1" and "Request_HOL2" to Controller. The matching Response_ and Push_ handlers
 * update balances, spin the card, refresh the history strip and jackpot-card indicators, and
 * restart the countdown. Server card codes are decoded the same way everywhere: the last digit is
 * the suit and the digits before it are the value. State shared across these paths is betIdx,
 * bets, eMoneyType, curResponse and two coroutine handles. A jackpot poll repeats every three
 * seconds while the view is shown.
 */
using DG.Tweening;
using BrareVo.Home;
using BrareVo.Pokemon;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Utilites;
using CoreBase;

namespace BrareVo.CaoThap
{
    /// <summary>
    /// Overrides the ViewScript hooks for awake, start and destroy. CreateController supplies the
    /// object that receives every OnHandleUIEvent request this class sends.
    /// </summary>
    public class CaoThapScript : ViewScript
    {
        //================================================================
        public static CaoThapScript Instance;

        [SerializeField]
        private CaoThapInGame inGame;

        [Header("Button")]
        [SerializeField]
        private Button btnClose, btnHistory, btnVinhDanh, btnGuide, btnPlay, btnHight, btnLow, btnAnNon;
        [SerializeField]
        private Transform tfButtonPayBets;

        [Header("Images")]
        [SerializeField]
        private Image imgCurCard;
        [SerializeField]
        private CaoThapCard card;
        [SerializeField]
        private Transform tfCardAces, tfHistories;
        [SerializeField]
        private Image imgWinEffect;

        [Header("Texts")]
        [SerializeField]
        private Text textCurCash;
        [SerializeField]
        private Text textHighCash, textLowCash, textTimeLeft, textJackpot, textWinEffect;

        [Header("Popups")]
        [SerializeField]
        private CaoThapPopupGuideScript popupGuide;
        [SerializeField]
        private CaoThapPopupHistoryScript popupHistory;
        [SerializeField]
        private CaoThapPopupVinhDanhScript popupVinhDanh;
        [SerializeField]
        private PokemonBigWin jackpotEffect;
        [SerializeField]
        private TrenDuoiToast toast;

        [Header("Sprites")]
        [SerializeField]
        private Sprite[] sprCards;
        [SerializeField]
        private Sprite sprCardBack, sprBtnBetNormal, sprBtnBetSelected, sprCardSuitCo, sprCardSuitRo, sprCardSuitTep, sprCardSuitBich;

        //================================================================
        private long[] bets = { 100, 1000, 10000 };

        /// <summary>
        /// True from the moment inGame is enabled until it is disabled. _UpdateJackpot keeps
        /// looping only while this is true, and Push_HOL5 plays the win effect only when it is
        /// true.
        /// </summary>
        private bool isShow;

        /// <summary>
        /// Handle of the running countdown. It is stopped before any new countdown starts, and
        /// again in ResetGame and DisableAllButton, so only one coroutine writes textTimeLeft at a
        /// time.
        /// </summary>
        private Coroutine coroutineTimeLeft;

        private bool betInited;

        /// <summary>
        /// Index of the selected blind in bets. It is set from the player's balance on open, by a
        /// bet button click, and from the server's blind in Response_HOL0.
        /// </summary>
        private int betIdx;

        /// <summary>
        /// Holds the last successful HOL1 or HOL2 response. ProcessData picks its handler by the
        /// runtime type of this object.
        /// </summary>
        private object curResponse;

        private Coroutine coroutineUpdateJackpot;

        /// <summary>
        /// The first child of tfHistories, kept inactive. UpdateHistory clones it for each entry
        /// and destroys only active children, so the template survives every refresh.
        /// </summary>
        private GameObject hisTemplate;

        /// <summary>
        /// Starts at ROLL_GOLD, the enum's zero value. It selects which balance the play check
        /// reads, and whether requests carry 0 (gold) or -1 (silver) as the currency argument.
        /// </summary>
        private EMoneyType eMoneyType;
        private enum EMoneyType : byte
        {
            ROLL_GOLD = 0,
            ROLL_SILVER = 1,
        }
        //================================================================

        protected override Interface.IController CreateController()
        {
            return new CaoThapController(this);
        }

        //================================================================
        protected override void InitGameScriptInAwake()
        {
            base.InitGameScriptInAwake();

            if (Instance == null)
            {
                Instance = this;
            }

            // The template is captured here, before any entry is cloned, so it must be the first
            // child of tfHistories in the scene.
            hisTemplate = tfHistories.GetChild(0).gameObject;
            hisTemplate.gameObject.SetActive(false);

            // Runs on every enable of inGame. The panel starts at scale 1.5 and fully transparent,
            // then fades in and scales to 1.2 over 0.3 seconds. Show(false) animates it back to
            // 1.5 and alpha 0.
            inGame.onEnableListener = () =>
            {
                isShow = true;
                inGame.transform.localScale = new Vector3(1.5f, 1.5f, 0);
                inGame.GetComponent<CanvasGroup>().alpha = 0;
                inGame.GetComponent<CanvasGroup>().DOFade(1, 0.3f);
                inGame.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.3f);

                toast.gameObject.SetActive(false);
                card.ResetUI();

                btnClose.interactable = true;
                // All buttons stay locked while Request_HOL0 asks the server for any round in
                // progress. Response_HOL0 then unlocks what applies, either by resuming the round
                // or by calling ResetGame.
                if (this.Controller != null)
                {
                    DisableAllButton();
                    this.Controller.OnHandleUIEvent("Request_HOL0");
                }

                // Blinds are reloaded on every open, so a config change shows up the next time the
                // view appears.
                if (ButtonMiniGameScript.DicGameConfig != null && ButtonMiniGameScript.DicGameConfig.ContainsKey("CAO_THAP"))
                {
                    bets = ButtonMiniGameScript.DicGameConfig["CAO_THAP"].Blinds;
                }
                else
                {
                    bets = new long[] { 100, 1000, 10000 };
                }
                // The default blind depends on the active currency's balance: above 2,000,000
                // gives index 3, above 500,000 gives 2, above 100,000 gives 1, otherwise 0. For
                // example, 600,000 gold gives index 2, the third blind.
                if (eMoneyType == EMoneyType.ROLL_GOLD)
                {
                    if (AppConfig.ClientConfig.UserInfo.CASH_GOLD > 2000000)
                    {
                        betIdx = 3;
                    }
                    else if (AppConfig.ClientConfig.UserInfo.CASH_GOLD > 500000)
                    {
                        betIdx = 2;
                    }
                    else if (AppConfig.ClientConfig.UserInfo.CASH_GOLD > 100000)
                    {
                        betIdx = 1;
                    }
                    else
                    {
                        betIdx = 0;
                    }
                }
                else if (eMoneyType == EMoneyType.ROLL_SILVER)
                {
                    if (AppConfig.ClientConfig.UserInfo.CASH_SILVER > 2000000)
                    {
                        betIdx = 3;
                    }
                    else if (AppConfig.ClientConfig.UserInfo.CASH_SILVER > 500000)
                    {
                        betIdx = 2;
                    }
                    else if (AppConfig.ClientConfig.UserInfo.CASH_SILVER > 100000)
                    {
                        betIdx = 1;
                    }
                    else
                    {
                        betIdx = 0;
                    }
                }

                // Clamps the index to the last blind. With three blinds and a balance of
                // 3,000,000, index 3 becomes 2. With an empty bets array this yields -1, which
                // InitBtnBets then turns into 0.
                if (betIdx >= bets.Length)
                {
                    betIdx = bets.Length - 1;
                }
                InitBtnBets();

                // The previous polling handle is stopped first so reopening does not leave two
                // loops requesting the jackpot.
                if (coroutineUpdateJackpot != null)
                {
                    StopCoroutine(coroutineUpdateJackpot);
                }
                coroutineUpdateJackpot = StartCoroutine(_UpdateJackpot());
            };
            // Runs when inGame is deactivated, for example after the Show(false) tween completes.
            // Clearing isShow ends _UpdateJackpot after its current wait, and ResetGame returns
            // the board to idle.
            inGame.onDisableListener = () =>
            {
                isShow = false;
                toast.gameObject.SetActive(false);
                ResetGame();
            };

            // This handler is registered in Awake, while the game response handlers below are
            // registered in Start. Each handler reads its payload from param[0].
            RegisterUpdateEvent(Response_ControllerStarted);
            // When the CLOSE_FEATURE_POPUP topic fires, the view closes through OtherUserLogined.
            // The subscription is removed in DestroyGameScript.
            Base.Utils.EventManager.Instance.SubscribeTopic(Base.Utils.EventManager.CLOSE_FEATURE_POPUP, OtherUserLogined);
        }

        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();

            Init();

            RegisterUpdateEvent(Response_HOL0);
            RegisterUpdateEvent(Response_HOL1);
            RegisterUpdateEvent(Response_HOL2);
            RegisterUpdateEvent(Response_UpdateJackpotSLT0);
            RegisterUpdateEvent(Push_HOL5);
        }

        protected override void DestroyGameScript()
        {
            base.DestroyGameScript();

            Instance = null;
            Base.Utils.EventManager.Instance.UnSubscribeTopic(Base.Utils.EventManager.CLOSE_FEATURE_POPUP, OtherUserLogined);
        }
        //================================================================
        private void Init()
        {
            AddButtonListenner();
        }

        /// <summary>
        /// Maps each child of tfButtonPayBets to the blind with the same index and hides any extra
        /// children. Existing listeners are removed before one is added, so reopening the view does
        /// not stack click handlers. The local _i copy gives each closure its own index instead of
        /// the loop variable's final value.
        /// </summary>
        private void InitBtnBets()
        {
            betInited = true;
            // Any index outside bets falls back to the first blind, which also covers the -1
            // produced by clamping against an empty array.
            if (betIdx >= bets.Length || betIdx < 0)
            {
                betIdx = 0;
            }

            for (int i = 0; i < tfButtonPayBets.childCount; i++)
            {
                var childI = tfButtonPayBets.GetChild(i);
                if (i < bets.Length)
                {
                    childI.gameObject.SetActive(true);
                    if (i == betIdx)
                    {
                        childI.GetComponent<Image>().sprite = sprBtnBetSelected;
                        childI.Find("Text").GetComponent<Text>().color = Color.yellow;
                    }
                    else
                    {
                        childI.GetComponent<Image>().sprite = sprBtnBetNormal;
                        childI.Find("Text").GetComponent<Text>().color = Color.white;
                    }

                    childI.Find("Text").GetComponent<Text>().text = epic.common.Utils.abbreviateNumber(bets[i], 2);
                    var _i = i;
                    childI.GetComponent<Button>().onClick.RemoveAllListeners();
                    childI.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        BtnPayBetClicked(_i);
                    });
                }
                else
                {
                    childI.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Called once from Init in Start. The null checks let any of these buttons be left
        /// unassigned without throwing.
        /// </summary>
        private void AddButtonListenner()
        {
            if (btnClose)
            {
                btnClose.onClick.AddListener(BtnCloseClicked);
            }

            if (btnVinhDanh)
            {
                btnVinhDanh.onClick.AddListener(BtnVinhDanhClicked);
            }

            if (btnGuide)
            {
                btnGuide.onClick.AddListener(BtnGuideClicked);
            }

            if (btnHistory)
            {
                btnHistory.onClick.AddListener(BtnHistoryClicked);
            }

            if (btnPlay)
            {
                btnPlay.onClick.AddListener(BtnPlayClicked);
            }

            if (btnHight)
            {
                btnHight.onClick.AddListener(BtnHightClicked);
            }

            if (btnLow)
            {
                btnLow.onClick.AddListener(BtnLowClicked);
            }

            if (btnAnNon)
            {
                btnAnNon.onClick.AddListener(BtnAnNonClicked);
            }
        }

        /// <summary>
        /// Restyles only the active bet buttons and shows the chosen blind in textCurCash. It then
        /// asks for the jackpot of the new blind in the current currency. Response_HOL0 also calls
        /// this to select the server's blind.
        /// </summary>
        private void BtnPayBetClicked(int idx)
        {
            betIdx = idx;
            for (int i = 0; i < tfButtonPayBets.childCount; i++)
            {
                var childI = tfButtonPayBets.GetChild(i);
                if (childI.gameObject.activeSelf)
                {
                    if (i == idx)
                    {
                        childI.GetComponent<Image>().sprite = sprBtnBetSelected;
                        childI.Find("Text").GetComponent<Text>().color = Color.yellow;
                        textCurCash.text = epic.common.Utils.formatNumber(bets[betIdx]);
                    }
                    else
                    {
                        childI.GetComponent<Image>().sprite = sprBtnBetNormal;
                        childI.Find("Text").GetComponent<Text>().color = Color.white;
                    }
                }
            }

            if (this.Controller != null)
            {
                this.Controller.OnHandleUIEvent("Request_UpdateJackpotSLT0", bets[betIdx], eMoneyType == EMoneyType.ROLL_GOLD ? 0 : -1);
            }
        }

        private void BtnCloseClicked()
        {
            Show(false);
        }

        private void BtnHistoryClicked()
        {
            popupHistory.Show(true);
        }

        private void BtnVinhDanhClicked()
        {
            popupVinhDanh.Show(true);
        }

        private void BtnGuideClicked()
        {
            popupGuide.Show(true);
        }

        /// <summary>
        /// Before playing, the method rejects an empty blind list and compares the selected
        /// currency's balance with the chosen blind. On a shortage, the dialog opens the
        /// ChargingBox popup only when the player confirms and that instance exists.
        /// </summary>
        private void BtnPlayClicked()
        {
            if (bets.Length == 0)
            {
                toast.Show("Mức cược không hợp lệ, vui lòng thử lại.");
                return;
            }
            if (eMoneyType == EMoneyType.ROLL_GOLD && AppConfig.ClientConfig.UserInfo.CASH_GOLD < bets[betIdx])
            {
                epic.common.ConfirmDialog dialog = epic.common.ConfirmDialog.Create("Số dư không đủ, vui lòng nạp thêm.");
                dialog.SetOnDismissedListener((_confirmDialog) =>
                {
                    if (_confirmDialog.GetStatus() == epic.common.ConfirmDialog.Status.CONFIRM
                        && BrareVo.Home.ChargingBox.ChargingBoxInitializer.Instance)
                    {
                        BrareVo.Home.ChargingBox.ChargingBoxInitializer.Instance.ShowPopup(true);
                    }
                });
                dialog.Show(epic.common.PopupViewScript.Effect.NORMAL);
                return;
            }

            if (eMoneyType == EMoneyType.ROLL_SILVER && AppConfig.ClientConfig.UserInfo.CASH_SILVER < bets[betIdx])
            {
                epic.common.ConfirmDialog dialog = epic.common.ConfirmDialog.Create("Số dư không đủ, vui lòng nạp thêm.");
                dialog.SetOnDismissedListener((_confirmDialog) =>
                {
                    if (_confirmDialog.GetStatus() == epic.common.ConfirmDialog.Status.CONFIRM
                        && BrareVo.Home.ChargingBox.ChargingBoxInitializer.Instance)
                    {
                        BrareVo.Home.ChargingBox.ChargingBoxInitializer.Instance.ShowPopup(true);
                    }
                });
                dialog.Show(epic.common.PopupViewScript.Effect.NORMAL);
                return;
            }

            // Bet buttons, play and close stay locked until the HOL1 response arrives. On an
            // error, ResetGame unlocks them again.
            for (int i = 0; i < tfButtonPayBets.childCount; i++)
            {
                tfButtonPayBets.GetChild(i).GetComponent<Button>().interactable = false;
            }
            btnPlay.gameObject.SetActive(false);
            btnClose.interactable = false;

            this.Controller.OnHandleUIEvent("Request_HOL1", bets[betIdx], eMoneyType == EMoneyType.ROLL_GOLD ? 0 : -1);
        }

        /// <summary>
        /// The three guess buttons lock all choices and close until the HOL2 response arrives. They
        /// differ only in the byte sent: 2 from High, 1 from Low, 0 from AnNon.
        /// </summary>
        private void BtnHightClicked()
        {
            btnHight.interactable = false;
            btnLow.interactable = false;
            btnAnNon.interactable = false;
            btnClose.interactable = false;

            this.Controller.OnHandleUIEvent("Request_HOL2", (byte)2);
        }

        private void BtnLowClicked()
        {
            btnHight.interactable = false;
            btnLow.interactable = false;
            btnAnNon.interactable = false;
            btnClose.interactable = false;

            this.Controller.OnHandleUIEvent("Request_HOL2", (byte)1);
        }

        private void BtnAnNonClicked()
        {
            btnHight.interactable = false;
            btnLow.interactable = false;
            btnAnNon.interactable = false;
            btnClose.interactable = false;

            this.Controller.OnHandleUIEvent("Request_HOL2", (byte)0);
        }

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

            if (this.Controller != null)
            {
                this.Controller.OnHandleUIEvent("Request_UpdateJackpotSLT0", bets[betIdx], eMoneyType == EMoneyType.ROLL_GOLD ? 0 : -1);
            }
        }
        //================================================================
        public void Show(bool show)
        {
            if (show)
            {
                inGame.gameObject.SetActive(true);
            }
            else
            {
                inGame.GetComponent<CanvasGroup>().DOFade(0, 0.3f);
                inGame.transform.DOScale(new Vector3(1.5f, 1.5f, 1), 0.3f).OnComplete(() =>
                {
                    inGame.gameObject.SetActive(false);
                });
            }
        }

        private void OtherUserLogined()
        {
            Show(false);
        }
        //================================================================
        private void Response_HOL0(params object[] param)
        {
            GameProtocol.HOL.HOL0_Response response = (GameProtocol.HOL.HOL0_Response)param[0];

            if (response.ErrorCode != 0)
            {
                toast.Show(response.ErrorMsg);
                ResetGame();
                return;
            }

            int idxBet = System.Array.IndexOf(bets, response.Blind);
            if (idxBet > -1)
            {
                BtnPayBetClicked(idxBet);
            }

            if (response.CurrentCard == 0)
            {
                ResetGame();
            }
            else
            {
                imgCurCard.sprite = sprCards[CardToPos(response.CurrentCard)];

                btnPlay.gameObject.SetActive(false);

                for (int i = 0; i < tfButtonPayBets.childCount; i++)
                {
                    tfButtonPayBets.GetChild(i).GetComponent<Button>().interactable = false;
                }

                // The card value is every digit except the last. For 132, the value is 13, so High
                // is enabled (below 14) and Low is enabled (above 2). For 140, the value is 14, so
                // High is disabled.
                string pattern = response.CurrentCard.ToString();
                int cardValue = int.Parse(pattern.Substring(0, pattern.Length - 1));

                btnHight.interactable = cardValue < 14;
                btnLow.interactable = cardValue > 2;

                textHighCash.gameObject.SetActive(btnHight.interactable);
                textLowCash.gameObject.SetActive(btnLow.interactable);

                // AnNon is enabled only when the history holds more than one card.
                btnAnNon.interactable = response.CardHistories.Length > 1;
                textCurCash.text = epic.common.Utils.formatNumber(response.CurrentBlind);
            }

            // These amounts are written in both branches, replacing the "0" that ResetGame sets.
            textHighCash.text = epic.common.Utils.formatNumber(response.HighCash);
            textLowCash.text = epic.common.Utils.formatNumber(response.LowCash);
            textTimeLeft.text = epic.common.Utils.GetFormattedTime(response.RemainTime);

            UpdateHistory(response.CardHistories);
            UpdateCardAces(response.JackpotCards);

            // The countdown restarts from the server's RemainTime. A value of zero or less leaves
            // it stopped, showing the time formatted above.
            if (coroutineTimeLeft != null)
            {
                StopCoroutine(coroutineTimeLeft);
            }
            if (response.RemainTime > 0)
            {
                coroutineTimeLeft = StartCoroutine(_CountDown(new Text[] { textTimeLeft }, response.RemainTime));
            }
        }

        /// <summary>
        /// HOL1 and HOL2 responses take the same path: an error shows the toast and resets the
        /// board, otherwise the response is stored in curResponse and ProcessData handles it.
        /// </summary>
        private void Response_HOL1(params object[] param)
        {
            GameProtocol.HOL.HOL1_Response response = (GameProtocol.HOL.HOL1_Response)param[0];
            if (response.ErrorCode != 0)
            {
                toast.Show(response.ErrorMsg);
                ResetGame();
                return;
            }
            curResponse = response;
            ProcessData();
        }

        private void Response_HOL2(params object[] param)
        {
            GameProtocol.HOL.HOL2_Response response = (GameProtocol.HOL.HOL2_Response)param[0];
            if (response.ErrorCode != 0)
            {
                toast.Show(response.ErrorMsg);
                ResetGame();
                return;
            }
            curResponse = response;
            ProcessData();
        }

        /// <summary>
        /// Handles a round end pushed by the server. It resets the board, overwrites both balances
        /// and broadcasts CashChanged; the win effect plays only while the view is shown, and its
        /// onEnded callback hides it again.
        /// </summary>
        private void Push_HOL5(params object[] param)
        {
            GameProtocol.HOL.HOL5_Push response = (GameProtocol.HOL.HOL5_Push)param[0];
            ResetGame();
            AppConfig.ClientConfig.UserInfo.CASH_GOLD = response.CurrentCash;
            AppConfig.ClientConfig.UserInfo.CASH_SILVER = response.CurrentSilver;
            Broadcast.BroadcastReceiver.Instance.BroadcastMessage(Broadcast.MessageCode.APP, Broadcast.MessageType.CashChanged);
            if (isShow)
            {
                imgWinEffect.GetComponent<TrenDuoiAnimateListener>().onEnded = () =>
                {
                    imgWinEffect.gameObject.SetActive(false);
                };
                imgWinEffect.gameObject.SetActive(true);
                textWinEffect.text = string.Format("+{0} ", MoneyHelper.FormatRelativelyWithoutUnit(response.CurrentBlind));
            }
        }

        /// <summary>
        /// The payload is unboxed as a long. The tween starts from the number currently displayed,
        /// or from 0 when the text is empty, so the counter rolls from what the player already
        /// sees. The setter writes startValue, and OnUpdate formats it each step.
        /// </summary>
        private void Response_UpdateJackpotSLT0(params object[] param)
        {
            long jackpot = (long)param[0];
            long startValue = 0;
            if (string.IsNullOrEmpty(textJackpot.text))
            {
                startValue = 0;
            }
            else
            {
                startValue = epic.common.Utils.StringToLong(textJackpot.text);
            }

            //Cannot use DO_TEXT() method because the jackpot is bigger than the int32.MaxValue
            DOTween.To(() =>
            {
                return startValue;
            }, (x) =>
            {
                startValue = x;
            }, jackpot, 0.3f).OnUpdate(() =>
            {
                textJackpot.text = epic.common.Utils.formatNumber(startValue);
            }).OnComplete(() =>
            {
                textJackpot.text = epic.common.Utils.formatNumber(jackpot);
            });
        }

        /// <summary>
        /// Restarts polling when the controller reports that it started. If the view is hidden, the
        /// new loop ends at once because isShow is false.
        /// </summary>
        private void Response_ControllerStarted(params object[] param)
        {
            if (coroutineUpdateJackpot != null)
            {
                StopCoroutine(coroutineUpdateJackpot);
            }
            coroutineUpdateJackpot = StartCoroutine(_UpdateJackpot());
        }
        //================================================================
        private void UpdateHistory(byte[] history)
        {
            for (int i = 0; i < tfHistories.childCount; i++)
            {
                if (tfHistories.GetChild(i).gameObject.activeSelf)
                {
                    Destroy(tfHistories.GetChild(i).gameObject);
                }
            }

            int offset = 0;
            if (history.Length > 10)
            {
                offset = history.Length - 10;
            }

            for (int i = offset; i < history.Length; i++)
            {
                GameObject his = Instantiate(hisTemplate, tfHistories) as GameObject;
                // Index 0 is empty so values 1 to 13 index the labels directly. A value of 14 is
                // turned into 1 below, so it shows "A".
                string[] cards = { "", "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };

                string pattern = history[i].ToString();
                // The last digit picks the suit sprite: 0 gives Co, 1 gives Ro, 2 gives Tep, 3
                // gives Bich. Any other digit leaves the sprite null.
                ushort cardSuitXuanDep = System.Convert.ToUInt16(pattern.Substring(pattern.Length - 1, 1));
                Sprite sprSrc = null;

                switch (cardSuitXuanDep)
                {
                    case 0:
                        sprSrc = sprCardSuitCo;
                        break;

                    case 1:
                        sprSrc = sprCardSuitRo;
                        break;

                    case 2:
                        sprSrc = sprCardSuitTep;
                        break;

                    case 3:
                        sprSrc = sprCardSuitBich;
                        break;
                }

                ushort cardValueXiDach = System.Convert.ToUInt16(pattern.Substring(0, pattern.Length - 1));
                if (cardValueXiDach == 14)
                {
                    cardValueXiDach = 1;
                }

                his.transform.GetChild(0).GetComponent<Text>().text = cards[cardValueXiDach];
                his.transform.GetChild(1).GetComponent<Image>().sprite = sprSrc;

                his.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Activates the first cardAces children and hides the rest. For example, 2 shows children
        /// 0 and 1, and 0 hides every indicator.
        /// </summary>
        private void UpdateCardAces(byte cardAces)
        {
            for (int i = 0; i < tfCardAces.childCount; i++)
            {
                tfCardAces.GetChild(i).gameObject.SetActive(i < cardAces);
            }
        }

        private void ProcessData()
        {
            if (curResponse is GameProtocol.HOL.HOL1_Response)
            {
                ProcessDataHOL1();
            }
            else if (curResponse is GameProtocol.HOL.HOL2_Response)
            {
                ProcessDataHOL2();
            }
        }

        /// <summary>
        /// Balances update and broadcast at once, before the spin. A negative CardToPos, from any
        /// code below 20 including 0, means no card was dealt, so the play button comes back.
        /// Otherwise the amounts, guess buttons, countdown and history are updated only after the
        /// card is revealed.
        /// </summary>
        private void ProcessDataHOL1()
        {
            GameProtocol.HOL.HOL1_Response curHOL1Response = (GameProtocol.HOL.HOL1_Response)curResponse;
            AppConfig.ClientConfig.UserInfo.CASH_GOLD = curHOL1Response.CurrentCash;
            AppConfig.ClientConfig.UserInfo.CASH_SILVER = curHOL1Response.CurrentSilver;
            Broadcast.BroadcastReceiver.Instance.BroadcastMessage(Broadcast.MessageCode.APP, Broadcast.MessageType.CashChanged);
            if (CardToPos(curHOL1Response.CurrentCard) < 0)
            {
                btnPlay.gameObject.SetActive(true);

                UpdateHistory(curHOL1Response.CardHistories);
                UpdateCardAces(curHOL1Response.JackpotCards);
            }
            else
            {
                StartCoroutine(_StartSpin(curHOL1Response.CurrentCard, () =>
                {
                    textCurCash.text = epic.common.Utils.formatNumber(curHOL1Response.CurrentBlind);

                    textHighCash.text = epic.common.Utils.formatNumber(curHOL1Response.HighCash);
                    textLowCash.text = epic.common.Utils.formatNumber(curHOL1Response.LowCash);

                    string pattern = curHOL1Response.CurrentCard.ToString();
                    int cardValue = int.Parse(pattern.Substring(0, pattern.Length - 1));

                    btnHight.interactable = cardValue < 14;
                    btnLow.interactable = cardValue > 2;

                    textHighCash.gameObject.SetActive(btnHight.interactable);
                    textLowCash.gameObject.SetActive(btnLow.interactable);

                    if (coroutineTimeLeft != null)
                    {
                        StopCoroutine(coroutineTimeLeft);
                    }
                    if (curHOL1Response.RemainTime > 0)
                    {
                        // The countdown starts two seconds below the server's RemainTime; for
                        // example, 60 starts the display at 58.
                        coroutineTimeLeft = StartCoroutine(_CountDown(new Text[] { textTimeLeft }, curHOL1Response.RemainTime - 2));
                    }

                    UpdateHistory(curHOL1Response.CardHistories);
                    UpdateCardAces(curHOL1Response.JackpotCards);
                }));
            }
        }

        /// <summary>
        /// A CurrentCard of 0 means the round closed with a payout. ResetGame has to run before the
        /// win effect is activated, because ResetGame deactivates imgWinEffect and would undo it.
        /// The balances from the response are then applied and broadcast.
        /// </summary>
        private void ProcessDataHOL2()
        {
            GameProtocol.HOL.HOL2_Response curHOL2Response = (GameProtocol.HOL.HOL2_Response)curResponse;
            if (curHOL2Response.CurrentCard == 0)
            {
                ResetGame();

                imgWinEffect.GetComponent<TrenDuoiAnimateListener>().onEnded = () =>
                {
                    imgWinEffect.gameObject.SetActive(false);
                };
                imgWinEffect.gameObject.SetActive(true);
                textWinEffect.text = string.Format("+{0} ", MoneyHelper.FormatRelativelyWithoutUnit(curHOL2Response.CurrentBlind));

                AppConfig.ClientConfig.UserInfo.CASH_GOLD = curHOL2Response.CurrentCash;
                AppConfig.ClientConfig.UserInfo.CASH_SILVER = curHOL2Response.CurrentSilver;
                Broadcast.BroadcastReceiver.Instance.BroadcastMessage(Broadcast.MessageCode.APP, Broadcast.MessageType.CashChanged);
                btnClose.interactable = true;
            }
            else
            {
                StartCoroutine(_StartSpin(curHOL2Response.CurrentCard, () =>
                {
                    textCurCash.text = epic.common.Utils.formatNumber(curHOL2Response.CurrentBlind);

                    textHighCash.text = epic.common.Utils.formatNumber(curHOL2Response.HighCash);
                    textLowCash.text = epic.common.Utils.formatNumber(curHOL2Response.LowCash);

                    string pattern = curHOL2Response.CurrentCard.ToString();
                    int cardValue = int.Parse(pattern.Substring(0, pattern.Length - 1));

                    textHighCash.gameObject.SetActive(btnHight.interactable);
                    textLowCash.gameObject.SetActive(btnLow.interactable);

                    // While the round continues, guesses are re-enabled by the new card's value,
                    // AnNon is always enabled, and the countdown restarts.
                    if (curHOL2Response.IsContinue)
                    {
                        btnHight.interactable = cardValue < 14;
                        btnLow.interactable = cardValue > 2;

                        textHighCash.gameObject.SetActive(btnHight.interactable);
                        textLowCash.gameObject.SetActive(btnLow.interactable);
                        btnAnNon.interactable = true;

                        if (coroutineTimeLeft != null)
                        {
                            StopCoroutine(coroutineTimeLeft);
                        }
                        if (curHOL2Response.RemainTime > 0)
                        {
                            coroutineTimeLeft = StartCoroutine(_CountDown(new Text[] { textTimeLeft }, curHOL2Response.RemainTime - 2));
                        }
                    }
                    else
                    {
                        // When the round ends, three or more jackpot cards trigger jackpotEffect
                        // with CurrentBlind. The guesses lock, the countdown stops, and the board
                        // resets one second later through delayTime.
                        if (curHOL2Response.JackpotCards >= 3)
                        {
                            jackpotEffect.Show(curHOL2Response.CurrentBlind);
                        }

                        btnHight.interactable = false;
                        btnLow.interactable = false;
                        btnAnNon.interactable = false;

                        if (coroutineTimeLeft != null)
                        {
                            StopCoroutine(coroutineTimeLeft);
                        }

                        epic.common.Utils.delayTime(this, 1f, ResetGame);
                    }

                    // History and indicators refresh in both branches after the reveal. At a round
                    // end, the delayed ResetGame clears them again one second later.
                    UpdateHistory(curHOL2Response.CardHistories);
                    UpdateCardAces(curHOL2Response.JackpotCards);
                }));
            }
        }

        /// <summary>
        /// Puts the board in its idle state. The card shows its back, play, bet and close buttons
        /// are usable, guesses are off, amounts are zeroed, history and indicators are cleared, and
        /// the win effect is hidden. The bets.Length check keeps betIdx from indexing an empty
        /// array.
        /// </summary>
        private void ResetGame()
        {
            imgCurCard.sprite = sprCardBack;
            btnClose.interactable = true;
            btnPlay.gameObject.SetActive(true);
            btnPlay.interactable = true;

            for (int i = 0; i < tfButtonPayBets.childCount; i++)
            {
                tfButtonPayBets.GetChild(i).GetComponent<Button>().interactable = true;
            }

            btnAnNon.interactable = false;
            btnHight.interactable = false;
            btnLow.interactable = false;

            textHighCash.gameObject.SetActive(false);
            textLowCash.gameObject.SetActive(false);

            if (coroutineTimeLeft != null)
            {
                StopCoroutine(coroutineTimeLeft);
            }
            textTimeLeft.text = "00:00";

            if (bets.Length > 0)
            {
                textCurCash.text = epic.common.Utils.formatNumber(bets[betIdx]);
            }
            textHighCash.text = "0";
            textLowCash.text = "0";
            UpdateHistory(new byte[0]);
            UpdateCardAces(0);

            imgWinEffect.gameObject.SetActive(false);
        }

        /// <summary>
        /// Blanks the board like ResetGame, but leaves play visible and not interactable, keeps the
        /// bet buttons locked and leaves btnClose untouched. It is used while the HOL0 request is
        /// pending.
        /// </summary>
        private void DisableAllButton()
        {
            imgCurCard.sprite = sprCardBack;
            btnPlay.gameObject.SetActive(true);
            btnPlay.interactable = false;

            for (int i = 0; i < tfButtonPayBets.childCount; i++)
            {
                tfButtonPayBets.GetChild(i).GetComponent<Button>().interactable = false;
            }

            btnAnNon.interactable = false;
            btnHight.interactable = false;
            btnLow.interactable = false;

            textHighCash.gameObject.SetActive(false);
            textLowCash.gameObject.SetActive(false);

            if (coroutineTimeLeft != null)
            {
                StopCoroutine(coroutineTimeLeft);
            }
            textTimeLeft.text = "00:00";

            if (bets.Length > 0)
            {
                textCurCash.text = epic.common.Utils.formatNumber(bets[betIdx]);
            }
            textHighCash.text = "0";
            textLowCash.text = "0";
            UpdateHistory(new byte[0]);
            UpdateCardAces(0);

            imgWinEffect.gameObject.SetActive(false);
        }

        #region Public Methods
        /// <summary>
        /// Turns a server card code into an index in sprCards. Codes below 20 return -1. The suit
        /// digit is remapped 0→4, 1→2, 2→3, 3→1, a value of 14 becomes 1, and the index is
        /// (suit−1)*13 + (value−1). For example, 140 gives suit 4 and value 1, so index 39; 21
        /// gives suit 2 and value 2, so index 14.
        /// </summary>
        public int CardToPos(int card)
        {
            if (card < 20)
            {
                return -1;
            }
            string cardNumberStr = card.ToString();
            int cardSuit = int.Parse(cardNumberStr.Substring(cardNumberStr.Length - 1, 1));
            switch (cardSuit)
            {
                case 0:
                    cardSuit = 4;
                    break;
                case 1:
                    cardSuit = 2;
                    break;
                case 2:
                    cardSuit = 3;
                    break;
                case 3:
                    cardSuit = 1;
                    break;
            }
            ushort cardValue = System.Convert.ToUInt16(cardNumberStr.Substring(0, cardNumberStr.Length - 1));
            if (cardValue == 14)
            {
                cardValue = 1;
            }
            int idInCards = (cardSuit - 1) * 13 + (cardValue - 1);
            return idInCards;
        }

        /// <summary>
        /// Decodes the code the same way as CardToPos but returns a label plus a suit symbol. For
        /// example, 143 gives "A♠" and 120 gives "Q♥". Codes below 20 give an empty string.
        /// </summary>
        public string CardToString(int card)
        {
            string[] cardSuits = { string.Empty, "♠", "♦", "♣", "♥" };
            string[] cardValues = { string.Empty, "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };

            if (card < 20)
            {
                return string.Empty;
            }
            string cardNumberStr = card.ToString();
            int cardSuit = int.Parse(cardNumberStr.Substring(cardNumberStr.Length - 1, 1));
            switch (cardSuit)
            {
                case 0:
                    cardSuit = 4;
                    break;
                case 1:
                    cardSuit = 2;
                    break;
                case 2:
                    cardSuit = 3;
                    break;
                case 3:
                    cardSuit = 1;
                    break;
            }
            ushort cardValue = System.Convert.ToUInt16(cardNumberStr.Substring(0, cardNumberStr.Length - 1));
            if (cardValue == 14)
            {
                cardValue = 1;
            }
            return cardValues[cardValue] + cardSuits[cardSuit];
        }
        #endregion
        //================================================================
        private IEnumerator _CountDown(Text[] texts, long time, System.Action done = null)
        {
            for (int i = 0; i < texts.Length; i++)
            {
                texts[i].text = epic.common.Utils.GetFormattedTime(time);
            }
            for (long i = time; i >= 0; i--)
            {
                for (int j = 0; j < texts.Length; j++)
                {
                    texts[j].text = epic.common.Utils.GetFormattedTime(i);
                }

                yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1));
            }
            if (done != null)
            {
                done();
            }

            yield return null;
        }

        /// <summary>
        /// Close stays locked while the card spins. The result sprite is set before the one second
        /// wait, and ShowResult's callback unlocks close and then runs cbFinised, so callers' UI
        /// updates happen only after the reveal.
        /// </summary>
        private IEnumerator _StartSpin(byte curCard, System.Action cbFinised)
        {
            btnClose.interactable = false;
            card.Spin();
            card.SetResult(sprCards[CardToPos(curCard)]);

            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1));
            card.ShowResult(() =>
            {
                btnClose.interactable = true;
                cbFinised();
            });
        }

        /// <summary>
        /// Requests the jackpot for the current blind and currency, then waits three seconds.
        /// isShow is checked only before each request, so after the view hides, the loop ends when
        /// the current wait finishes without sending another request.
        /// </summary>
        private IEnumerator _UpdateJackpot()
        {
            while (isShow)
            {
                if (this.Controller != null && bets != null && bets.Length > 0)
                {
                    this.Controller.OnHandleUIEvent("Request_UpdateJackpotSLT0", bets[betIdx], eMoneyType == EMoneyType.ROLL_GOLD ? 0 : -1);
                }

                yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(3));
            }

            yield return null;
        }
    }
}
