/*
 * Runs the mini poker panel: it picks a stake from the player's balance, sends spin requests
 * through the controller, animates five-style columns from the server's cards and shows the win or
 * jackpot effect. A spin passes through BtnSpinClicked (checks, request, timeout), Response_Spin
 * (balance update, column animation), _StartAnimateSpin and finally Spined, which frees the
 * buttons or schedules the next auto spin. The flags isSpinning, isAutoSpin and isQuickSpin plus
 * betIdx and eTypeMoney are shared by all these steps. While the panel is shown, a coroutine polls
 * the jackpot for the current stake and currency every three seconds.
 */
using DG.Tweening;
using epic.common;
using Broadcast;
using UnityEngine;
using UnityEngine.UI;

namespace BrareVo.MiniPoker
{
    public class MiniPokerScript : CoreBase.ViewScript
    {
        [SerializeField] private MiniPokerInGame inGame;
        [SerializeField] private TrenDuoiToast toast;

        [Header("Button")]
        [SerializeField] private Button btnClose;
        [SerializeField] private Button btnSpin;

        [SerializeField] private Button btnHistory;
        [SerializeField] private Button btnVinhDanh;
        [SerializeField] private Button btnGuide;

        [Header("Texts")]
        [SerializeField] private Text textJackpot;

        [Header("Images")]
        [SerializeField] private Image imgEventX4;

        [Header("")]

        [SerializeField] private Transform btnPays;
        [SerializeField] private MiniPokerWinEffect winEffect;
        [SerializeField] private MiniPokerSpinTextEffect spinTextEffect;
        [SerializeField] private MiniPokerPopupGuideViewScript popupGuide;
        [SerializeField] private MiniPokerPopupHistoryViewScript popupHistory;
        [SerializeField] private MiniPokerPopupVinhDanhViewScript popupVinhDanh;
        [SerializeField] private Pokemon.PokemonBigWin effectJackpot;

        [Header("Sprite")]
        [SerializeField] private Sprite sprBtnPaySelected;
        [SerializeField] private Sprite sprBtnPayNormal;
        [SerializeField] private Toggle togAutoSpin;
        [SerializeField] private Toggle togQuickSpin;


        [Header("Other")]
        [SerializeField] private Transform pointButtonSpinStart;
        [SerializeField] private Transform pointButtonSpinEnd;

        /// <summary>
        /// Set by the first instance that wakes and cleared when it is destroyed; later instances
        /// leave it unchanged.
        /// </summary>
        public static MiniPokerScript Instance;


        /// <summary>
        /// Currency of the spin; sent to the server as 0 for gold and -1 otherwise, and it selects
        /// which balance is checked and charged.
        /// </summary>
        private enum ETypeMoney : byte
        {
            ROLL_GOLD = 0,
            ROLL_SILVER
        }

        private bool isAutoSpin;
        /// <summary>
        /// Index into bets; kept within range by the clamp in the enable listener and by
        /// InitBtnBets.
        /// </summary>
        private int betIdx;
        private bool isSpinning;
        private bool isQuickSpin;

        [SerializeField]
        private System.Collections.Generic.List<MinipokerColumn> columns
            = new System.Collections.Generic.List<MinipokerColumn>();

        [SerializeField]
        public System.Collections.Generic.List<Sprite> sprCards =
            new System.Collections.Generic.List<Sprite>();

        /// <summary>
        /// Waits in real seconds used by _StartAnimateSpin: the quick values apply while quick spin
        /// is on.
        /// </summary>
        private float TIME_QUICK_ROLL = 0.1f;
        private float TIME_ROLL = 0.55f;

        private float TIME_INTERVAL_ROLL = 0.15f;
        private float TIME_INTERVAL_QUICK_ROLL = 0.05f;

        private float TIME_END_INTERVAL_ROLL = 0.15f;
        private float TIME_END_INTERVAL_QUICK_ROLL = 0.05f;

        private bool isShow;

        private Coroutine coroutineTimeOut;
        private Coroutine coroutineUpdateJackpot;
        private ETypeMoney eTypeMoney;

        /// <summary>
        /// Fallback stakes; replaced from the MINI_POKER game config each time the panel is
        /// enabled.
        /// </summary>
        private long[] bets = new long[] { 100, 1000, 10000};

        protected override Interface.IController CreateController()
        {
            return new MiniPokerController(this);
        }

        protected override void InitGameScriptInAwake()
        {
            base.InitGameScriptInAwake();
            if (Instance == null)
            {
                Instance = this;
            }

			
            // Each time the panel is enabled it pops in from scale 1.5 and alpha 0 over 0.3 s,
            // loads the stakes, preselects a stake tier from the balance, rebuilds the stake
            // buttons, restarts the jackpot poll and clears all spin state.
            inGame.onEnableListener = delegate
            {
                isShow = true;
                inGame.transform.localScale = new Vector3(1.5f, 1.5f, 0f);
                inGame.GetComponent<CanvasGroup>().alpha = 0f;
                inGame.GetComponent<CanvasGroup>().DOFade(1, 0.3f);
                inGame.transform.DOScale(Vector3.one, 0.3f);

                toast.gameObject.SetActive(false);

                if (Home.ButtonMiniGameScript.DicGameConfig != null &&
                    Home.ButtonMiniGameScript.DicGameConfig.ContainsKey("MINI_POKER"))
                {
                    this.bets = Home.ButtonMiniGameScript.DicGameConfig["MINI_POKER"].Blinds;
                }
                else
                {
                    this.bets = new long[] { 100, 1000, 10000 };
                }

                // Tiers by balance: above 2,000,000 gives index 3, above 500,000 gives 2, above
                // 100,000 gives 1. Gold mode reads CASH_GOLD, the other mode reads CASH_SAFE.
                if (eTypeMoney == ETypeMoney.ROLL_GOLD)
                {
                    if (AppConfig.ClientConfig.UserInfo.CASH_GOLD >
                        2000000)
                    {
                        betIdx = 3;
                    }
                    else if (AppConfig.ClientConfig.UserInfo.CASH_GOLD >
                        500000)
                    {
                        betIdx = 2;
                    }
                    else if (AppConfig.ClientConfig.UserInfo.CASH_GOLD >
                        100000)
                    {
                        betIdx = 1;
                    }
                    else
                    {
                        betIdx = 0;
                    }
                }
                else
                {
                    if (AppConfig.ClientConfig.UserInfo.CASH_SAFE >
                        2000000)
                    {
                        betIdx = 3;
                    }
                    else if (AppConfig.ClientConfig.UserInfo.CASH_SAFE >
                        500000)
                    {
                        betIdx = 2;
                    }
                    else if (AppConfig.ClientConfig.UserInfo.CASH_SAFE >
                        100000)
                    {
                        betIdx = 1;
                    }
                    else
                    {
                        betIdx = 0;
                    }
                }
                // With the three default stakes, index 3 becomes 2, so a rich player gets the
                // highest stake available.
                if (betIdx >= bets.Length)
                {
                    betIdx = bets.Length - 1;
                }

                InitBtnBets();

                // Stops any earlier poll so only one jackpot loop runs at a time.
                if (coroutineUpdateJackpot != null)
                {
                    StopCoroutine(coroutineUpdateJackpot);
                }
                coroutineUpdateJackpot = StartCoroutine(
               _UpdateJackpot());

                for (int i = 0; i < columns.Count; i++)
                {
                    columns[i].ResetUI();
                }

                isSpinning = false;
                this.isAutoSpin = false;
                this.togAutoSpin.isOn = false;
                this.togQuickSpin.isOn = false;


                InteractableAllButtonBets(true);

                Debug.Log("btnSpin.transform.localPosition: " + btnSpin.transform.localPosition);

            };

            // Clearing isShow ends the _UpdateJackpot loop at its next check.
            inGame.onDisableListener = delegate
            {
                isShow = false;

                toast.gameObject.SetActive(false);
            };

            RegisterUpdateEvent(Response_ControllerStarted);

            Base.Utils.EventManager.Instance.SubscribeTopic(Base.Utils.EventManager.CLOSE_FEATURE_POPUP, OtherUserLogined);
        }


        protected override void DestroyGameScript()
        {
            base.DestroyGameScript();
            Instance = null;

            Base.Utils.EventManager.Instance.UnSubscribeTopic(Base.Utils.EventManager.CLOSE_FEATURE_POPUP, OtherUserLogined);
        }

        /// <summary>
        /// Keeps the screen awake while the game runs, then wires the buttons and registers the
        /// controller callbacks.
        /// </summary>
        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();

            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            AddButtonListener();

            RegisterUpdateEvent(Response_Spin);
            RegisterUpdateEvent(InitBtnBets);
            RegisterUpdateEvent(ShowToast);
            RegisterUpdateEvent(Response_UpdateJackpotSLT0);
            RegisterUpdateEvent(Response_ChangeBet);
        }

        private void AddButtonListener()
        {
            if (btnSpin) btnSpin.onClick.AddListener(BtnSpinClicked);
            if (btnClose) btnClose.onClick.AddListener(BtnCloseClicked);
            if (btnHistory) btnHistory.onClick.AddListener(BtnHistoryClicked);
            if (btnVinhDanh) btnVinhDanh.onClick.AddListener(BtnVinhDanhClicked);
            if (btnGuide) btnGuide.onClick.AddListener(BtnGuideClicked);
            if (togAutoSpin) togAutoSpin.onValueChanged.AddListener(BtnTogAutoSpinClicked);
            if (togQuickSpin) togQuickSpin.onValueChanged.AddListener(BtnTogQuickSpinClicked);
        }

        /// <summary>
        /// Locks or unlocks spin, close and every child under btnPays, including the hidden
        /// template, so each child needs a Button component.
        /// </summary>
        private void InteractableAllButtonBets(bool interactable)
        {
            btnSpin.interactable = interactable;
            btnClose.interactable = interactable;

            foreach (Transform item in btnPays)
            {
                item.GetComponent<Button>().interactable = interactable;
            }
        }

        /// <summary>
        /// The spin button is snapped back to its rest point in either case, because a press tween
        /// may have been cut short.
        /// </summary>
        public void Show(bool show)
        {
            btnSpin.transform.localPosition = pointButtonSpinStart.localPosition;

            if (show)
            {
                inGame.gameObject.SetActive(true);
                this.eTypeMoney = ETypeMoney.ROLL_GOLD;
                this.togAutoSpin.isOn = false;
                this.togQuickSpin.isOn = false;
            }
            else
            {

                // Hiding fades and scales out over 0.3 s and deactivates the panel only when the
                // scale tween completes.
                inGame.GetComponent<CanvasGroup>().DOFade(0, 0.3f);
                inGame.transform.DOScale(new Vector3(1.5f, 1.5f, 1f), 0.3f).OnComplete(() =>
                {
                    inGame.gameObject.SetActive(false);
                });

            }
        }


        /// <summary>
        /// Runs on the close-feature-popup topic: it stops auto and quick spin and hides the panel.
        /// </summary>
        private void OtherUserLogined()
        {
            this.isSpinning = false;
            this.isAutoSpin = false;
            this.togAutoSpin.isOn = false;
            this.togQuickSpin.isOn = false;
            Show(false);
        }

        #region Methods

        private void BtnCloseClicked()
        {
            Show(false);
        }

        /// <summary>
        /// The press tween moves the button to the end point in 0.2 s and back in 0.1 s; it plays
        /// even when the spin is then rejected.
        /// </summary>
        private void BtnSpinClicked()
        {

            Sequence sequence = DOTween.Sequence();
            sequence.Append(btnSpin.transform.DOLocalMove(pointButtonSpinEnd.localPosition, .2f));
            sequence.Append(btnSpin.transform.DOLocalMove(pointButtonSpinStart.localPosition, .1f));

            // Each rejection below re-enables the buttons and, if auto spin was on, calls
            // BtnAutoSpinClicked, which turns it off without spinning.
            if (bets.Length == 0)
            {
                toast.Show("Mức cược không hợp lệ, vui lòng thử lại.");
                InteractableAllButtonBets(true);
                isSpinning = false;
                if (isAutoSpin)
                    BtnAutoSpinClicked();
                return;
            }

            if (eTypeMoney == ETypeMoney.ROLL_GOLD &&
                AppConfig.ClientConfig.UserInfo.CASH_GOLD < bets[betIdx])
            {
                // On confirm, the dialog opens the charging popup when that screen exists.
                ConfirmDialog popup = ConfirmDialog.Create("Số dư không đủ, vui lòng nạp thêm.");
                popup.SetOnDismissedListener((_confirmDialog) =>
                {
                    if (_confirmDialog.GetStatus() == ConfirmDialog.Status.CONFIRM)
                    {
                        if (Home.ChargingBox.ChargingBoxInitializer.Instance)
                        {
                            Home.ChargingBox.ChargingBoxInitializer.Instance.ShowPopup(true);
                        }
                    }
                });
                popup.Show(epic.common.PopupViewScript.Effect.NORMAL);

                InteractableAllButtonBets(true);
                isSpinning = false;
                if (isAutoSpin)
                    BtnAutoSpinClicked();
                return;
            }

            if (eTypeMoney == ETypeMoney.ROLL_SILVER &&
                AppConfig.ClientConfig.UserInfo.CASH_SILVER < bets[betIdx])
            {

                ConfirmDialog popup = ConfirmDialog.Create("Số dư không đủ, vui lòng nạp thêm.");
                popup.SetOnDismissedListener((_confirmDialog) =>
                {
                    if (_confirmDialog.GetStatus() == ConfirmDialog.Status.CONFIRM)
                    {
                        if (Home.ChargingBox.ChargingBoxInitializer.Instance)
                        {
                            Home.ChargingBox.ChargingBoxInitializer.Instance.ShowPopup(true);
                        }
                    }
                });
                popup.Show(epic.common.PopupViewScript.Effect.NORMAL);

                InteractableAllButtonBets(true);
                isSpinning = false;
                if (isAutoSpin)
                    BtnAutoSpinClicked();
                return;
            }

            // The guard comes after the balance checks, so a rejected request is refused even
            // while a spin runs.
            if (isSpinning)
                return;
            isSpinning = true;
            InteractableAllButtonBets(false);


            // Sends the stake value and 0 for gold or -1 for the other currency; StartTimeOut then
            // frees the buttons if no reply comes within 15 s.
            Controller.OnHandleUIEvent("Request_SpinMPK2",
                bets[betIdx],
                eTypeMoney == ETypeMoney.ROLL_GOLD ? 0 : -1);

            StartTimeOut();

        }

        /// <summary>
        /// Flips auto spin; a spin starts only when turning it on while idle. Setting the toggle's
        /// isOn also fires its onValueChanged, so BtnTogAutoSpinClicked runs with the new value.
        /// </summary>
        private void BtnAutoSpinClicked()
        {
            if (!isSpinning && !this.isAutoSpin)
            {
                BtnSpinClicked();
            }

            this.isAutoSpin = !this.isAutoSpin;
            this.togAutoSpin.isOn = isAutoSpin;
        }

        private void BtnTogAutoSpinClicked(bool isOn)
        {
            if (isOn && !isSpinning)
            {
                BtnSpinClicked();
            }

            this.isAutoSpin = isOn;
        }

        /// <summary>
        /// Turning quick spin on unchecks auto spin, then sets both flags to the new value, so
        /// quick spin also keeps spinning. A spin starts only if quick mode was off and nothing is
        /// spinning, and the auto toggle ignores clicks while quick mode is on.
        /// </summary>
        private void BtnTogQuickSpinClicked(bool isOn)
        {
            if (this.togAutoSpin.isOn && isOn == true)
            {
                this.togAutoSpin.isOn = false;
            }

            if (!isQuickSpin && !isSpinning)
            {
                BtnSpinClicked();
            }

            this.isAutoSpin = isOn;
            this.isQuickSpin = isOn;

            togAutoSpin.GetComponentInChildren<Image>().raycastTarget = !isOn;
        }

        /// <summary>
        /// Switches between gold and silver and asks for the jackpot of the new currency at the
        /// current stake.
        /// </summary>
        private void BtnRollTypeClicked()
        {
            if (eTypeMoney == ETypeMoney.ROLL_GOLD)
            {
                eTypeMoney = ETypeMoney.ROLL_SILVER;

            }
            else
            {
                eTypeMoney = ETypeMoney.ROLL_GOLD;
            }


            if (Controller != null && bets != null && bets.Length > 0)
                Controller.OnHandleUIEvent("Request_UpdateJackpotSLT0",
                   bets[betIdx],
                   eTypeMoney == ETypeMoney.ROLL_GOLD ? 0 : -1);
        }

        private void BtnHistoryClicked()
        {
            popupHistory.Show(true);
        }

        private void BtnGuideClicked()
        {
            popupGuide.Show(true);
        }

        private void BtnVinhDanhClicked()
        {
            popupVinhDanh.Show(true);
        }

        #endregion

        #region Responses

        /// <summary>
        /// An error reply shows the server message, frees the buttons and turns off auto or quick
        /// spin through BtnAutoSpinClicked.
        /// </summary>
        private void Response_Spin(params object[] param)
        {
            StopTimeOut();
            var response = (GameProtocol.MPK.MPK2_Response)param[0];
            if (response.ErrorCode != 0)
            {
                toast.Show(response.ErrorMsg);
                InteractableAllButtonBets(true);
                isSpinning = false;
                if (isAutoSpin || isQuickSpin)
                    BtnAutoSpinClicked();
                return;
            }
            // The animation starts before the balances are updated; the columns reveal the cards
            // later in _StartAnimateSpin.
            spinTextEffect.Show(bets[betIdx]);
            StartCoroutine(_StartAnimateSpin(response));

            // The stake is deducted locally only if the balance covers it, and the result is
            // floored at 0 before the cash-change broadcast.
            if (eTypeMoney == ETypeMoney.ROLL_GOLD)
            {
                if (AppConfig.ClientConfig.UserInfo.CASH_GOLD >= bets[betIdx])
                {
                    AppConfig.ClientConfig.UserInfo.CASH_GOLD -= bets[betIdx];
                    if (AppConfig.ClientConfig.UserInfo.CASH_GOLD < 0)
                    {
                        AppConfig.ClientConfig.UserInfo.CASH_GOLD = 0;
                    }
                    BroadcastReceiver.Instance.BroadcastMessage(MessageCode.APP, MessageType.CashChanged);
                }

            }
            else
            {
                if (AppConfig.ClientConfig.UserInfo.CASH_SILVER >= bets[betIdx])
                {
                    AppConfig.ClientConfig.UserInfo.CASH_SILVER -= bets[betIdx];
                    if (AppConfig.ClientConfig.UserInfo.CASH_SILVER < 0)
                    {
                        AppConfig.ClientConfig.UserInfo.CASH_SILVER = 0;
                    }
                    BroadcastReceiver.Instance.BroadcastMessage(MessageCode.APP, MessageType.CashChanged);
                }
            }


            // Afterwards both balances are replaced with the server's values, so the local
            // deduction only matters for the broadcast just sent.
            AppConfig.ClientConfig.UserInfo.CASH_GOLD = response.CurrentCash;
            AppConfig.ClientConfig.UserInfo.CASH_SILVER = response.CurrentSilver;
        }

        /// <summary>
        /// After the server accepts a new stake, the jackpot is fetched again for that stake.
        /// </summary>
        private void Response_ChangeBet(params object[] param)
        {
            if (Controller != null)
                Controller.OnHandleUIEvent("Request_UpdateJackpotSLT0",
                  bets[betIdx],
                  eTypeMoney == ETypeMoney.ROLL_GOLD ? 0 : -1);
        }

        private void Response_UpdateJackpotSLT0(params object[] param)
        {
            var response = (GameProtocol.SLT.SLT0_Response)param[0];
            var jackpot = response.Jackpot;

            // Counts the label from its current number to the new jackpot over 0.3 s, then writes
            // the exact final value.
            long startValue = epic.common.Utils.StringToLong(textJackpot.text);

            DOTween.To(() => startValue, x => startValue = x, jackpot, 0.3f)
                .OnUpdate(() =>
                {
                    textJackpot.text = epic.common.Utils.formatNumber(startValue);
                })
                .OnComplete(() =>
                {
                    textJackpot.text = epic.common.Utils.formatNumber(jackpot); ;
                });

            var iconEvent = response.IconEvent;
            // The event image is shown only when the reply carries a non-empty event icon.
            imgEventX4.gameObject.SetActive(!string.IsNullOrEmpty(iconEvent));
        }

        private void Response_ControllerStarted(params object[] param)
        {
            if (coroutineUpdateJackpot != null)
            {
                StopCoroutine(coroutineUpdateJackpot);
            }
            coroutineUpdateJackpot = StartCoroutine(
           _UpdateJackpot());
        }

        /// <summary>
        /// Child 0 of btnPays is the template: it is kept inactive and cloned once per stake, while
        /// active children from earlier builds are destroyed.
        /// </summary>
        private void InitBtnBets(params object[] param)
        {
            var btnBetModel = btnPays.GetChild(0).gameObject;
            btnBetModel.SetActive(false);

            for (int i = 0; i < btnPays.childCount; i++)
            {
                if (btnPays.GetChild(i).gameObject.activeSelf)
                    Destroy(btnPays.GetChild(i).gameObject);
            }
            // An out-of-range index falls back to the first stake.
            if (betIdx >= bets.Length || betIdx < 0)
            {
                betIdx = 0;
            }

            for (int i = 0; i < bets.Length; i++)
            {
                int _i = i;
                var obj = Instantiate(btnBetModel, btnPays);

                obj.SetActive(true);
                obj.transform.Find("Text").GetComponent<Text>().text = epic.common.Utils.abbreviateNumber(bets[i], 2);
                obj.transform.Find("Text").GetComponent<Text>().color = i == betIdx ? Color.white : Color.black;
                obj.GetComponent<Image>().sprite = i == betIdx ? sprBtnPaySelected : sprBtnPayNormal;
                // A click on a stake other than the current one recolours every button and asks
                // the server to change the stake.
                obj.GetComponent<Button>().onClick.AddListener(delegate
                {
                    if (_i != betIdx)
                    {

                        for (int j = 0; j < btnPays.childCount; j++)
                        {
                            // Child j holds stake j-1 because the template stays at index 0; for
                            // example the button for stake 1 is child 2.
                            btnPays.GetChild(j).GetComponent<Image>().sprite = j - 1 == _i ? sprBtnPaySelected : sprBtnPayNormal;
                            btnPays.GetChild(j).Find("Text").GetComponent<Text>().color = j - 1 == _i ? Color.white : Color.black;
                        }
                        betIdx = _i;

                        Controller.OnHandleUIEvent("Request_ChangeBet",
                          _i);
                    }
                });
            }
        }

        private void ShowToast(params object[] param)
        {
            string msg = (string)param[0];

            toast.Show(msg);
        }
        #endregion

        #region Coroutine
        /// <summary>
        /// Requests the jackpot for the current stake and currency every 3 real seconds until
        /// isShow becomes false.
        /// </summary>
        private System.Collections.IEnumerator _UpdateJackpot()
        {
            while (this.isShow)
            {
                if (Controller != null && bets != null && bets.Length > 0)
                    Controller.OnHandleUIEvent("Request_UpdateJackpotSLT0",
                       bets[betIdx],
                       eTypeMoney == ETypeMoney.ROLL_GOLD ? 0 : -1);
                yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(3));
            }

            yield return null;
        }

        /// <summary>
        /// Columns start one after another with a short wait; each gets its card sprite right after
        /// its spin starts, and the card shows only when ShowResult plays.
        /// </summary>
        private System.Collections.IEnumerator _StartAnimateSpin(GameProtocol.MPK.MPK2_Response response)
        {
            for (int i = 0; i < columns.Count; i++)
            {
                columns[i].Spin();
                yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(isQuickSpin ? TIME_INTERVAL_QUICK_ROLL : TIME_INTERVAL_ROLL));
                // The sprite index comes from CardToPos, so sprCards must cover every position
                // that function can return.
                columns[i].SetResult(sprCards[CardToPos(response.Cards[i])]);
            }

            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(isQuickSpin ? TIME_QUICK_ROLL : TIME_ROLL));

            for (int i = 0; i < columns.Count; i++)
            {
                // Spined runs only when the column reporting sibling index Count-1 finishes, so
                // the columns must be their parent's first children in list order.
                columns[i].onColumnShowedResult = delegate (int idx)
                {
                    if (idx == columns.Count - 1)
                    {
                        Spined(response);
                    }
                };
                columns[i].ShowResult();
                yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(
                    isQuickSpin ? TIME_END_INTERVAL_QUICK_ROLL : TIME_END_INTERVAL_ROLL));
            }

            yield return null;
        }

        /// <summary>
        /// Final step of a spin: stores the server balances, clears isSpinning and plays the effect
        /// for the reply's rank.
        /// </summary>
        private void Spined(GameProtocol.MPK.MPK2_Response response)
        {

            AppConfig.ClientConfig.UserInfo.CASH_GOLD =
                response.CurrentCash;
            AppConfig.ClientConfig.UserInfo.CASH_SILVER =
                response.CurrentSilver;

            isSpinning = false;

            MiniPokerWinEffect.RankDefine rank =
                (MiniPokerWinEffect.RankDefine)System.Enum.ToObject(typeof(MiniPokerWinEffect.RankDefine), response.Rank);

            // The top rank plays the jackpot effect and then frees the buttons; it does not start
            // another auto spin.
            if (rank == MiniPokerWinEffect.RankDefine.HIGHT_ROYAL_FLUSH)
            {
                effectJackpot.Show(response.WinCash, () =>
                {
                    if (Home.View.HomeScript.Instance)
                    {
                        Home.View.HomeScript.Instance.UpdateUserMoney();
                    }

                    BroadcastReceiver.Instance.BroadcastMessage(MessageCode.APP, MessageType.CashChanged);
                    InteractableAllButtonBets(true);
                });
            }
            else
            {
                winEffect.Show(rank, response.WinCash, delegate
              {
                    if (Home.View.HomeScript.Instance)
                    {
                        Home.View.HomeScript.Instance.UpdateUserMoney();
                    }
                    BroadcastReceiver.Instance.BroadcastMessage(MessageCode.APP, MessageType.CashChanged);
                    // With auto spin on, the next spin starts after 0.5 s in quick mode or 1.5 s
                    // otherwise, and the buttons stay locked between spins.
                    if (isAutoSpin)
                    {
                        epic.common.Utils.delayTime(this,
                            isQuickSpin ? 0.5f : 1.5f,
                            BtnSpinClicked);
                    }
                    else
                    {
                        InteractableAllButtonBets(true);
                    }
                });
            }
        }

        #endregion

        /// <summary>
        /// Reads the last decimal digit of the card as a suit code and the leading digits as the
        /// value. Suit codes 0, 1, 2 and 3 become 4, 2, 3 and 1, and value 14 becomes 1. Example:
        /// 140 gives suit 4 and value 1, so the position is 3*13+0 = 39; 21 gives suit 2 and value
        /// 2, so the position is 13+1 = 14.
        /// </summary>
        public int CardToPos(int card)
        {
            var stringValue = card.ToString();
            int type = int.Parse(stringValue.Substring(stringValue.Length - 1, 1));
            switch (type)
            {
                case 0:
                    {
                        type = 4;
                    }
                    break;
                case 1:
                    {
                        type = 2;
                    }
                    break;
                case 2:
                    {
                        type = 3;
                    }
                    break;
                case 3:
                    {
                        type = 1;
                    }
                    break;
            }
            var value = int.Parse(stringValue.Substring(0, stringValue.Length - 1));
            if (value == 14)
            {

                value = 1;
            }

            int pos = (type - 1) * 13 + (value - 1);
            return pos;
        }

        #region Timeout

        private void StartTimeOut()
        {
            if (coroutineTimeOut != null)
                StopCoroutine(coroutineTimeOut);

            coroutineTimeOut = StartCoroutine(_StartTimeOut());
        }

        private void StopTimeOut()
        {
            if (coroutineTimeOut != null)
                StopCoroutine(coroutineTimeOut);
        }

        /// <summary>
        /// If no spin reply arrives within 15 real seconds, the spin state is cleared and the
        /// buttons are unlocked; Response_Spin stops this coroutine first.
        /// </summary>
        private System.Collections.IEnumerator _StartTimeOut()
        {
            yield return new WaitForSecondsRealtime(15f);
            isSpinning = false;
            InteractableAllButtonBets(true);
        }

        #endregion
    }
}
