/*
 * Drives one slot screen: it wires the footer and header buttons, starts a spin by showing a
 * reduced balance and asking the controller for a result (or building one locally in trial mode),
 * then reveals the result on a 3x3 grid followed by a 2x3 grid and plays win-line and win-tier
 * effects. Control runs RollCell to IERollCell plus a server request, then ShowResultGame, which
 * starts StopRollCell and HighLightResult; the latter either re-enables input or chains the next
 * auto spin. Static SlotData fields (state_game, state_slot, state_auto, isSpeedUp, BLIND) carry
 * the mode between coroutines and button handlers, and StopGame returns everything to idle. A
 * jackpot poll runs every 3 seconds while no spin is in flight, and player avatars exchange thrown
 * effects through join, push and effect messages.
 */
using UnityEngine;
using UnityEngine.UI;
using CoUp.View;
using CoreBase;
using epic.common;
using AppConfig;
using System.Collections;
using GameProtocol;
using Controller.GamePlay.Slot;
using DG.Tweening;
using Broadcast;
using Utilites;
using SLT = GameProtocol.SLT;
using BrareVo.Home.ChargingBox;

namespace View.GamePlay.Slot
{
    /// <summary>
    /// Registered as a Messenger in InitGameScriptInStart so HandleMessage receives app-level cash
    /// changes; the Awake setup must run first because Start relies on the buttons Init looks up.
    /// </summary>
    public class SlotAngryBirdViewScript : ScreenScript, Messenger
    {
        /// <summary>
        /// Static handle to the live screen, set in Awake and set back to null in
        /// DestroyGameScript.
        /// </summary>
        public static SlotAngryBirdViewScript Instance;

        /// <summary>
        /// Spin and result views for the three upper columns; the loops use indices 0 to 2, so each
        /// array needs at least three entries, paired by position.
        /// </summary>
        [SerializeField] private SlotAngryBirdColumnSpinView[] _columnSpin3x3;
        [SerializeField] private SlotAngryBirdColumnResultView[] _columnResult3x3;
        /// <summary>
        /// Spin and result views for the two lower columns, revealed after the upper grid; the
        /// loops use indices 0 and 1.
        /// </summary>
        [SerializeField] private SlotAngryBirdColumnSpinView[] _columnSpin2x3;
        [SerializeField] private SlotAngryBirdColumnResultView[] _columnResult2x3;

        private AtlasSlotAngryBird _atlasSlotAngryBird;
        /// <summary>
        /// Draws win lines, the idle effect and the win-tier popups.
        /// </summary>
        private HighLightResultView _highLightEffect;

        //-------------:UI TEXT
        [SerializeField] private UnityEngine.UI.Button[] Blinds;
        [SerializeField] private EffectText txtMoneyWin;
        [SerializeField] private EffectText txtMoneyPlayer;
        [SerializeField] private EffectText txtJackpot;
        /// <summary>
        /// Slot 0 is the local player; slots from 1 upward hold other players from the join
        /// response and from pushes.
        /// </summary>
        [SerializeField] private PlayersManager playersManager;
        /// <summary>
        /// Text components looked up in Init; txtCurMoney and txtWinMoney come from the EffectText
        /// objects above.
        /// </summary>
        private Text txtCurMoney, txtWinMoney, txtMoneySub;

        /// <summary>
        /// _animText plays the +/- balance popup; _animMenuOption opens and closes the settings
        /// menu.
        /// </summary>
        private Animator _animText, _animMenuOption;

        //------------:UI  RectTransform
        private Transform parentFeautures;
        /// <summary>
        /// Shown only while ShowJackPot receives a non-empty effect text.
        /// </summary>
        private Transform tranX4Jackpot;


        private UIButton btnRoll, btnAuto, btnSpeedUp, btnBlind, btnSetting, btnBack, btnTrial, btnTop, btnHelp, btnMusic, btnSound, btnNote;
        /// <summary>
        /// Delays in real seconds: the first pair is the pause before the grid columns stop, and
        /// the result pair is the lead time HighLightResult waits minus 0.9 s, so 2.1 s normally
        /// and 1.1 s when sped up.
        /// </summary>
        private float TIME_DELAY_NORMAL = 0.75f;
        private float TIME_DELAY_SPEEDUP = 0.35f;
        private float TIME_DELAY_RESULT_NORMAL = 3f;
        private float TIME_DELAY_RESULT_SPEEDUP = 2f;
        /// <summary>
        /// True while no spin is in flight; it gates BtnClickRoll, keeps the jackpot poll loop
        /// running and lets IEShowDetailWinLine continue.
        /// </summary>
        private bool IsRollCell = false;
        private bool IsUpSpeed = false;
        private bool IsAutoRoll = false;
        private bool IsTrialPlay = false;
        /// <summary>
        /// Set when a result arrives. StopRollCell and the 7-second watchdog read it, and it is
        /// cleared when a spin starts and after the reveal ends.
        /// </summary>
        private bool HasResponse = false;


        /// <summary>
        /// Typed controller built in CreateController; typed requests go through this field, while
        /// string UI events go through the base Controller property.
        /// </summary>
        private SlotAngryBirdController controller = null;


        //------------:GAME BASIC SLOT

        private bool isShowBlind, isOpenMenuOption;
        /// <summary>
        /// Handle to the jackpot poll, kept so that RequestJackpot stops the old poll before
        /// starting a new one.
        /// </summary>
        Coroutine coroutineRequestJackpot;
        /// <summary>
        /// Keeps the jackpot-win celebration looping in HighLightResult; RollCell clears it, so a
        /// new spin ends that loop.
        /// </summary>
        private bool isLoopEffect;
        /// <summary>
        /// Checked by IEShowEffectTotal before crediting the balance display; HighLightResult sets
        /// it to true only in normal, non-trial play.
        /// </summary>
        private bool isShowUpdateMoney;

        /// <summary>
        /// Init must run first because AddListeners and SetBlind use the buttons it finds. The
        /// static SlotData modes are forced back to normal, non-auto and not sped up, so nothing
        /// left over from an earlier session carries into this screen.
        /// </summary>
        protected override void InitGameScriptInAwake()
        {
            Instance = this;
            base.InitGameScriptInAwake();
            Init();
            SlotData.state_game = SlotData.STATE_GAME.NORMAL;
            isShowUpdateMoney = true;
            SlotData.state_auto = SlotData.SATE_AUTO.NONE;
            SlotData.isSpeedUp = false;
            AddListeners();
            SetBlind();
        }

        /// <summary>
        /// Result handlers are registered before the join request goes out, so there are handlers
        /// ready for the replies. Jackpot polling then starts, and the local avatar in slot 0 gets
        /// a click listener that sends an effect request only when an effect name was picked.
        /// </summary>
        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();
            AddHandler();
            RequestJackpot();

            controller.Request_JoinGameSLT5();
            playersManager.ResetPlayers();
            playersManager.GetPlayerByIndex(0).SetOnClickListener((_userId, _effectName) =>
            {
                if (!string.IsNullOrEmpty(_effectName))
                {
                    controller.Request_EffectSLT6(_userId, _effectName);
                }
            });

            // Lets balance changes made elsewhere in the app reach HandleMessage;
            // DestroyGameScript removes this registration again.
            BroadcastReceiver.Instance.AddMessenger(MessageCode.APP, this);
        }

        /// <summary>
        /// Picks a starting stake from the current balance: below 100000 uses entry 0, below 500000
        /// uses entry 1, and anything higher uses entry 2. For example, 250000 gold picks
        /// _BlindsGame[1]. A negative balance leaves BLIND and the button label unchanged.
        /// </summary>
        private void SetBlind()
        {
            if (ClientConfig.UserInfo.CASH_GOLD >= 0)
            {
                if (ClientConfig.UserInfo.CASH_GOLD < 100000)
                    SlotData.BLIND = SlotData._BlindsGame[0];
                else if (ClientConfig.UserInfo.CASH_GOLD < 500000)
                    SlotData.BLIND = SlotData._BlindsGame[1];
                else if (ClientConfig.UserInfo.CASH_GOLD < 2000000)
                    SlotData.BLIND = SlotData._BlindsGame[2];
                else
                    SlotData.BLIND = SlotData._BlindsGame[2];
                btnBlind.GetComponentInChildren<Text>().text = MoneyHelper.FormatNumberAbsolute(SlotData.BLIND);
            }
        }

        /// <summary>
        /// Keeps the controller in the typed field as well as returning it to the base screen, so
        /// the join, effect and leave requests here can call it directly.
        /// </summary>
        protected override Interface.IController CreateController()
        {
            controller = new SlotAngryBirdController(this);
            return controller;
        }

        #region Handler

        /// <summary>
        /// Registers the methods the controller can invoke by event. Each one receives its data as
        /// an object array and reads it by position; for example, ShowResultGame reads six entries
        /// in normal mode.
        /// </summary>
        void AddHandler()
        {
            RegisterUpdateEvent(ShowErrorRollCell);
            RegisterUpdateEvent(ShowResultGame);
            RegisterUpdateEvent(ShowHome);
            RegisterUpdateEvent(OnLoginOnOtherDeviceATH0);
            RegisterUpdateEvent(ShowJackPot);
            RegisterUpdateEvent(UpdateCashChange);
            RegisterUpdateEvent(ShowNoti);
        }

        #endregion Handler

        #region Function

        /// <summary>
        /// Finds child objects by fixed hierarchy paths, so renaming a child under Footer, Header,
        /// Effect, Feautures or bgContentGamePlay makes these lookups fail with a null reference.
        /// IsRollCell starts as true so the jackpot poll started in Start can loop.
        /// </summary>
        void Init()
        {
            _atlasSlotAngryBird = GetComponent<AtlasSlotAngryBird>();
            btnRoll = transform.Find("Footer/BtnRoll").GetComponent<UIButton>();
            btnAuto = transform.Find("Footer/BtnAutoRotate").GetComponent<UIButton>();
            btnSpeedUp = transform.Find("Footer/BtnSpeed").GetComponent<UIButton>();
            btnBlind = transform.Find("Footer/BtnBlind").GetComponent<UIButton>();
            btnSetting = transform.Find("Header/BtnSetting").GetComponent<UIButton>();
            btnBack = transform.Find("Header/BtnBack").GetComponent<UIButton>();
            btnTrial = transform.Find("Header/BtnTrialPlay").GetComponent<UIButton>();
            btnTop = transform.Find("Header/BtnTop").GetComponent<UIButton>();
            btnHelp = transform.Find("Header/BtnHelp").GetComponent<UIButton>();
            btnMusic = transform.Find("Header/MenuOption/BtnMusic").GetComponent<UIButton>();
            btnSound = transform.Find("Header/MenuOption/BtnSound").GetComponent<UIButton>();
            btnNote = transform.Find("Header/MenuOption/BtnNote").GetComponent<UIButton>();
            txtMoneySub = transform.Find("Header/BgMoneyPlayer/TextMoneySub").GetComponent<Text>();
            _animText = txtMoneySub.GetComponent<Animator>();
            _highLightEffect = transform.Find("Effect").GetComponent<HighLightResultView>();
            _animMenuOption = transform.Find("Header/MenuOption").GetComponent<Animator>();
            parentFeautures = transform.Find("Feautures");
            tranX4Jackpot = transform.Find("bgContentGamePlay/x4Jackpot");

            txtCurMoney = txtMoneyPlayer.GetComponent<Text>();
            txtWinMoney = txtMoneyWin.GetComponent<Text>();

            IsRollCell = true;
            btnBlind.GetComponentInChildren<Text>().text = MoneyHelper.FormatNumberAbsolute(SlotData.BLIND);
            txtCurMoney.text = MoneyHelper.FormatNumberAbsolute(ClientConfig.UserInfo.CASH_GOLD);
        }

        void AddListeners()
        {
            btnRoll.onClick.AddListener(BtnClickRoll);
            btnAuto.onClick.AddListener(BtnClickAuto);
            btnSpeedUp.onClick.AddListener(BtnClickSpeedUp);
            btnBlind.onClick.AddListener(BtnClickBlind);
            btnSetting.onClick.AddListener(BtnClickSetting);
            btnBack.onClick.AddListener(GoToHome);
            btnHelp.onClick.AddListener(BtnHelpClick);
            btnSound.onClick.AddListener(BtnClickSound);
            btnNote.onClick.AddListener(BtnClickNote);
            btnTop.onClick.AddListener(BtnClickTop);
            btnTrial.onClick.AddListener(BtnPlayTrial);

            for (int i = 0; i < Blinds.Length; i++)
            {
                // Each blind button captures its own copy of the index. The for-loop variable is
                // shared across iterations, so capturing i would make every button pass
                // Blinds.Length.
                int index = i;
                Blinds[i].onClick.AddListener(() => BtnClickSelectBlind(index));
            }
        }

        #region Button

        /// <summary>
        /// Manual spin entry. In normal mode, a balance below the blind opens a confirm dialog that
        /// opens the charging box on confirm, and no spin starts. Trial mode skips the balance
        /// check. Otherwise the running result-effect coroutine is stopped and the footer buttons
        /// are locked before RollCell runs.
        /// </summary>
        void BtnClickRoll()
        {
            if (SlotData.state_game == SlotData.STATE_GAME.NORMAL && ClientConfig.UserInfo.CASH_GOLD < SlotData.BLIND)
            {
                epic.common.ConfirmDialog popup = epic.common.ConfirmDialog.Create("Số tiền không đủ để chơi. Vui lòng nạp thêm tiền!");
                popup.SetOnDismissedListener((_confirmDialog) =>
                {
                    if (_confirmDialog.GetStatus() == epic.common.ConfirmDialog.Status.CONFIRM)
                    {
                        if (ChargingBoxInitializer.Instance)
                            ChargingBoxInitializer.Instance.ShowPopup(true);
                    }
                });
                popup.Show();

                return;
            }
            // Blocks a second spin while one is still resolving.
            if (!IsRollCell)
                return;

            if (coroutineEffectTotal != null)
                StopCoroutine(coroutineEffectTotal);

            DisableButton(false);
            RollCell();
        }

        /// <summary>
        /// Toggles between normal and trial play. Before switching, it clears highlighted lines and
        /// win animations and sets state_slot to NONE, so a leftover result coroutine sees that the
        /// state has moved on.
        /// </summary>
        void BtnPlayTrial()
        {
            SlotData.state_slot = SlotData.STATE_SLOT.NONE;
            if (coroutineEffectTotal != null)
                StopCoroutine(coroutineEffectTotal);
            _highLightEffect.HideAllLine();
            _highLightEffect.ShowEffectIDLE();
            StopAnimItemWin();
            if (SlotData.state_game == SlotData.STATE_GAME.NORMAL)
            {
                SlotData.state_game = SlotData.STATE_GAME.TRIAL;
                btnTrial.GetComponent<Image>().sprite = _atlasSlotAngryBird.sprTrialPlay;
            }
            else
            {
                SlotData.state_game = SlotData.STATE_GAME.NORMAL;
                btnTrial.GetComponent<Image>().sprite = _atlasSlotAngryBird.sprStopTrial;
            }
        }

        /// <summary>
        /// Shared spin starter used by the roll button, auto mode, speed-up and auto chaining. It
        /// repeats the balance check because these automatic callers skip BtnClickRoll. Here a
        /// shortfall also calls StopGame, which ends auto or speed-up play.
        /// </summary>
        void RollCell()
        {
            if (SlotData.state_game == SlotData.STATE_GAME.NORMAL && ClientConfig.UserInfo.CASH_GOLD < SlotData.BLIND)
            {
                epic.common.ConfirmDialog popup = epic.common.ConfirmDialog.Create("Số tiền không đủ để chơi. Vui lòng nạp thêm tiền!");
                popup.SetOnDismissedListener((_confirmDialog) =>
                {
                    if (_confirmDialog.GetStatus() == epic.common.ConfirmDialog.Status.CONFIRM)
                    {
                        if (ChargingBoxInitializer.Instance)
                            ChargingBoxInitializer.Instance.ShowPopup(true);
                    }
                });
                popup.Show();
                StopGame();
                return;
            }
            {
                // Clearing isLoopEffect ends any jackpot celebration still looping, and the
                // previous effect coroutine and jackpot poll are stopped before the new spin.
                isLoopEffect = false;
                if (coroutineEffectTotal != null)
                    StopCoroutine(coroutineEffectTotal);
                if (coroutineRequestJackpot != null)
                    StopCoroutine(coroutineRequestJackpot);

                // One immediate jackpot request, because the poll loop stays off until IsRollCell
                // becomes true again.
                Controller.OnHandleUIEvent("RequestJackpot", new object[] { });

                if (coroutineEffectTotal != null)
                    StopCoroutine(coroutineEffectTotal); 

                // The display shows the balance minus the blind before the server answers; for
                // example, 50000 gold with a 1000 blind shows 49000 and a -1000 popup. CASH_GOLD
                // itself is not changed here; ShowResultGame later overwrites it from the result.
                if (SlotData.state_game == SlotData.STATE_GAME.NORMAL)
                {
                    txtCurMoney.text = MoneyHelper.FormatNumberAbsolute(ClientConfig.UserInfo.CASH_GOLD - SlotData.BLIND);
                    txtMoneySub.text = string.Format("-{0}", MoneyHelper.FormatNumberAbsolute(SlotData.BLIND));
                    _animText.Play("AnimTextResult", layer: 0, normalizedTime: 0);
                }
                txtWinMoney.text = string.Empty;
                SlotData.state_slot = SlotData.STATE_SLOT.SPIN;

                // Order matters: HasResponse is cleared before ResetGame starts the 7-second
                // watchdog, which checks it.
                IsRollCell = false;
                HasResponse = false;
                ResetGame();

                _highLightEffect.HideAllLine();
                _highLightEffect.ShowEffectIDLE();
                // The columns start spinning while the result is requested. In trial mode DumData
                // answers synchronously, so ShowResultGame runs inside this call.
                StartCoroutine(IERollCell());
                if (SlotData.state_game == SlotData.STATE_GAME.NORMAL)
                {
                    Controller.OnHandleUIEvent("RequestRollCell", new object[] { });
                }
                else
                {
                    DumData();
                }
            }
        }

        /// <summary>
        /// Sets the stake from the chosen entry, relabels the blind button, restarts jackpot
        /// polling and toggles the blind list closed again.
        /// </summary>
        void BtnClickSelectBlind(int index)
        {
            SlotData.BLIND = SlotData._BlindsGame[index];
            btnBlind.GetComponentInChildren<Text>().text = MoneyHelper.FormatNumberAbsolute(SlotData.BLIND);
            RequestJackpot();
            ShowListBlind(!isShowBlind);
            isShowBlind = !isShowBlind;
        }

        void BtnClickBlind()
        {
            ShowListBlind(!isShowBlind);
            isShowBlind = !isShowBlind;
        }

        /// <summary>
        /// Turning auto on locks the footer and speed-up, then starts a spin unless one is already
        /// running; in that case HighLightResult sees AUTO and chains the next spin. Turning auto
        /// off during a spin only changes the state, and HighLightResult re-enables the buttons
        /// when the result finishes.
        /// </summary>
        void BtnClickAuto()
        {
            if (SlotData.state_auto == SlotData.SATE_AUTO.NONE)
            {
                SlotData.state_auto = SlotData.SATE_AUTO.AUTO;
                DisableButton(false);
                UIUtils.Enable(btnSpeedUp, false);
                btnAuto.GetComponent<Image>().sprite = _atlasSlotAngryBird.sprStopAuto;
                if (SlotData.state_slot == SlotData.STATE_SLOT.SPIN)
                    return;
                else
                    RollCell();
            }
            else
            {
                SlotData.state_auto = SlotData.SATE_AUTO.NONE;
                btnAuto.GetComponent<Image>().sprite = _atlasSlotAngryBird.sprAuto;
                if (SlotData.state_slot == SlotData.STATE_SLOT.SPIN)
                    return;
                DisableButton(true);
                UIUtils.Enable(btnSpeedUp, true);
            }
        }

        /// <summary>
        /// The argument is the enabled state: false locks roll, blind, back and trial together.
        /// </summary>
        void DisableButton(bool isEnable)
        {
            UIUtils.Enable(btnRoll, isEnable);
            UIUtils.Enable(btnBlind, isEnable);
            UIUtils.Enable(btnBack, isEnable);
            UIUtils.Enable(btnTrial, isEnable);
        }

        /// <summary>
        /// Speed-up also toggles auto play, so switching it on from idle sets AUTO and starts
        /// spinning with the shorter delays, and the auto button stays locked while it is on.
        /// During a spin only the flags change, and the next result decides what follows.
        /// </summary>
        void BtnClickSpeedUp()
        {
            SlotData.state_auto = SlotData.state_auto == SlotData.SATE_AUTO.NONE ? SlotData.SATE_AUTO.AUTO : SlotData.SATE_AUTO.NONE;
            SlotData.isSpeedUp = !SlotData.isSpeedUp;
            btnSpeedUp.GetComponent<Image>().sprite = SlotData.isSpeedUp ? _atlasSlotAngryBird.sprStopSpeed : _atlasSlotAngryBird.sprSpeedUp;
            UIUtils.Enable(btnAuto, !SlotData.isSpeedUp);

            if (SlotData.state_slot == SlotData.STATE_SLOT.SPIN)
                return;

            DisableButton(!SlotData.isSpeedUp);
            if (SlotData.state_auto == SlotData.SATE_AUTO.AUTO)
                RollCell();
        }

        /// <summary>
        /// Tells the server the player is leaving, then shows the loading overlay until the home
        /// scene finishes loading.
        /// </summary>
        void GoToHome()
        {
            controller.Request_OutGameSLT7();
            Static.Instance.ShowLoading(true);
            LoadAssetBundle.LoadScene(AssetBundles.TagAssetBundle.Tag_Scene.TAG_SCENE_HOME,
                AssetBundles.TagAssetBundle.SceneName.HOME_SCENE,
                () =>
                {
                    Static.Instance.ShowLoading(false);
                });
        }

        /// <summary>
        /// Loads the help prefab from the asset bundle only on first use. The instance is named
        /// PanelHelp under Feautures, so later clicks find it, reactivate it and reopen it without
        /// loading again.
        /// </summary>
        void BtnHelpClick()
        {
            if (parentFeautures.Find("PanelHelp") == null)
            {
                LoadAssetBundle.LoadPrefab(AssetBundles.TagAssetBundle.Tag_Prefab.TAG_PREFAB_ANGRYBIRD, "PanelHelp",
               (GameObject help) =>
               {
                   help.transform.SetParent(parentFeautures);
                   help.transform.localScale = Vector3.one;
                   help.transform.localPosition = Vector3.zero;
                   help.name = "PanelHelp";
                   help.GetComponent<HelpSlotAngryBirdView>().OpenHelp(true);
               });
            }
            else
            {
                parentFeautures.Find("PanelHelp").gameObject.SetActive(true);
                parentFeautures.Find("PanelHelp").GetComponent<HelpSlotAngryBirdView>().OpenHelp(true);
            }
        }

        /// <summary>
        /// Flips the menu's open flag. The music and sound icons are refreshed from ClientConfig on
        /// each open so they match settings changed elsewhere.
        /// </summary>
        void BtnClickSetting()
        {
            isOpenMenuOption = !isOpenMenuOption;
            if (isOpenMenuOption)
            {
                btnMusic.GetComponent<Image>().sprite = ClientConfig.Sound.ENABLE_BGSOUND ? _atlasSlotAngryBird.sprEnableMusic : _atlasSlotAngryBird.sprDisableMusic;
                btnSound.GetComponent<Image>().sprite = ClientConfig.Sound.ENABLE ? _atlasSlotAngryBird.sprEnableSound : _atlasSlotAngryBird.sprDisableSound;
                _animMenuOption.Play("EffectMenuOption", layer: 0, normalizedTime: 0);
            }
            else
            {
                _animMenuOption.Play("EffectCloseMenuOption", layer: 0, normalizedTime: 0);
            }
        }

        void BtnClickMusic()
        {
        }

        /// <summary>
        /// Flips the global sound setting and updates its icon to match.
        /// </summary>
        void BtnClickSound()
        {
            ClientConfig.Sound.ENABLE = !ClientConfig.Sound.ENABLE;
            btnSound.GetComponent<Image>().sprite = ClientConfig.Sound.ENABLE ? _atlasSlotAngryBird.sprEnableSound : _atlasSlotAngryBird.sprDisableSound;
        }

        /// <summary>
        /// Same lazy-load pattern as the help panel, applied to the history panel.
        /// </summary>
        void BtnClickNote()
        {
            if (parentFeautures.Find("PanelHistory") == null)
            {
                LoadAssetBundle.LoadPrefab(AssetBundles.TagAssetBundle.Tag_Prefab.TAG_PREFAB_ANGRYBIRD, "PanelHistory",
               (GameObject history) =>
               {
                   history.transform.SetParent(parentFeautures);
                   history.transform.localScale = Vector3.one;
                   history.transform.localPosition = Vector3.zero;
                   history.name = "PanelHistory";
                   history.GetComponent<HistorySlotAngrybirdView>().OpenHistory();
               });
            }
            else
            {
                parentFeautures.Find("PanelHistory").gameObject.SetActive(true);
                parentFeautures.Find("PanelHistory").GetComponent<HistorySlotAngrybirdView>().OpenHistory();
            }
        }

        /// <summary>
        /// Same lazy-load pattern for the top-players panel, which is opened with the SLOT3 key
        /// each time.
        /// </summary>
        void BtnClickTop()
        {
            if (parentFeautures.Find("PanelRichestMan") == null)
            {
                LoadAssetBundle.LoadPrefab(AssetBundles.TagAssetBundle.Tag_Prefab.TAG_PREFAB_ANGRYBIRD, "PanelRichestMan",
               (GameObject history) =>
               {
                   history.transform.SetParent(parentFeautures);
                   history.transform.localScale = Vector3.one;
                   history.transform.localPosition = Vector3.zero;
                   history.name = "PanelRichestMan";
                   history.GetComponent<RichestManViewScript>().OpenRichestMan("SLOT3");
               });
            }
            else
            {
                parentFeautures.Find("PanelRichestMan").gameObject.SetActive(true);
                parentFeautures.Find("PanelRichestMan").GetComponent<RichestManViewScript>().OpenRichestMan("SLOT3");
            }
        }

        #endregion Button

        #region Animation UI

        /// <summary>
        /// Scales every blind button up over 0.3 s with an overshoot, or down to zero over 0.15 s;
        /// callers keep isShowBlind in step with this.
        /// </summary>
        private void ShowListBlind(bool isShow)
        {
            for (int i = 0; i < Blinds.Length; i++)
            {
                Blinds[i].transform.DOScale(isShow ? Vector3.one : Vector3.zero, isShow ? .3f : .15f)
                    .SetEase(isShow ? Ease.OutBack : Ease.InBack);
            }
        }

        #endregion Animation UI

        #endregion Function

        #region Core

        /// <summary>
        /// Builds trial results locally and feeds one through ShowResultGame as if it came from the
        /// server. Every amount is scaled by BLIND / 100 with integer division: a 1000 blind gives
        /// a factor of 10, so the first entry's total of 340 becomes 3400. A blind under 100 gives
        /// a factor of 0, and every amount becomes 0.
        /// </summary>
        void DumData()
        {
            int index = SlotData.BLIND / 100;
            SlotData.dataTrials = new DataTrial[]{
                new DataTrial(0,340*index,new long[]{100*index,100*index,35*index,35*index,35*index,35*index},new byte[]{4,6,8,9,17,18},
                new byte[][]{new byte[]{6,3,5},new byte[]{5,2,3},new byte[]{2,3,6}},
                new byte[][]{new byte[]{0,0,3},new byte[]{5,0,0}}),

                new DataTrial(1,1075*index,new long[]{175*index,500*index,50*index,175*index,175*index},new byte[]{13,17,18,22,25},
                new byte[][]{new byte[]{5,6,3},new byte[]{5,3,6},new byte[]{6,2,4}},
                new byte[][]{new byte[]{0,5,0},new byte[]{3,0,3}}),

                new DataTrial(1,1225*index,new long[]{500*index,175*index,500*index,50*index},new byte[]{5,21,23,25},
                new byte[][]{new byte[]{2,5,6},new byte[]{3,2,4},new byte[]{4,2,3}},
                new byte[][]{new byte[]{0,5,0},new byte[]{3,0,3}}),

                new DataTrial(1,1725*index,new long[]{500*index,500*index,175*index,500*index,50*index},new byte[]{7,8,22,26,27},
                new byte[][]{new byte[]{2,5,6},new byte[]{5,3,6},new byte[]{6,2,4}},
                new byte[][]{new byte[]{0,5,0},new byte[]{3,0,3}}),

                new DataTrial(2,6500*index,new long[]{875 * index,250 * index,2500 * index,875 * index,250 * index,875 * index,875 * index},new byte[]{12,13,14,15,16,21,24},
                new byte[][]{new byte[]{5,6,3},new byte[]{3,6,4},new byte[]{4,2,3}},
                new byte[][]{new byte[]{0,5,0},new byte[]{0,5,0}}),

                new DataTrial(2,17000*index,new long[]{5000 * index,5000 * index,1750 * index,1750 * index,1750 * index,1750 * index},new byte[]{14,15,16,17,25,26},
                new byte[][]{new byte[]{5,6,3},new byte[]{5,2,3},new byte[]{3,6,2}},
                new byte[][]{new byte[]{0,10,0},new byte[]{0,5,0}}),

                new DataTrial(1,1410*index,new long[]{300*index,300*index,300*index,300*index,105*index,105*index},new byte[]{5,6,23,24,25,26},
                new byte[][]{new byte[]{2,5,6},new byte[]{5,2,3},new byte[]{3,6,2}},
                new byte[][]{new byte[]{0,3,0},new byte[]{0,0,3}}),

                new DataTrial(3,500000*index,new long[]{50000* index},new byte[]{14},
                new byte[][]{new byte[]{5,1,4},new byte[]{2,1,5},new byte[]{6,1,4}},
                new byte[][]{new byte[]{0,10,0},new byte[]{0,10,5}}),

                new DataTrial(3,535000*index,new long[]{3500* index,53500* index},new byte[]{2,16},
                new byte[][]{new byte[]{3,1,2},new byte[]{3,5,1},new byte[]{1,3,5}},
                new byte[][]{new byte[]{0,10,0},new byte[]{5,10,0}})};
            // Unity's integer Range excludes the upper bound, so this picks 0 to 8, one of the
            // nine entries above.
            var number = UnityEngine.Random.Range(0, 9);

            // Only five entries are passed. ShowResultGame reads a sixth entry, the new balance,
            // only in normal mode, and this method is reached only when state_game is not NORMAL,
            // so the stored balance stays untouched.
            ShowResultGame(new object[] { SlotData.dataTrials[number].totalmoney, SlotData.dataTrials[number].result3x3, SlotData.dataTrials[number].winLine, SlotData.dataTrials[number].wintype, SlotData.dataTrials[number].result2x3 });
        }

        #endregion Core

        #region rollcell

        /// <summary>
        /// Handles a rejected spin. It restores the real balance in place of the reduced display
        /// and calls StopGame, which halts every coroutine, so jackpot polling is restarted here.
        /// It then shows the server message from param[0].
        /// </summary>
        void ShowErrorRollCell(params object[] param)
        {
            txtCurMoney.text = MoneyHelper.FormatNumberAbsolute(ClientConfig.UserInfo.CASH_GOLD);
            StopGame();
            ClientConfig.Sound.StopSound(ClientConfig.Sound.SoundId.Slot_ItemMoving);
            RequestJackpot();

            AlertDialog alert = AlertDialog.Create((string)param[0]);
            alert.Show();
        }

        /// <summary>
        /// Entry point for a spin result, whether from the controller or from DumData. It cancels
        /// the no-response watchdog and updates the stored balance in normal mode. It then runs the
        /// reveal and the result effects as two parallel coroutines; HighLightResult is kept in
        /// coroutineEffectTotal so a new spin can stop it.
        /// </summary>
        void ShowResultGame(params object[] param)
        {
            if (coroutineResetGame != null)
                StopCoroutine(coroutineResetGame);

            long totalmoney = (long)param[0];

            byte[][] result = (byte[][])param[1];
            GameProtocol.SLT.WinLine[] winlines = (GameProtocol.SLT.WinLine[])param[2];
            byte wintype = (byte)param[3];
            byte[][] result2x3 = (byte[][])param[4];
            if (SlotData.state_game == SlotData.STATE_GAME.NORMAL)
                ClientConfig.UserInfo.CASH_GOLD = (long)param[5];

            // Set before StopRollCell starts, so its wait loop passes at once.
            HasResponse = true;
            StartCoroutine(StopRollCell(result, result2x3));

            if (coroutineEffectTotal != null)
                StopCoroutine(coroutineEffectTotal);
            coroutineEffectTotal = StartCoroutine(HighLightResult(winlines, totalmoney, wintype));
        }

        /// <summary>
        /// param[0] is the jackpot amount, and a non-empty effect text in param[1] shows the x4
        /// marker. The counter is started toward the new value over 2 seconds, and afterwards the
        /// value is stored as START_VALUE, ready for the next update.
        /// </summary>
        private void ShowJackPot(params object[] param)
        {
            long jackpot = (long)param[0];
            var _effectText = (string)param[1];

            tranX4Jackpot.gameObject.SetActive(!string.IsNullOrEmpty(_effectText));

            txtJackpot.END_VALUE = jackpot;
            txtJackpot.DURATION = 2;
            txtJackpot.Effect();
            txtJackpot.START_VALUE = jackpot;
        }

        /// <summary>
        /// Refreshes the balance display from the stored value; the event data is not read.
        /// </summary>
        private void UpdateCashChange(params object[] param)
        {
            txtCurMoney.text = MoneyHelper.FormatNumberAbsolute(ClientConfig.UserInfo.CASH_GOLD);
        }

        /// <summary>
        /// Stops any earlier poll before starting a new one, so only one poll runs at a time.
        /// </summary>
        void RequestJackpot()
        {
            if (coroutineRequestJackpot != null)
                StopCoroutine(coroutineRequestJackpot);

            coroutineRequestJackpot = StartCoroutine(RequestJackPot());
        }

        /// <summary>
        /// Requests the jackpot right away and then every 3 real seconds while IsRollCell is true,
        /// so the loop ends by itself once a spin starts.
        /// </summary>
        IEnumerator RequestJackPot()
        {
            while (IsRollCell)
            {
                Controller.OnHandleUIEvent("RequestJackpot", new object[] { });
                yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(3.0f));
            }
        }

        /// <summary>
        /// Hides the old results and starts the spin animation on the three upper columns, 0.1 s
        /// apart. The moving sound loops until StopRollCell or StopGame stops it. The lower grid is
        /// not spun here.
        /// </summary>
        private IEnumerator IERollCell()
        {
            ClientConfig.Sound.PlayLoopSound(ClientConfig.Sound.SoundId.Slot_ItemMoving);

            for (int i = 0; i < 3; i++)
            {
                _columnResult3x3[i].HideResult();
                _columnSpin3x3[i].ShowAnimationSpin();
                yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.1f));
            }
        }

        /// <summary>
        /// Reveals the upper grid, then spins and reveals the lower grid; result[i] and
        /// result2x3[i] each need three cells for column i. At normal speed, the upper columns
        /// begin stopping about 0.75 s after the result, 0.1 s apart. The lower grid then spins for
        /// about 0.2 s plus 0.75 s before its columns stop.
        /// </summary>
        private IEnumerator StopRollCell(byte[][] result, byte[][] result2x3)
        {
            while (!HasResponse)
                yield return null;

            var timedelay = SlotData.isSpeedUp ? TIME_DELAY_SPEEDUP : TIME_DELAY_NORMAL;
            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(timedelay));
            for (int i = 0; i < 3; i++)
            {
                // All three upper results are set before any column stops, so each stop animation
                // already shows its final symbols.
                _columnResult3x3[i].ShowResultColumn(result[i][0], result[i][1], result[i][2]);
            }

            for (int i = 0; i < 3; i++)
            {
                yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.1f));
                _columnSpin3x3[i].ShowAnimationStopSpin();
                _columnResult3x3[i].ShowAnimationResult();
            }
            ClientConfig.Sound.StopSound(ClientConfig.Sound.SoundId.Slot_ItemMoving);
            ClientConfig.Sound.PlaySound(ClientConfig.Sound.SoundId.Slot_ItemMoved);

            for (int i = 0; i < 2; i++)
            {
                _columnResult2x3[i].HideResult();
                _columnSpin2x3[i].ShowAnimationSpin();
                yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.1f));
            }
            for (int i = 0; i < 2; i++)
            {
                _columnResult2x3[i].ShowResultColumn(result2x3[i][0], result2x3[i][1], result2x3[i][2]);
            }

            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(timedelay));
            for (int i = 0; i < 2; i++)
            {
                _columnSpin2x3[i].ShowAnimationStopSpin();
                _columnResult2x3[i].ShowAnimationResult();
                yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.1f));
            }
            // Cleared so the next spin's watchdog and reveal wait for a fresh result.
            HasResponse = false;
        }

        /// <summary>
        /// Runs after each result. It waits 3 s minus 0.9 (2.1 s, or 1.1 s sped up) for the reveal,
        /// sets the RESULT state, plays the total-win effect, and re-enables the controls unless
        /// auto is on. After one more short wait it exits if the state has moved on, for example to
        /// SPIN. Otherwise manual play cycles through the single lines and auto play chains the
        /// next spin.
        /// </summary>
        private IEnumerator HighLightResult(GameProtocol.SLT.WinLine[] winlines, long totalmoney, byte wintype)
        {
            var timedelay = SlotData.isSpeedUp ? TIME_DELAY_RESULT_SPEEDUP : TIME_DELAY_RESULT_NORMAL;

            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(timedelay - .9f));
            SlotData.state_slot = SlotData.STATE_SLOT.RESULT;

            yield return StartCoroutine(IEShowEffectTotal(winlines, totalmoney, wintype));
            // Spin input is accepted again from this point, even though line cycling may still
            // follow.
            IsRollCell = true;

            if (SlotData.state_auto == SlotData.SATE_AUTO.NONE)
            {
                DisableButton(true);
                UIUtils.Enable(btnSpeedUp);
                UIUtils.Enable(btnAuto);
            }

            var timedelay1 = SlotData.isSpeedUp ? TIME_DELAY_SPEEDUP : TIME_DELAY_NORMAL;

            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(timedelay1));
            if (SlotData.state_slot != SlotData.STATE_SLOT.RESULT)
                yield break;

            // The balance gain is shown only in normal play; the repeated total effects below use
            // this value.
            isShowUpdateMoney = (SlotData.state_game == SlotData.STATE_GAME.NORMAL);
            if (SlotData.state_auto == SlotData.SATE_AUTO.NONE)
            {
                SlotData.state_slot = SlotData.STATE_SLOT.DETAIL;
                yield return StartCoroutine(IEShowDetailWinLine(winlines));
                RequestJackpot();
                // A wintype of 3 replays the total effect every 3 s until a new spin leaves the
                // DETAIL state or RollCell clears isLoopEffect.
                if (wintype == 3)
                {
                    isLoopEffect = true;
                    while (SlotData.state_slot == SlotData.STATE_SLOT.DETAIL && isLoopEffect == true)
                    {
                        yield return StartCoroutine(IEShowEffectTotal(winlines, totalmoney, wintype));
                        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(3.0f));
                    }
                }
                else
                    isLoopEffect = false;
            }
            else
            {
                // In auto play, a wintype of 3 ends auto mode through BtnClickAuto; because
                // state_slot is RESULT, that call re-enables the footer. It also turns off
                // speed-up and resets its icon, then loops the total effect while the state stays
                // RESULT. Any other win type starts the next spin at once.
                if (wintype == 3)
                {
                    isLoopEffect = true;

                    BtnClickAuto();
                    UIUtils.Enable(btnAuto, true);
                    UIUtils.Enable(btnSpeedUp, true);
                    SlotData.isSpeedUp = false;
                    btnSpeedUp.GetComponent<Image>().sprite = _atlasSlotAngryBird.sprSpeedUp;
                    while (SlotData.state_slot == SlotData.STATE_SLOT.RESULT && isLoopEffect == true)
                    {
                        yield return StartCoroutine(IEShowEffectTotal(winlines, totalmoney, wintype));
                        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(3.0f));
                    }
                    RequestJackpot();
                }
                else
                {
                    isLoopEffect = false;
                    RollCell();
                }
            }

            yield return null;
        }

        private IEnumerator IERunEffectTotal(GameProtocol.SLT.WinLine[] winlines, long totalmoney, byte wintype)
        {
            yield return null;
        }

        Coroutine coroutineEffectTotal;

        /// <summary>
        /// Highlights every win line at once, then plays the effect for the win tier and credits
        /// the balance display. A total of zero or less only updates the texts and ends. A new spin
        /// (state SPIN) aborts it at either check.
        /// </summary>
        private IEnumerator IEShowEffectTotal(GameProtocol.SLT.WinLine[] winlines, long totalmoney, byte wintype)
        {
            IEnumerator iewinline = winlines.GetEnumerator();
            _highLightEffect.HideAllLine();

            if (totalmoney <= 0)
            {
                txtWinMoney.text = MoneyHelper.FormatNumberAbsolute(totalmoney);
                txtCurMoney.text = MoneyHelper.FormatNumberAbsolute(ClientConfig.UserInfo.CASH_GOLD);
                yield break;
            }

            ClientConfig.Sound.PlaySound(ClientConfig.Sound.SoundId.Slot33_win_lines);
            while (iewinline.MoveNext())
            {
                if (SlotData.state_slot == SlotData.STATE_SLOT.SPIN)
                {
                    _highLightEffect.HideAllLine();
                    yield break;
                }
                GameProtocol.SLT.WinLine winline = (GameProtocol.SLT.WinLine)iewinline.Current;
                // The highlight view takes a zero-based line number, while SlotData.Lines is
                // indexed by the raw Index; Lines[Index][i] is the value passed to column i for
                // that line.
                _highLightEffect.ShowOneLine(winline.Index - 1);
                for (int i = 0; i < 3; i++)
                {
                    var resultCell = SlotData.Lines[winline.Index][i];
                    _columnResult3x3[i].ShowAnimItemWin(resultCell);
                }
            }

            // Holds the highlighted lines for 1 s, or 0.5 s when sped up, before the tier effect.
            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(SlotData.isSpeedUp ? 0.5f : 1.0f));
            if (SlotData.state_slot == SlotData.STATE_SLOT.SPIN)
            {
                _highLightEffect.HideAllLine();
                _highLightEffect.ShowEffectIDLE();
                yield break;
            }
            // Win types outside 0 to 3 show no tier effect but still update the texts. Types 1 to
            // 3 pause for 1.5 s or 2.5 s so their effect can play.
            switch (wintype)
            {
                case 0://0: ko thang lon ; 
                    _highLightEffect.UpdateMoneyWinNomarl(totalmoney);
                    _highLightEffect.ShowEffectWinNomarl();
                    break;

                case 1://1: bigwin; 
                    ClientConfig.Sound.PlaySound(ClientConfig.Sound.SoundId.Slot33_win_mega);
                    _highLightEffect.UpdateMoneyBigWin(totalmoney);
                    _highLightEffect.ShowEffectBigWin();
                    yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1.5f));
                    break;

                case 2://2: megawin; 
                    ClientConfig.Sound.PlaySound(ClientConfig.Sound.SoundId.Slot33_win_mega);
                    _highLightEffect.UpdateMoneyMegawin(totalmoney);
                    _highLightEffect.ShowEffectMegaWin();
                    yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1.5f));
                    break;

                case 3://3: xốtlach; 
                    ClientConfig.Sound.PlaySound(ClientConfig.Sound.SoundId.Slot33_win_jackpot);
                    _highLightEffect.UpdateMoneyNoHu(totalmoney);
                    _highLightEffect.ShowEffectNoHu();
                    yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(2.5f));
                    break;
            }
            txtWinMoney.text = MoneyHelper.FormatNumberAbsolute(totalmoney);
            // IEUpdateMoney runs alongside the final wait instead of being awaited.
            if (SlotData.state_game == SlotData.STATE_GAME.NORMAL && isShowUpdateMoney)
                StartCoroutine(IEUpdateMoney(totalmoney));
            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(SlotData.isSpeedUp ? 0.5f : 1.5f));
        }

        /// <summary>
        /// Plays a +amount popup, then after 0.15 s shows the stored balance, which ShowResultGame
        /// already set from the server, so the display catches up with the win.
        /// </summary>
        private IEnumerator IEUpdateMoney(long totalmoney)//tổng tiền phần cho update thay đổi lun 
        {
            txtMoneySub.text = string.Format("+{0}", MoneyHelper.FormatNumberAbsolute(totalmoney));
            _animText.Play("AnimTextResultWin", layer: 0, normalizedTime: 0);

            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(.15f));

            txtCurMoney.text = MoneyHelper.FormatNumberAbsolute(ClientConfig.UserInfo.CASH_GOLD);
        }

        /// <summary>
        /// Shows each winning line alone with its own amount for 2 s. It stops as soon as a spin
        /// starts (IsRollCell false) or the state leaves DETAIL. The 0.01 s wait lets the cleared
        /// lines render before the next line is drawn.
        /// </summary>
        private IEnumerator IEShowDetailWinLine(GameProtocol.SLT.WinLine[] winlines)
        {
            IEnumerator iewinline = winlines.GetEnumerator();
            while (iewinline.MoveNext())
            {
                if (!IsRollCell)
                    yield break;
                StopAnimItemWin();
                _highLightEffect.HideAllLine();
                yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(.01f));
                if (SlotData.state_slot != SlotData.STATE_SLOT.DETAIL)
                    yield break;

                GameProtocol.SLT.WinLine winLine = (GameProtocol.SLT.WinLine)iewinline.Current;
                _highLightEffect.UpdateMoneyWinNomarl(winLine.WinCash);
                for (int i = 0; i < 3; i++)
                {
                    var resultCell = SlotData.Lines[winLine.Index][i];
                    _columnResult3x3[i].ShowAnimItemWin(resultCell);
                }
                _highLightEffect.ShowOneLine(winLine.Index - 1);
                ClientConfig.Sound.PlaySound(ClientConfig.Sound.SoundId.Slot33_line_win);
                _highLightEffect.UpdateMoneyWinNomarl(winLine.WinCash);
                _highLightEffect.ShowEffectWinNomarl();
                yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(2.0f));
            }
            _highLightEffect.HideAllLine();
            StopAnimItemWin();

            yield return null;
        }

        //---------------PRE RESET GAME
        Coroutine coroutineResetGame;

        /// <summary>
        /// Replaces any earlier watchdog so that only the latest spin is timed.
        /// </summary>
        void ResetGame()
        {
            if (coroutineResetGame != null)
                StopCoroutine(coroutineResetGame);

            coroutineResetGame = StartCoroutine(ResetGameWhenNotResponse());
        }

        /// <summary>
        /// Waits 7 real seconds for a result; if none has arrived, the spin is abandoned with
        /// StopGame and a connection notice is shown. ShowResultGame stops this coroutine when a
        /// result comes in time.
        /// </summary>
        IEnumerator ResetGameWhenNotResponse()
        {
            if (!HasResponse)
            {
                yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(7));
                if (!HasResponse)
                {
                    StopGame();
                    View.DialogEx.DialogExViewScript.Instance.ShowNotification("Kết nối không ổn định, Vui lòng kiểm tra lại mạng!");
                }
            }

            yield return null;
        }

        void ShowAnimItemWin()
        {
            for (int i = 0; i < 3; i++)
            {
                _columnResult3x3[i].ShowAnimItemWin(i);
            }
        }

        /// <summary>
        /// Stops the win-symbol animations on the three upper columns.
        /// </summary>
        void StopAnimItemWin()
        {
            for (int i = 0; i < 3; i++)
            {
                _columnResult3x3[i].StopAnimItemWin();
            }
        }

        /// <summary>
        /// Returns the screen to idle. StopAllCoroutines ends every coroutine on this script,
        /// including the jackpot poll and the watchdog, so callers that want polling back must call
        /// RequestJackpot. All columns are forced into their stopped state, auto and speed-up are
        /// switched off with their icons reset, and the footer controls are enabled.
        /// </summary>
        void StopGame()
        {
            StopAllCoroutines();
            if (coroutineEffectTotal != null)
                StopCoroutine(coroutineEffectTotal);
            _highLightEffect.HideAllLine();
            StopAnimItemWin();

            for (int i = 0; i < 3; i++)
            {
                _columnSpin3x3[i].ShowAnimationStopSpin();
                _columnResult3x3[i].ShowAnimationResult();
            }
            for (int i = 0; i < 2; i++)
            {
                _columnSpin2x3[i].ShowAnimationStopSpin();
                _columnResult2x3[i].ShowAnimationResult();
            }
            txtWinMoney.text = string.Empty;
            SlotData.state_slot = SlotData.STATE_SLOT.NONE;
            IsRollCell = true;
            HasResponse = false;

            SlotData.isSpeedUp = false;
            SlotData.state_auto = SlotData.SATE_AUTO.NONE;
            DisableButton(true);
            UIUtils.Enable(btnSpeedUp, true);
            btnSpeedUp.GetComponent<Image>().sprite = _atlasSlotAngryBird.sprSpeedUp;
            UIUtils.Enable(btnAuto, true);
            btnAuto.GetComponent<Image>().sprite = _atlasSlotAngryBird.sprAuto;
        }

        #endregion rollcell

        /// <summary>
        /// Lets the column views fetch symbol sprites; it forwards to the atlas, which takes the
        /// index before the image.
        /// </summary>
        public void GetSprite(Image img, int index)
        {
            _atlasSlotAngryBird.GetSprite(index, img);
        }

        /// <summary>
        /// Same forwarding for the lower 2x3 grid's symbols.
        /// </summary>
        public void GetSprite2x3(Image img, int index)
        {
            _atlasSlotAngryBird.GetSprite2X3(index, img);
        }

        /// <summary>
        /// Return home triggered by the controller, with the same steps as the back button.
        /// </summary>
        void ShowHome(params object[] param)
        {
            GoToHome();
        }

        /// <summary>
        /// Shows a notification with the text in param[0].
        /// </summary>
        void ShowNoti(params object[] param)
        {
            View.DialogEx.DialogExViewScript.Instance.ShowNotification((string)param[0]);
        }

        /// <summary>
        /// Handles the account being used on another device. It clears the local user data, loads
        /// the login scene, and shows the message in param[0] once that scene is ready.
        /// </summary>
        void OnLoginOnOtherDeviceATH0(params object[] param)
        {
            ClientConfig.UserInfo.ClearUserInfo();
            Static.Instance.ShowLoading(true);
            LoadAssetBundle.LoadScene(AssetBundles.TagAssetBundle.Tag_Scene.TAG_SCENE_LOGIN,
                AssetBundles.TagAssetBundle.SceneName.LOGIN_SCENE,
                () =>
                {
                    Static.Instance.ShowLoading(false);
                    AlertDialog alert = AlertDialog.Create((string)param[0]);
                    alert.Show();
                });
        }

        #region Response, Push

        /// <summary>
        /// On success, fills avatar slots from 1 upward with response.Players in order, slot i
        /// taking Players[i - 1]; slot 0 is the local player. With five slots and two players,
        /// slots 1 and 2 are filled, and 3 and 4 stay as ResetPlayers left them. A non-zero error
        /// code changes nothing.
        /// </summary>
        public void OnResponse_JoinGame(SLT.SLT5_Response response)
        {
            if (response.ErrorCode != 0)
            {
                return;
            }

            // list other players
            for (int i = 1; i < playersManager.GetCount(); i++)
            {
                Debug.Log("Players.Length: " + response.Players.Length);
                // Leaves a slot untouched when there are more slots than players.
                if ((i - 1 < response.Players.Length))
                {
                    SLT.SLT_Player sltPlayer = response.Players[i - 1];
                    playersManager.GetPlayerByIndex(i).SetUser(sltPlayer.UserId, sltPlayer.Avatar);
                    playersManager.GetPlayerByIndex(i).SetOnClickListener((_userId, _effectName) =>
                   {
                       if (!string.IsNullOrEmpty(_effectName))
                       {
                           controller.Request_EffectSLT6(_userId, _effectName);
                       }
                   });
                    Debug.Log("sltPlayer.Nickname: " + sltPlayer.Nickname);
                }
            }
        }

        public void OnResponse_OutGame(SLT.SLT7_Response response)
        {
        }

        /// <summary>
        /// A negative cash value clears that user's slot. Otherwise the user takes an empty slot,
        /// but only when they are not already shown and a free slot exists. Clicking their avatar
        /// then sends an effect aimed at them.
        /// </summary>
        public void OnPush_UpdateListPlayer(SLT.SLT5_Push push)
        {
            Debug.LogFormat("Handler push player UserId: {0}, Cash {1}", push.Player.UserId, push.Player.Cash);

            if (push.Player.Cash < 0)
            {
                ItemPlayer playerCheck = playersManager.FindPlayerWithUserId(push.Player.UserId);
                if (playerCheck != null)
                {
                    playerCheck.Reset();
                }
            }
            else
            {
                ItemPlayer playerCheck = playersManager.FindPlayerWithUserId(push.Player.UserId);
                ItemPlayer player = playersManager.GetEmptyPlayer();
                Debug.LogFormat("Handler push player player: {0}, playerCheck {1}", player, playerCheck);
                if (playerCheck == null && player != null)
                {
                    player.SetUser(push.Player.UserId, push.Player.Avatar);
                    player.SetOnClickListener((_userId, _effectName) =>
                    {
                        if (!string.IsNullOrEmpty(_effectName))
                        {
                            controller.Request_EffectSLT6(_userId, _effectName);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Confirms an effect the local player sent: the effect flies from slot 0 to the target's
        /// avatar over 0.5 s and runs when the move completes. An error code shows the server
        /// message instead. An unknown effect name or a target not on screen shows nothing.
        /// </summary>
        public void OnResponse_Effect(SLT.SLT6_Response response)
        {
            if (response.ErrorCode != 0)
            {
                AlertDialog alert = AlertDialog.Create(response.ErrorMsg);
                alert.Show();
                return;
            }
            ItemPlayer playerFrom = playersManager.GetPlayerByIndex(0);
            ItemPlayer playerTo = playersManager.FindPlayerWithUserId(response.ToID);

            GameObject goEffectPrefab = Static.Instance.popupEffects.FindEffectByName(response.Action);
            if (goEffectPrefab != null && playerFrom != null && playerTo != null)
            {
                GameObject goEffect = Instantiate(goEffectPrefab, playersManager.GetTransformEffects());
                goEffect.transform.localPosition = playerFrom.transform.localPosition;
                goEffect.GetComponent<InGameEffect>().PlaySound();
                goEffect.transform.DOLocalMove(playerTo.transform.localPosition, 0.5f).OnComplete(delegate ()
                {
                    goEffect.GetComponent<InGameEffect>().Run();
                });
            }
        }

        /// <summary>
        /// Same animation for an effect between any two players, pushed by the server; the sender
        /// is found by FromID instead of being slot 0.
        /// </summary>
        public void OnPush_Effect(SLT.SLT6_Push push)
        {
            ItemPlayer playerFrom = playersManager.FindPlayerWithUserId(push.FromID);
            ItemPlayer playerTo = playersManager.FindPlayerWithUserId(push.ToID);
            GameObject goEffectPrefab = Static.Instance.popupEffects.FindEffectByName(push.Action);
            if (goEffectPrefab != null && playerFrom != null && playerTo != null)
            {
                GameObject goEffect = Instantiate(goEffectPrefab, playersManager.GetTransformEffects());
                goEffect.transform.localPosition = playerFrom.transform.localPosition;
                goEffect.GetComponent<InGameEffect>().PlaySound();
                goEffect.transform.DOLocalMove(playerTo.transform.localPosition, 0.5f).OnComplete(delegate ()
                {
                    goEffect.GetComponent<InGameEffect>().Run();
                });
            }
        }

        #endregion Response, Push

        #region Base

        /// <summary>
        /// Connection failure: hides the loading overlay, abandons any spin, and asks the
        /// controller to start the network again.
        /// </summary>
        protected override void OpenRetryPopup(params object[] parameters)
        {
            base.OpenRetryPopup(parameters);
            Static.Instance.ShowLoading(false);
            StopGame();
            Controller.OnHandleUIEvent("StartNetWork", new object[] { });
        }

        /// <summary>
        /// Also resets any spin in flight when loading ends.
        /// </summary>
        protected override void HideLoadingProgress(params object[] parameters)
        {
            base.HideLoadingProgress(parameters);
            StopGame();
            Static.Instance.ShowLoading(false);
        }

        protected override void OpenLoadingProgress(params object[] parameters)
        {
            base.OpenLoadingProgress(parameters);
            Static.Instance.ShowLoading(true);
        }

        /// <summary>
        /// A reconnect abandons the current spin, because its result may never arrive.
        /// </summary>
        protected override void OpenReconnecting(params object[] parameters)
        {
            base.OpenReconnecting(parameters);
            StopGame();
            Static.Instance.ShowLoading(true);
        }

        protected override void HideReconnecting(params object[] parameters)
        {
            base.HideReconnecting(parameters);
            Static.Instance.ShowLoading(false);
        }

        /// <summary>
        /// Clears the static handle and unregisters from the broadcast receiver, so messages no
        /// longer reach this screen.
        /// </summary>
        protected override void DestroyGameScript()
        {
            base.DestroyGameScript();
            Instance = null;
            Destroy(Instance);
            BroadcastReceiver.Instance.RemoveMessenger(MessageCode.APP, this);
        }

        /// <summary>
        /// Refreshes the balance display on app cash-change messages and ignores all other
        /// messages.
        /// </summary>
        public void HandleMessage(MessageCode Code, MessageType Type, object Msg)
        {
            if (Code == MessageCode.APP && Type == MessageType.CashChanged)
            {
                txtCurMoney.text = MoneyHelper.FormatNumberAbsolute(ClientConfig.UserInfo.CASH_GOLD);
            }
        }
        #endregion Base
    }
}
