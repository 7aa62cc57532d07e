/*
 * Runs a slot-machine screen whose line table spans five columns of three rows. It shows a random
 * starting grid, sends spin requests with the current bet and selected lines, and animates the
 * returned icon map one column at a time. Server replies and pushes arrive through handlers
 * registered with RegisterUpdateEvent and through public OnResponse/OnPush methods; these update
 * the balance, the jackpot, the free spin count and the other seated players. After the reels
 * stop, Spined chains the jackpot, bonus, free spin and big win stages before ShowResult
 * highlights wins and either unlocks the buttons or starts the next spin. A staticBet of zero
 * selects a trial mode that keeps a local balance and jackpot; the flags isSpinning, isAutoSpin,
 * isBoost and freeSpinCount gate every spin.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using epic.common;
using Network;
using GameProtocol;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using Broadcast;
using GameProtocol.SLF;
using View.GamePlay.Slot;
using GameProtocol.SLT;
using BrareVo.Home.ChargingBox;

namespace BrareVo.Pokemon
{
    /// <summary>
    /// Also acts as a Broadcast messenger, so HandleMessage receives app cash-change messages once
    /// Init has registered this object.
    /// </summary>
    public class PokemonScript : CoreBase.ScreenScript, Broadcast.Messenger
    {
        [Header("Top Bar")]
        [SerializeField]
        private Button btnHistory;
        [SerializeField]
        private Button btnVinhDanh;
        [SerializeField]
        private Button btnBack;
        [SerializeField]
        private Button btnGuide;
        [SerializeField]
        private Button btnOptions;
        [SerializeField]
        private Button btnSound;
        [SerializeField]
        private Button btnMusic;
        /// <summary>
        /// The animator's transform name doubles as the open or closed flag for the options panel;
        /// see BtnOptionsClicked.
        /// </summary>
        [SerializeField]
        private Animator animatorOptions;
        /// <summary>
        /// UpdateUserCash parses this text as its tween start value, so it should only ever hold a
        /// number formatted by Utils.formatNumber.
        /// </summary>
        [SerializeField]
        private Text textSoDu;
        /// <summary>
        /// UpdateTextJackpot parses this text as its tween start value in the same way.
        /// </summary>
        [SerializeField]
        private Text textJackpot;
        [Header("Bottom Bar")]
        [SerializeField]
        private Button btnLines;
        [SerializeField]
        private Button btnSpin;
        [SerializeField]
        private Button btnAutoSpin;
        [SerializeField]
        private Button btnBoost;
        /// <summary>
        /// Shows the total stake: bet times the number of selected lines.
        /// </summary>
        [SerializeField]
        private Text textTotalBet;
        [SerializeField]
        private Text textWinNow;
        [SerializeField]
        private Text textBet;
        [Header("Content")]
        [SerializeField]
        private List<PokemonColumn> columns;
        /// <summary>
        /// InitGameScriptInStart picks one of the three sets by staticBet. Icons in a spin response
        /// are 1-based indexes into the chosen set.
        /// </summary>
        [SerializeField]
        public List<Sprite> sprResultsLv1;
        [SerializeField]
        public List<Sprite> sprResultsLv2;
        [SerializeField]
        public List<Sprite> sprResultsLv3;
        /// <summary>
        /// Children are named "Line" plus a line index. _ShowLineResult finds them by that name,
        /// and StopShowResult hides all of them.
        /// </summary>
        [SerializeField]
        private Transform tfLines;
        [SerializeField]
        private Text textFreeSpin;
        [SerializeField]
        private Transform tfFreeSpin;
        [SerializeField]
        private Transform tfImageWinCash;
        [SerializeField]
        private Text textWinCash;
        /// <summary>
        /// Seat 0 is the local player. Seats 1 and up are filled from the join response and from
        /// player-list pushes.
        /// </summary>
        [SerializeField]
        private PlayersManager playersManager;
        [Header("Popup")]
        [SerializeField]
        private PokemonHistoryViewScript popupHistory;
        [SerializeField]
        private PokemonVinhDanhViewScript popupVinhDanh;
        [SerializeField]
        private PopupSelectLinesViewScript popupSelectLines;
        [SerializeField]
        private PokemonPopupGuideScript popupGuide;
        [SerializeField]
        private PokemonBonusScript bonus;
        [SerializeField]
        private PokemonFreeSpin freeSpinEffect;
        [SerializeField]
        private PokemonBigWin bigWinEffect;
        [SerializeField]
        private PokemonBigWin megaWinEffect;
        [SerializeField]
        private PokemonBigWinEffects bigWinEffects;
        [Header("Images")]
        [SerializeField]
        private Image imgEventX4;
        [Header("Sprite")]
        [SerializeField]
        private Sprite sprBtnBoost;
        [SerializeField]
        private Sprite sprBtnStopBoost;
        [SerializeField]
        private Sprite sprBtnSoundOn;
        [SerializeField]
        private Sprite sprBtnSoundOff;
        [SerializeField]
        private Sprite sprBtnMusicOn;
        [SerializeField]
        private Sprite sprBtnMusicOff;

        /// <summary>
        /// Set only by the first instance in Awake and cleared in DestroyGameScript.
        /// </summary>
        public static PokemonScript instance = null;
        /// <summary>
        /// Set before this screen starts. Zero means trial mode, and the value also chooses the
        /// sprite set.
        /// </summary>
        public static long staticBet;
        private List<Sprite> sprResults;

        /// <summary>
        /// Each coroutine handle is kept so the running copy can be stopped before a new one
        /// starts. This prevents two spin animations, line displays, timeouts or jackpot polls from
        /// overlapping.
        /// </summary>
        private Coroutine coroutineSpin;
        private Coroutine coroutineShowLine;
        private Coroutine coroutineTimeOut;
        private Coroutine coroutineUpdateJackpot;

        /// <summary>
        /// Holds the last spin result. Spined, ShowResult and _ShowLineResult read it after the
        /// reels stop. It is set to null on an error reply, which makes Spined do nothing.
        /// </summary>
        private SLF2_Response curResponseSpin;
        /// <summary>
        /// Bet per line. Every stake check and deduction multiplies it by the selected line count.
        /// </summary>
        private long bet;
        /// <summary>
        /// Free spins left. While positive, a spin reply uses one instead of charging cash, and
        /// ShowResult keeps spinning without input.
        /// </summary>
        private int freeSpinCount = 0;
        /// <summary>
        /// True from the spin tap until the result display allows another spin. BtnSpinClicked
        /// ignores taps while it is set.
        /// </summary>
        private bool isSpinning;
        private bool isAutoSpin;
        private bool isBoost;

        private PokemonController controller = null;

        /// <summary>
        /// Base delays in seconds for the reel animation. Each is multiplied by boostTimeScale when
        /// boost is on.
        /// </summary>
        private float TIME_ROLL = 0.8f;
        private float TIME_INTERVAL_ROLL = 0.15f;
        private float TIME_END_INTERVAL_ROLL = 0.35f;

        //Line BẮT ĐẦU TỪ CỘT BÊN TRÁI
        //6,7,8 TÍNH TỪ HÀNG TRÊN CÙNG
        public Dictionary<byte, byte[]> lines = new Dictionary<byte, byte[]>() {
            {1,new byte[]{ 1, 1, 1, 1, 1 } },
            {2,new byte[]{ 0, 0, 0, 0, 0 } },
            {3,new byte[]{ 2, 2, 2, 2, 2 } },
            {4,new byte[]{ 1, 1, 0, 1, 1 } },
            {5,new byte[]{ 1, 1, 2, 1, 1 } },
            {6,new byte[]{ 0, 0, 1, 0, 0 } },
            {7,new byte[]{ 2, 2, 1, 2, 2 } },
            {8,new byte[]{ 0, 2, 0, 2, 0 } },
            {9,new byte[]{ 2, 0, 2, 0, 2 } },
            {10,new byte[]{ 1, 0, 2, 0, 1 } },
            {11,new byte[]{ 2, 1, 0, 1, 2 } },
            {12,new byte[]{ 0, 1, 2, 1, 0 } },
            {13,new byte[]{ 1, 2, 1, 0, 1 } },
            {14,new byte[]{ 1, 0, 1, 2, 1 } },
            {15,new byte[]{ 2, 1, 1, 1, 2 } },
            {16,new byte[]{ 0, 1, 1, 1, 0 } },
            {17,new byte[]{ 1, 2, 2, 2, 1 } },
            {18,new byte[]{ 1, 0, 0, 0, 1 } },
            {19,new byte[]{ 2, 2, 1, 0, 0 } },
            {20,new byte[]{ 0, 0, 1, 2, 2 } }
        };

        /// <summary>
        /// Halves most spin and line-display delays under boost. For example, TIME_ROLL 0.8 s
        /// becomes 0.4 s.
        /// </summary>
        private float boostTimeScale = 0.5f;

        /// <summary>
        /// Trial-only balance. Response_TestSpinSLF2 deducts stakes from it and credits wins to it.
        /// </summary>
        private long demoUserCash = 500000L;
        /// <summary>
        /// Trial-only jackpot. It is seeded to bet*5000, grows by 5% of each trial stake, and is
        /// reset after a trial jackpot win.
        /// </summary>
        private long demoJackpotCash = 5000000L;

        public enum EBigwin
        {
            NORMAL = 0,
            BIGWIN = 1,
            MEGA_WIN = 2,
            JACKPOT = 3
        }

        /// <summary>
        /// Keeps a typed reference so the join, out-game and effect requests can call controller
        /// methods directly. Spin and jackpot requests go through the Controller property's
        /// OnHandleUIEvent instead.
        /// </summary>
        protected override Interface.IController CreateController()
        {
            controller = new PokemonController(this);
            return controller;
        }

        /// <summary>
        /// Registers the controller-started handler in Awake, before Start, so the jackpot poll is
        /// restarted whenever that event fires.
        /// </summary>
        protected override void InitGameScriptInAwake()
        {
            base.InitGameScriptInAwake();

            // A later instance never replaces the first while the first is alive.
            if (instance == null)
            {
                instance = this;
            }

            this.RegisterUpdateEvent(Response_ControllerStarted);
            this.UpdateButtonSoundAndMusic();
        }

        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();

            // Keeps the device screen from sleeping while this screen runs.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            bet = staticBet;

            // nếu chơi thử
            if (bet == 0)
            {
                // Trial mode uses a fixed bet of 10000, so the trial jackpot starts at 10000*5000
                // = 50,000,000.
                bet = 10000;
                demoJackpotCash = bet * 5000;
                UpdateTextJackpot(demoJackpotCash);
            }

            // Switches on staticBet rather than bet. Trial mode (0) therefore falls to the Lv3
            // set. For example, 100 gives Lv1, 1000 gives Lv2, and any other value gives Lv3.
            switch (staticBet)
            {
                case 100:
                    this.sprResults = this.sprResultsLv1;
                    break;
                case 1000:
                    this.sprResults = this.sprResultsLv2;
                    break;
                default:
                    this.sprResults = this.sprResultsLv3;
                    break;
            }

            // Started after sprResults is chosen, because Init indexes sprResults to build the
            // first grid.
            StartCoroutine(Init());

            this.AddButtonListener();

            // Each handler is registered once per screen start. A handler assumes its params carry
            // the payload types it casts to.
            this.RegisterUpdateEvent(ChangedLines);
            this.RegisterUpdateEvent(Response_ChangeBet);
            this.RegisterUpdateEvent(Response_SpinSLF2);
            this.RegisterUpdateEvent(Response_TestSpinSLF2);
            this.RegisterUpdateEvent(Response_UpdateJackpotSLT0);
            this.RegisterUpdateEvent(Push_ATH0);
            this.RegisterUpdateEvent(Push_ACC5);
            this.RegisterUpdateEvent(ResetGame);

            // Restarts the jackpot poll, stopping any copy already started by
            // Response_ControllerStarted.
            if (coroutineUpdateJackpot != null)
            {
                this.StopCoroutine(coroutineUpdateJackpot);
            }
            coroutineUpdateJackpot = StartCoroutine(_UpdateJackpot());

            // OnResponse_JoinGame handles the reply and seats the other players.
            this.controller.Request_JoinGameSLF4();
            playersManager.ResetPlayers();
            // The local seat's click sends an effect request only when an effect name was chosen.
            playersManager.GetPlayerByIndex(0).SetOnClickListener((long _userId, string _effectName) =>
            {
                if (!string.IsNullOrEmpty(_effectName))
                {
                    this.controller.Request_EffectSLF5(_userId, _effectName);
                }
            });
        }

        /// <summary>
        /// Clears the static instance and removes the broadcast messenger that Init added.
        /// </summary>
        protected override void DestroyGameScript()
        {
            base.DestroyGameScript();
            instance = null;
            BroadcastReceiver.Instance.RemoveMessenger(MessageCode.APP, this);
        }

        /// <summary>
        /// Fills the bet and line labels and the balance, shows a random starting grid, and
        /// subscribes to broadcasts. After one real-time second it starts the background music
        /// loop.
        /// </summary>
        private IEnumerator Init()
        {
            // Writes the selected line count into the child "Text" label of the lines button.
            btnLines.transform.Find("Text").GetComponent<Text>().text = (string.Empty + popupSelectLines.GetLinesSelected().Length);
            textTotalBet.text = Utils.formatNumber(bet * popupSelectLines.GetLinesSelected().Length);
            textBet.text = Utils.formatNumber(bet);
            // Trial mode shows the local 500000 balance instead of the account's gold.
            var userCash = staticBet > 0 ? AppConfig.ClientConfig.UserInfo.CASH_GOLD : demoUserCash;
            UpdateUserCash(userCash);

            // A 5x3 grid of random 0-based sprite indexes, used only for display before the first
            // spin. map[i, r] is column i, row r.
            int[,] map = new int[,] {
                {
                    UnityEngine.Random.Range(0, sprResults.Count),
                    UnityEngine.Random.Range(0, sprResults.Count),
                    UnityEngine.Random.Range(0, sprResults.Count)
                },
                {
                    UnityEngine.Random.Range(0, sprResults.Count),
                    UnityEngine.Random.Range(0, sprResults.Count),
                    UnityEngine.Random.Range(0, sprResults.Count)
                },
                {
                    UnityEngine.Random.Range(0, sprResults.Count),
                    UnityEngine.Random.Range(0, sprResults.Count),
                    UnityEngine.Random.Range(0, sprResults.Count)
                },
                {
                    UnityEngine.Random.Range(0, sprResults.Count),
                    UnityEngine.Random.Range(0, sprResults.Count),
                    UnityEngine.Random.Range(0, sprResults.Count)
                },
                {
                    UnityEngine.Random.Range(0, sprResults.Count),
                    UnityEngine.Random.Range(0, sprResults.Count),
                    UnityEngine.Random.Range(0, sprResults.Count)
                }
            };

            // Assumes columns.Count is at most 5, the first dimension of map.
            for (var i = 0; i < columns.Count; i++)
            {
                columns[i].SetResult(new Sprite[] {
                    sprResults[map[i, 0]],
                    sprResults[map[i, 1]],
                    sprResults[map[i, 2]]
                });
            }

            // Registered here rather than in Awake, and removed in DestroyGameScript.
            Broadcast.BroadcastReceiver.Instance.AddMessenger(MessageCode.APP, this);

            // Real-time wait, so it is unaffected by Time.timeScale.
            yield return new WaitForSecondsRealtime(1f);
            AppConfig.ClientConfig.Sound.PlayLoopSound(AppConfig.ClientConfig.Sound.SoundId.Background_Pokemon);
        }

        private void AddButtonListener()
        {
            btnBack.onClick.AddListener(BtnBackClicked);
            btnHistory.onClick.AddListener(BtnHistoryClicked);
            btnVinhDanh.onClick.AddListener(BtnVinhDanhClicked);
            btnLines.onClick.AddListener(BtnLinesClicked);
            btnSpin.onClick.AddListener(BtnSpinClicked);
            btnAutoSpin.onClick.AddListener(BtnAutoSpinClicked);
            btnBoost.onClick.AddListener(BtnBoostClicked);
            btnGuide.onClick.AddListener(BtnGuideClicked);
            btnOptions.onClick.AddListener(BtnOptionsClicked);
            btnSound.onClick.AddListener(BtnSoundClicked);
            btnMusic.onClick.AddListener(BtnMusicClicked);
        }

        /// <summary>
        /// Toggles only spin, lines and back. Auto spin and boost are enabled and disabled by their
        /// own handlers and by ResetGame.
        /// </summary>
        private void AllButtonInteractable(bool interactable)
        {
            btnSpin.interactable = interactable;
            btnLines.interactable = interactable;
            // nếu là chế độ chơi thử thì luôn có nút back
            if (staticBet == 0)
            {
                btnBack.interactable = true;
            }
            else
            {
                btnBack.interactable = interactable;
            }
        }

        /// <summary>
        /// Tells the server the player is leaving, shows the loading overlay and loads the lobby
        /// scene. The overlay is hidden in the scene-loaded callback.
        /// </summary>
        private void BtnBackClicked()
        {
            this.controller.Request_OutGameSLF6();
            epic.common.Static.Instance.ShowLoading(true);
            LoadAssetBundle.LoadScene(AssetBundles.TagAssetBundle.Tag_Scene.TAG_SCENE_POKEMONLOBBY, AssetBundles.TagAssetBundle.SceneName.POKEMONLOBBY_SCENE, () =>
            {
                epic.common.Static.Instance.ShowLoading(false);
            });
        }

        private void BtnHistoryClicked()
        {
            popupHistory.Show(true);
        }

        private void BtnVinhDanhClicked()
        {
            popupVinhDanh.Show(true);
        }

        /// <summary>
        /// Line selection is refused in trial mode, so trial spins always use the popup's default
        /// selection.
        /// </summary>
        private void BtnLinesClicked()
        {
            if (staticBet == 0)
            {
                AlertDialog.Create("Chức năng này không có trong chế độ chơi thử.").Show();
                return;
            }
            popupSelectLines.Show(true);
        }

        /// <summary>
        /// Every spin goes through here, whether started by a tap or repeated by auto spin, boost
        /// or free spins from ShowResult. It checks funds, locks the UI, clears old line
        /// highlights, arms the timeout and sends the request; the matching response handler runs
        /// the animation.
        /// </summary>
        private void BtnSpinClicked()
        {
            // Drops taps and repeat calls while a spin is still in progress.
            if (isSpinning)
            {
                return;
            }

            // giả tất cả user thử là 500k
            var userCash = staticBet > 0 ? AppConfig.ClientConfig.UserInfo.CASH_GOLD : demoUserCash;
            // Free spins skip the funds check. For example, bet 1000 on 20 lines needs 20000, so a
            // balance of 19999 stops the spin and offers the charging popup.
            if (freeSpinCount <= 0 && (userCash < (bet * popupSelectLines.GetLinesSelected().Length)))
            {
                // Resetting here also ends auto spin and boost, so an automatic chain stops when
                // funds run out.
                ResetGame();
                var cf = ConfirmDialog.Create("Số dư không đủ, vui lòng nạp thêm.");
                cf.SetOnDismissedListener((_confirmDialog) =>
                {
                    if (_confirmDialog.GetStatus() == ConfirmDialog.Status.CONFIRM)
                    {
                        if (ChargingBoxInitializer.Instance)
                        {
                            ChargingBoxInitializer.Instance.ShowPopup(true);
                        }
                    }
                });
                cf.Show();
                return;
            }

            // The flag and the locked buttons come first so nothing can double-spin. The timeout
            // is armed before the request so that a lost reply still unlocks the screen after 15
            // seconds.
            isSpinning = true;
            AllButtonInteractable(false);
            StopShowResult();
            StartTimeOut();
            if (staticBet > 0)
            {
                // The controller gets the bet and the selected line indexes. Response_SpinSLF2
                // receives the result.
                this.Controller.OnHandleUIEvent("Request_SpinSLF2", bet, popupSelectLines.GetLinesSelected());
            }
            else
            {
                //nếu là chơi thử thêm vào jackpot 5% giá cược của user
                demoJackpotCash += (long)(bet * popupSelectLines.GetLinesSelected().Length * 0.05);
                // For example, bet 10000 on 20 lines is a 200000 stake, so the trial jackpot grows
                // by 10000. The updated jackpot is passed along with the trial request.
                UpdateTextJackpot(demoJackpotCash);
                this.Controller.OnHandleUIEvent("Request_TestSpinSLF2", bet, popupSelectLines.GetLinesSelected(), demoJackpotCash);
            }
        }

        /// <summary>
        /// Toggles auto spin and relabels the button, and disables boost while auto spin is on.
        /// When idle it spins at once. Turning auto off mid-spin lets the current spin finish;
        /// ShowResult then stops the chain.
        /// </summary>
        private void BtnAutoSpinClicked()
        {
            if (staticBet == 0)
            {
                AlertDialog.Create("Chức năng này không có trong chế độ chơi thử.").Show();
                return;
            }
            isAutoSpin = !isAutoSpin;
            var btnAutoSpinText = btnAutoSpin.transform.GetChild(0).GetComponent<Text>();
            btnAutoSpinText.text = isAutoSpin == false ? "TỰ ĐỘNG" : "DỪNG";
            btnBoost.interactable = !isAutoSpin;
            if (!isSpinning)
            {
                BtnSpinClicked();
            }
        }

        /// <summary>
        /// Toggles boost, which speeds up spins and repeats them like auto spin. The button sprite
        /// switches, and auto spin is disabled while boost is on. When idle it starts spinning at
        /// once.
        /// </summary>
        private void BtnBoostClicked()
        {
            if (staticBet == 0)
            {
                AlertDialog.Create("Chức năng này không có trong chế độ chơi thử.").Show();
                return;
            }

            isBoost = !isBoost;
            btnBoost.image.sprite = isBoost == false ? sprBtnBoost : sprBtnStopBoost;
            btnAutoSpin.interactable = !isBoost;

            if (!isSpinning)
            {
                BtnSpinClicked();
            }
        }

        private void BtnGuideClicked()
        {
            popupGuide.Show(true);
        }

        /// <summary>
        /// The open state is stored as the transform's name. Any name other than "true" counts as
        /// closed, so the first tap opens the panel.
        /// </summary>
        private void BtnOptionsClicked()
        {
            var open = animatorOptions.transform.name == "true";
            open = !open;
            animatorOptions.transform.name = open == true ? "true" : "fasle";
            animatorOptions.SetBool("Show", open);
        }

        /// <summary>
        /// Flips the global sound setting and refreshes both toggle sprites.
        /// </summary>
        private void BtnSoundClicked()
        {
            AppConfig.ClientConfig.Sound.ENABLE = !AppConfig.ClientConfig.Sound.ENABLE;
            UpdateButtonSoundAndMusic();
        }

        private void BtnMusicClicked()
        {
            AppConfig.ClientConfig.Sound.ENABLE_BGSOUND = !AppConfig.ClientConfig.Sound.ENABLE_BGSOUND;
            UpdateButtonSoundAndMusic();
        }

        /// <summary>
        /// Reads both global sound flags, so the sprites always match the settings, including the
        /// initial call from Awake.
        /// </summary>
        private void UpdateButtonSoundAndMusic()
        {
            btnSound.GetComponent<Image>().sprite = AppConfig.ClientConfig.Sound.ENABLE ? sprBtnSoundOn : sprBtnSoundOff;
            btnMusic.GetComponent<Image>().sprite = AppConfig.ClientConfig.Sound.ENABLE_BGSOUND ? sprBtnMusicOn : sprBtnMusicOff;
        }

        //EVENT
        private void ChangedLines(params object[] param)
        {
            btnLines.transform.Find("Text").GetComponent<Text>().text = (string.Empty + popupSelectLines.GetLinesSelected().Length);
            textTotalBet.text = Utils.formatNumber(bet * popupSelectLines.GetLinesSelected().Length);
        }
        #region Response
        private void Response_ChangeBet(params object[] param)
        {
            Debug.Log("Response_ChangeBet");
        }
        /// <summary>
        /// Handles a real spin reply. It stops the timeout; on an error it resets everything and
        /// shows the message. Otherwise it uses a free spin or deducts the stake locally, adopts
        /// the server balance and starts the reel animation.
        /// </summary>
        private void Response_SpinSLF2(params object[] param)
        {
            StopTimeOut();
            curResponseSpin = (SLF2_Response)param[0];
            // On an error, curResponseSpin is cleared so that any later Spined call returns at
            // once.
            if (curResponseSpin.ErrorCode != 0)
            {

                ResetGame();
                Debug.LogError("Loi roi: " + curResponseSpin.ErrorMsg);
                isAutoSpin = false;
                isBoost = false;
                isSpinning = false;
                var btnAutoSpinText = btnAutoSpin.transform.GetChild(0).GetComponent<Text>();
                btnAutoSpinText.text = "TỰ ĐỘNG";
                btnBoost.image.sprite = sprBtnBoost;

                btnAutoSpin.interactable = true;
                btnBoost.interactable = true;
                AllButtonInteractable(true);
                AlertDialog.Create(curResponseSpin.ErrorMsg).Show();
                curResponseSpin = null;
                return;
            };

            // A free spin costs nothing. The free spin label hides once the count reaches zero.
            if (freeSpinCount > 0)
            {
                freeSpinCount--;
                textFreeSpin.text = string.Format("Lượt quay miễn phí: {0}", Utils.formatNumber(freeSpinCount));
                if (freeSpinCount == 0)
                {
                    tfFreeSpin.gameObject.SetActive(false);
                }
            }
            else
            {
                // The stake is deducted locally, clamped at zero and shown at once, so the balance
                // drops before the reels stop.
                AppConfig.ClientConfig.UserInfo.CASH_GOLD -= bet * popupSelectLines.GetLinesSelected().Length;
                if (AppConfig.ClientConfig.UserInfo.CASH_GOLD < 0)
                {
                    AppConfig.ClientConfig.UserInfo.CASH_GOLD = 0;
                }
                UpdateUserCash(AppConfig.ClientConfig.UserInfo.CASH_GOLD);
            }

            // The server balance replaces the local value but is shown only later, by ShowResult
            // or the jackpot callback, so the displayed balance includes the win only when the win
            // is revealed.
            AppConfig.ClientConfig.UserInfo.CASH_GOLD = curResponseSpin.CurrentCash;

            var map = curResponseSpin.MainSlots;
            // Stops any previous reel animation so that two never drive the columns together.
            if (coroutineSpin != null)
            {
                this.StopCoroutine(coroutineSpin);
            }
            coroutineSpin = StartCoroutine(_StartAnimateSpin(map));
        }
        /// <summary>
        /// Trial counterpart of Response_SpinSLF2. It runs the same free spin or stake logic on
        /// demoUserCash and has no error branch.
        /// </summary>
        private void Response_TestSpinSLF2(params object[] param)
        {
            StopTimeOut();
            curResponseSpin = (SLF2_Response)param[0];

            if (freeSpinCount > 0)
            {
                freeSpinCount--;
                textFreeSpin.text = string.Format("Lượt quay miễn phí: {0}", Utils.formatNumber(freeSpinCount));
                if (freeSpinCount == 0)
                {
                    tfFreeSpin.gameObject.SetActive(false);
                }
            }
            else
            {
                demoUserCash -= bet * popupSelectLines.GetLinesSelected().Length;
                if (demoUserCash < 0)
                {
                    demoUserCash = 0;
                }
                UpdateUserCash(demoUserCash);
            }

            // The win is credited immediately but displayed after the reels stop. For example,
            // 500000 minus a 200000 stake shows 300000; with WinCash 50000, ShowResult then shows
            // 350000.
            demoUserCash += curResponseSpin.WinCash;

            var map = curResponseSpin.MainSlots;
            if (coroutineSpin != null)
            {
                this.StopCoroutine(coroutineSpin);
            }
            coroutineSpin = StartCoroutine(_StartAnimateSpin(map));
        }
        /// <summary>
        /// Jackpot poll reply. It is ignored in trial mode. The event image shows whenever
        /// IconEvent is non-empty.
        /// </summary>
        private void Response_UpdateJackpotSLT0(params object[] param)
        {
            // nếu là chơi thử thì không show jackpot
            if (staticBet == 0)
            {
                return;
            }
            var response = (SLT0_Response)param[0];
            UpdateTextJackpot(response.Jackpot);
            var iconEvent = response.IconEvent;
            imgEventX4.gameObject.SetActive(!string.IsNullOrEmpty(iconEvent));
        }

        /// <summary>
        /// Restarts the 3-second jackpot poll whenever this event fires, replacing any running
        /// copy.
        /// </summary>
        private void Response_ControllerStarted(params object[] param)
        {
            if (coroutineUpdateJackpot != null)
            {
                this.StopCoroutine(coroutineUpdateJackpot);
            }
            coroutineUpdateJackpot = StartCoroutine(_UpdateJackpot());
        }

        /// <summary>
        /// Clears the user info and loads the login scene. After that scene loads, it shows the
        /// message carried in param[0].
        /// </summary>
        private void Push_ATH0(params object[] param)
        {
            AppConfig.ClientConfig.UserInfo.ClearUserInfo();
            epic.common.Static.Instance.ShowLoading(true);
            LoadAssetBundle.LoadScene(AssetBundles.TagAssetBundle.Tag_Scene.TAG_SCENE_LOGIN, AssetBundles.TagAssetBundle.SceneName.LOGIN_SCENE, () =>
            {
                epic.common.Static.Instance.ShowLoading(false);
                epic.common.AlertDialog.Create((string)param[0]).Show();
            });
        }

        /// <summary>
        /// Overwrites the gold balance with param[0], animates the display and shows the param[1]
        /// text as a notification. It is ignored in trial mode.
        /// </summary>
        private void Push_ACC5(params object[] param)
        {
            if (staticBet == 0)
            {
                return;
            }
            AppConfig.ClientConfig.UserInfo.CASH_GOLD = (long)param[0];
            UpdateUserCash(AppConfig.ClientConfig.UserInfo.CASH_GOLD);
            View.DialogEx.DialogExViewScript.Instance.ShowNotification((string)param[1]);
        }

        #endregion

        /// <summary>
        /// Seats the other players: seat i (from 1) takes Players[i-1]. For example, with 4 seats
        /// and 2 players, seats 1 and 2 are filled and seat 3 stays as ResetPlayers left it. Extra
        /// players beyond the seat count are ignored.
        /// </summary>
        public void OnResponse_JoinGame(SLF4_Response response)
        {
            if (response.ErrorCode != 0)
            {
                return;
            }
            for (int i = 1; i < playersManager.GetCount(); i++)
            {
                Debug.Log("Players.Length: " + response.Players.Length);
                if (i - 1 < response.Players.Length)
                {
                    SLF_Player player = response.Players[i - 1];
                    playersManager.GetPlayerByIndex(i).SetUser(player.UserId, player.Avatar);
                    playersManager.GetPlayerByIndex(i).SetOnClickListener((long _userId, string _effectName) =>
                    {
                        if (!string.IsNullOrEmpty(_effectName))
                        {
                            this.controller.Request_EffectSLF5(_userId, _effectName);
                        }
                    });
                    Debug.Log("sltPlayer.Nickname: " + player.Nickname);
                }
            }
        }

        public void OnResponse_OutGame(SLF6_Response response)
        {
        }

        /// <summary>
        /// Negative cash marks a player to remove, whose seat is reset if found. Otherwise the
        /// player takes the first empty seat, unless already seated or no seat is free.
        /// </summary>
        public void OnPush_UpdateListPlayer(SLF4_Push push)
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
                    player.SetOnClickListener((long _userId, string _effectName) =>
                    {
                        if (!string.IsNullOrEmpty(_effectName))
                        {
                            this.controller.Request_EffectSLF5(_userId, _effectName);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Confirms the local player's own effect. The effect prefab travels from seat 0 to the
        /// target seat in 0.5 s and then runs. Nothing is shown if the prefab or the target seat is
        /// not found.
        /// </summary>
        public void OnResponse_Effect(SLF5_Response response)
        {
            if (response.ErrorCode != 0)
            {
                AlertDialog.Create(response.ErrorMsg).Show();
                return;
            }
            var from = this.playersManager.GetPlayerByIndex(0);
            var to = this.playersManager.FindPlayerWithUserId(response.ToID);
            var goPrefabEffect = Static.Instance.popupEffects.FindEffectByName(response.Action);
            if (goPrefabEffect != null && from != null && to != null)
            {
                var goEffect = Instantiate(goPrefabEffect, playersManager.GetTransformEffects());
                goEffect.transform.localPosition = from.transform.localPosition;
                goEffect.GetComponent<InGameEffect>().PlaySound();
                goEffect.transform.DOLocalMove(to.transform.localPosition, 0.5f, false).OnComplete(() =>
                {
                    goEffect.GetComponent<InGameEffect>().Run();
                });
            }
        }
        /// <summary>
        /// Plays an effect sent between any two seated players, along the same path as
        /// OnResponse_Effect. Nothing is shown if either player is not seated.
        /// </summary>
        public void OnPush_Effect(SLF5_Push push)
        {
            var from = this.playersManager.FindPlayerWithUserId(push.FromID);
            var to = this.playersManager.FindPlayerWithUserId(push.ToID);
            var goPrefabEffect = Static.Instance.popupEffects.FindEffectByName(push.Action);
            if (goPrefabEffect != null && from != null && to != null)
            {
                var goEffect = Instantiate(goPrefabEffect, playersManager.GetTransformEffects());
                goEffect.transform.localPosition = from.transform.localPosition;
                goEffect.GetComponent<InGameEffect>().PlaySound();
                goEffect.transform.DOLocalMove(to.transform.localPosition, 0.5f, false).OnComplete(() =>
                {
                    goEffect.GetComponent<InGameEffect>().Run();
                });
            }
        }

        /// <summary>
        /// Returns the screen to idle by clearing the spin, auto and boost flags and re-enabling
        /// every button. It is called on low funds, on a timeout and as a registered event.
        /// freeSpinCount is left unchanged.
        /// </summary>
        private void ResetGame(params object[] param)
        {
            isSpinning = false;
            isAutoSpin = false;
            isBoost = false;
            var btnAutoSpinText = btnAutoSpin.transform.GetChild(0).GetComponent<Text>();
            btnAutoSpinText.text = "TỰ ĐỘNG";
            btnBoost.image.sprite = sprBtnBoost;

            btnBoost.interactable = true;
            btnAutoSpin.interactable = true;
            AllButtonInteractable(true);
        }

        /// <summary>
        /// Spins each column in turn and sets its final sprites. After TIME_ROLL it stops the
        /// columns one by one, then calls Spined. With five columns the normal total is 5×0.15 +
        /// 0.8 + 5×0.35 + 0.5 = 3.8 s; under boost it is 2.15 s.
        /// </summary>
        private IEnumerator _StartAnimateSpin(byte[][] map)
        {
            AppConfig.ClientConfig.Sound.PlaySound(AppConfig.ClientConfig.Sound.SoundId.Slot_ItemMoving);

            // Boost is read once here, so toggling it mid-spin only affects the next spin.
            float timeScale = isBoost ? boostTimeScale : 1;
            //Tạo rung trên các cột
            for (var i = 0; i < columns.Count; i++)
            {
                columns[i].Spin();
                yield return new WaitForSecondsRealtime(TIME_INTERVAL_ROLL * timeScale);
                // Server icons are 1-based, so icon 1 maps to sprResults[0]. The sprites are set
                // while the column is still spinning.
                columns[i].SetResult(new Sprite[] {
                    sprResults[map[i][0] - 1],
                    sprResults[map[i][1] - 1],
                    sprResults[map[i][2] - 1]
                });
            }

            yield return new WaitForSecondsRealtime(TIME_ROLL * timeScale);
            for (var i = 0; i < columns.Count; i++)
            {
                // Assigns the stop callback both as a field and as an argument, so each column
                // plays the stop sound when it lands.
                columns[i].onAnimShowResultEnded = ColumnShowResultEnded;
                columns[i].ShowResult(ColumnShowResultEnded);
                yield return new WaitForSecondsRealtime(TIME_END_INTERVAL_ROLL * timeScale);
            }
            // This final pause is not scaled by boost.
            yield return new WaitForSecondsRealtime(0.5f);
            Spined();
            yield return null;
        }

        /// <summary>
        /// Plays the landing sound for each column; the column index is not used.
        /// </summary>
        private void ColumnShowResultEnded(int idx)
        {
            AppConfig.ClientConfig.Sound.PlaySound(AppConfig.ClientConfig.Sound.SoundId.Slot_ItemMoved);
        }

        /// <summary>
        /// Chains the post-spin stages through callbacks. A jackpot (BigType 3) ends all auto modes
        /// and skips the line display. Otherwise the order is: bonus game if Bonus is non-empty,
        /// then the free spin award, then the big win effect, and finally ShowResult(true).
        /// </summary>
        private void Spined()
        {

            // Null after an error reply, in which case no result is shown.
            if (curResponseSpin == null)
                return;
            // IconBigwin values 4 to 7 each pick one icon-specific big win effect. Any other value
            // falls back to the big (BigType 1) or mega (BigType 2) effect, or goes straight to
            // ShowResult.
            System.Action checkBigWin = () =>
            {
                switch (curResponseSpin.IconBigwin)
                {
                    case 4:
                        AppConfig.ClientConfig.Sound.PlaySound(AppConfig.ClientConfig.Sound.SoundId.Slot_MegaWin);
                        bigWinEffects.Show(PokemonBigWinEffects.EPokemonEffect.PKM2, PokemonBigWinEffects.EBigWinType.BIGWIN, curResponseSpin.WinCash, () => { ShowResult(true); });
                        break;
                    case 5:
                        AppConfig.ClientConfig.Sound.PlaySound(AppConfig.ClientConfig.Sound.SoundId.Slot_MegaWin);
                        bigWinEffects.Show(PokemonBigWinEffects.EPokemonEffect.PKM3, PokemonBigWinEffects.EBigWinType.BIGWIN, curResponseSpin.WinCash, () => { ShowResult(true); });
                        break;
                    case 6:
                        AppConfig.ClientConfig.Sound.PlaySound(AppConfig.ClientConfig.Sound.SoundId.Slot_MegaWin);
                        bigWinEffects.Show(PokemonBigWinEffects.EPokemonEffect.PKM4, PokemonBigWinEffects.EBigWinType.BIGWIN, curResponseSpin.WinCash, () => { ShowResult(true); });
                        break;
                    case 7:
                        AppConfig.ClientConfig.Sound.PlaySound(AppConfig.ClientConfig.Sound.SoundId.Slot_MegaWin);
                        bigWinEffects.Show(PokemonBigWinEffects.EPokemonEffect.PKM5, PokemonBigWinEffects.EBigWinType.BIGWIN, curResponseSpin.WinCash, () => { ShowResult(true); });
                        break;
                    default:
                        if (curResponseSpin.BigType == 1)
                        {
                            AppConfig.ClientConfig.Sound.PlaySound(AppConfig.ClientConfig.Sound.SoundId.Slot_MegaWin);
                            bigWinEffect.Show(curResponseSpin.WinCash, () => { ShowResult(true); });
                        }
                        else if (curResponseSpin.BigType == 2)
                        {
                            AppConfig.ClientConfig.Sound.PlaySound(AppConfig.ClientConfig.Sound.SoundId.Slot_MegaWin);
                            megaWinEffect.Show(curResponseSpin.WinCash, () => { ShowResult(true); });
                        }
                        else
                        {
                            ShowResult(true);
                        }
                        break;
                }
            };
            // Adds awarded free spins to any already left. For example, 3 remaining plus an award
            // of 10 gives 13. The award effect then hands over to checkBigWin.
            System.Action actionFreeSpinBonus = () =>
            {
                if (curResponseSpin.FreeSpin > 0)
                {
                    tfFreeSpin.gameObject.SetActive(true);
                    freeSpinCount += curResponseSpin.FreeSpin;
                    textFreeSpin.text = string.Format("Lượt quay miễn phí: {0}", Utils.formatNumber(freeSpinCount));
                    freeSpinEffect.Show(curResponseSpin.FreeSpin, checkBigWin);
                }
                else
                {
                    checkBigWin();
                }
            };
            // The jackpot path unlocks everything itself and never calls ShowResult, so no lines
            // are highlighted and auto spin stops. In trial mode it also resets the trial jackpot
            // to bet*5000.
            if (curResponseSpin.BigType == 3)
            {
                bigWinEffects.Show(PokemonBigWinEffects.EPokemonEffect.PKM1, PokemonBigWinEffects.EBigWinType.JACKPOT, curResponseSpin.WinCash, () =>
                {
                    isAutoSpin = false;
                    isBoost = false;
                    isSpinning = false;
                    var btnAutoSpinText = btnAutoSpin.transform.GetChild(0).GetComponent<Text>();
                    btnAutoSpinText.text = "TỰ ĐỘNG";
                    btnBoost.image.sprite = sprBtnBoost;

                    btnAutoSpin.interactable = true;
                    btnBoost.interactable = true;
                    AllButtonInteractable(true);
                    UpdateTextWinNow(curResponseSpin.WinCash);
                    var userCash = staticBet > 0 ? AppConfig.ClientConfig.UserInfo.CASH_GOLD : demoUserCash;
                    UpdateUserCash(userCash);
                    if (staticBet == 0)
                    {
                        demoJackpotCash = bet * 5000;
                        UpdateTextJackpot(demoJackpotCash);
                    }
                });
            }
            else if (curResponseSpin.Bonus.Length > 0)
            {
                bonus.Show(curResponseSpin.Bonus, actionFreeSpinBonus);
            }
            else
            {
                actionFreeSpinBonus();
            }
        }

        /// <summary>
        /// Tweens the win label from the number it currently shows to newCash over 0.7 s (0.35 s
        /// with boost), then writes the exact final value.
        /// </summary>
        private void UpdateTextWinNow(long newCash)
        {
            long startValue = Utils.StringToLong(textWinNow.text);
            DOTween.To(() => { return startValue; }, x => startValue = x, newCash, 0.7f * (isBoost ? boostTimeScale : 1)).OnUpdate(() =>
            {
                textWinNow.text = Utils.formatNumber(startValue);
            }).OnComplete(() =>
            {
                textWinNow.text = Utils.formatNumber(newCash);
            });
        }

        /// <summary>
        /// Tweens the balance label from its current number to newCash over 0.5 s. Callers pass
        /// CASH_GOLD or demoUserCash depending on the mode.
        /// </summary>
        private void UpdateUserCash(long newCash)
        {
            long startValue = Utils.StringToLong(textSoDu.text);
            DOTween.To(() => { return startValue; }, x => startValue = x, newCash, 0.5f).OnUpdate(() =>
            {
                textSoDu.text = Utils.formatNumber(startValue);
            }).OnComplete(() =>
            {
                textSoDu.text = Utils.formatNumber(newCash);
            });
        }

        /// <summary>
        /// Tweens the jackpot label from its current number to newCash over 0.5 s.
        /// </summary>
        private void UpdateTextJackpot(long newCash)
        {
            long startValue = Utils.StringToLong(textJackpot.text);
            DOTween.To(() => { return startValue; }, x => startValue = x, newCash, 0.5f).OnUpdate(() =>
            {
                textJackpot.text = Utils.formatNumber(startValue);
            }).OnComplete(() =>
            {
                textJackpot.text = Utils.formatNumber(newCash);
            });
        }

        /// <summary>
        /// Reveals the win and balance, then runs the line display or continues straight away.
        /// cbShowedLine runs after the combined flash and unlocks only if no automatic chain is
        /// active. cbShowedLineWin runs at the end, clears isSpinning, and either unlocks or starts
        /// the next spin.
        /// </summary>
        private void ShowResult(bool showLine)
        {
            UpdateTextWinNow(curResponseSpin.WinCash);
            var userCash = staticBet > 0 ? AppConfig.ClientConfig.UserInfo.CASH_GOLD : demoUserCash;
            UpdateUserCash(userCash);

            Action cbShowedLine = () =>
            {
                // When a chain is active, isSpinning stays true here so that a tap cannot start a
                // spin before cbShowedLineWin does.
                if (!isAutoSpin && !isBoost && freeSpinCount <= 0)
                {
                    AllButtonInteractable(true);
                    isSpinning = false;
                }
            };

            Action cbShowedLineWin = () =>
            {
                // Must be cleared before BtnSpinClicked runs, because that method returns at once
                // while isSpinning is true.
                isSpinning = false;
                if (!isAutoSpin && !isBoost && freeSpinCount <= 0)
                {
                    AllButtonInteractable(true);
                }
                else
                {
                    this.BtnSpinClicked();
                }
            };

            if (showLine)
            {
                if (coroutineShowLine != null)
                {
                    this.StopCoroutine(coroutineShowLine);
                }
                coroutineShowLine = StartCoroutine(_ShowLineResult(cbShowedLine, cbShowedLineWin));
            }
            else
            {
                isSpinning = false;
                if (!isAutoSpin && !isBoost && freeSpinCount <= 0)
                {
                    AllButtonInteractable(true);
                }
                else
                {
                    this.BtnSpinClicked();
                }
            }
        }

        /// <summary>
        /// Called as each spin starts. It hides every line and the win label and stops the line
        /// display, so old highlights never overlap the new reels.
        /// </summary>
        private void StopShowResult()
        {
            for (var j = 0; j < tfLines.childCount; j++)
            {
                tfLines.GetChild(j).gameObject.SetActive(false);
            }
            tfImageWinCash.gameObject.SetActive(false);
            if (coroutineShowLine != null)
            {
                this.StopCoroutine(coroutineShowLine);
            }
        }

        /// <summary>
        /// Runs in two phases. First, all winning lines flash together with their summed cash for 1
        /// s. Then, only when no free spins remain, lines exist and boost is off, each paying line
        /// is shown in turn with its cells animated. cbShowedAllLine runs between the phases and cb
        /// runs at the end.
        /// </summary>
        private IEnumerator _ShowLineResult(Action cbShowedAllLine, Action cb = null)
        {
            float timeScale = isBoost ? boostTimeScale : 1;
            for (var j = 0; j < tfLines.childCount; j++)
            {
                tfLines.GetChild(j).gameObject.SetActive(false);
            }

            // Sums the payouts, for example lines paying 2000 and 500 give 2500. If the total is
            // zero, the first phase is skipped.
            long totalLineCash = 0;
            for (var j = 0; j < curResponseSpin.WinLines.Length; j++)
            {
                totalLineCash += curResponseSpin.WinLines[j].WinCash;
            }

            if (curResponseSpin.WinLines.Length > 0 && totalLineCash > 0)
            {
                AppConfig.ClientConfig.Sound.PlaySound(AppConfig.ClientConfig.Sound.SoundId.Slot_WinLines);
                for (var j = 0; j < curResponseSpin.WinLines.Length; j++)
                {
                    // Line index 7 looks up the child "Line7". An index with no matching child is
                    // skipped.
                    var tfLine = tfLines.Find("Line" + curResponseSpin.WinLines[j].Index);
                    if (tfLine != null)
                    {
                        tfLine.gameObject.SetActive(true);
                    }
                }
                tfImageWinCash.gameObject.SetActive(true);

                textWinCash.text = "0";
                long startValue = 0;
                DOTween.To(() => { return startValue; }, x => startValue = x, totalLineCash, 0.4f * timeScale).OnUpdate(() =>
                {
                    textWinCash.text = Utils.formatNumber(startValue);
                }).OnComplete(() =>
                {
                    textWinCash.text = Utils.formatNumber(totalLineCash);
                });

                // Holds the combined display for 1 s (0.5 s with boost), then hides it and pauses
                // 0.5 s.
                yield return new WaitForSecondsRealtime(1f * timeScale);

                for (var j = 0; j < curResponseSpin.WinLines.Length; j++)
                {
                    var tfLine = tfLines.Find("Line" + curResponseSpin.WinLines[j].Index);
                    if (tfLine != null)
                    {
                        tfLine.gameObject.SetActive(false);
                    }
                }
                tfImageWinCash.gameObject.SetActive(false);
                yield return new WaitForSecondsRealtime(0.5f * timeScale);
            }

            cbShowedAllLine();

            // Skipped while free spins remain or boost is on, so those chains move on quickly.
            // Under auto spin this loop still plays, and the next spin waits for it to finish.
            if (freeSpinCount <= 0 && curResponseSpin.WinLines.Length > 0 && !isBoost)
            {
                for (var i = 0; i < curResponseSpin.WinLines.Length; i++)
                {
                    Slot5WinLine winLine = curResponseSpin.WinLines[i];
                    var tfLine = tfLines.Find("Line" + winLine.Index);
                    if (tfLine != null && winLine.WinCash > 0)
                    {
                        AppConfig.ClientConfig.Sound.PlaySound(AppConfig.ClientConfig.Sound.SoundId.Slot_WinLine);
                        tfLine.gameObject.SetActive(true);
                        tfImageWinCash.gameObject.SetActive(true);

                        textWinCash.text = "0";
                        long startValue = 0;
                        DOTween.To(() => { return startValue; }, x => startValue = x, winLine.WinCash, 0.4f * timeScale).OnUpdate(() =>
                        {
                            textWinCash.text = Utils.formatNumber(startValue);
                        }).OnComplete(() =>
                        {
                            textWinCash.text = Utils.formatNumber(winLine.WinCash);
                        });

                        // winLine.Index must be a key from 1 to 20 in lines.
                        var line = lines[winLine.Index];
                        for (var j = 0; j < line.Length; j++)
                        {
                            if (curResponseSpin.MainSlots[j][line[j]] == winLine.Icon)
                            {
                                Animator anim = null;
                                // Row 0, 1 or 2 selects the animator on the parent of imgResult1,
                                // imgResult2 or imgResult3.
                                switch (line[j])
                                {
                                    case 0:
                                        anim = columns[j].imgResult1.transform.parent.GetComponent<Animator>();
                                        break;
                                    case 1:
                                        anim = columns[j].imgResult2.transform.parent.GetComponent<Animator>();
                                        break;
                                    case 2:
                                        anim = columns[j].imgResult3.transform.parent.GetComponent<Animator>();
                                        break;
                                    default:
                                        break;
                                }

                                if (anim != null)
                                {
                                    anim.Play("AnimItemWinEffect");
                                }
                            }
                        }

                        // Shows each line for 0.8 s, then hides it, returns its cells to the idle
                        // animation and pauses 0.2 s, both scaled by boost.
                        yield return new WaitForSecondsRealtime(0.8f * timeScale);

                        tfLine.gameObject.SetActive(false);
                        tfImageWinCash.gameObject.SetActive(false);

                        for (var j = 0; j < line.Length; j++)
                        {
                            if (curResponseSpin.MainSlots[j][line[j]] == winLine.Icon)
                            {
                                Animator anim = null;
                                switch (line[j])
                                {
                                    case 0:
                                        anim = columns[j].imgResult1.transform.parent.GetComponent<Animator>();
                                        break;
                                    case 1:
                                        anim = columns[j].imgResult2.transform.parent.GetComponent<Animator>();
                                        break;
                                    case 2:
                                        anim = columns[j].imgResult3.transform.parent.GetComponent<Animator>();
                                        break;
                                    default:
                                        break;
                                }

                                if (anim != null)
                                {
                                    anim.Play("AnimItemWinIdle");
                                }
                            }
                        }
                        yield return new WaitForSecondsRealtime(0.2f * timeScale);
                    }
                }
            }

            // cb is optional; ShowResult always passes cbShowedLineWin.
            if (cb != null)
            {
                cb();
            }

            yield return null;
        }

        /// <summary>
        /// Restarts the timeout from zero for each spin.
        /// </summary>
        private void StartTimeOut()
        {
            if (coroutineTimeOut != null)
            {
                StopCoroutine(coroutineTimeOut);
            }
            coroutineTimeOut = StartCoroutine(_StartTimeOut());
        }

        /// <summary>
        /// Called first in both spin response handlers, so a reply that arrives in time cancels the
        /// reset.
        /// </summary>
        private void StopTimeOut()
        {
            if (coroutineTimeOut != null)
            {
                StopCoroutine(coroutineTimeOut);
            }
        }

        /// <summary>
        /// If no spin reply arrives within 15 real-time seconds, ResetGame unlocks the screen and
        /// ends auto spin and boost.
        /// </summary>
        private IEnumerator _StartTimeOut()
        {
            yield return new WaitForSecondsRealtime(15f);
            ResetGame();
        }

        /// <summary>
        /// Asks for the jackpot at the current bet every 3 real-time seconds, for as long as the
        /// component runs the coroutine. Trial mode ignores the replies.
        /// </summary>
        private IEnumerator _UpdateJackpot()
        {
            while (true)
            {
                if (this.Controller != null)
                {
                    this.Controller.OnHandleUIEvent("Request_UpdateJackpotSLT0", bet);
                }
                yield return new WaitForSecondsRealtime(3f);
            }
        }

        #region OnMessage
        /// <summary>
        /// Only CashChanged messages on the APP code are handled: the balance display is redrawn
        /// from CASH_GOLD. Trial mode ignores all messages.
        /// </summary>
        public void HandleMessage(MessageCode Code, MessageType Type, object Msg)
        {
            // nếu là chơi thử thì không lắng nghe sự kiện cash change
            if (staticBet == 0)
            {
                return;
            }
            if (Code == MessageCode.APP && Type == MessageType.CashChanged)
            {
                UpdateUserCash(AppConfig.ClientConfig.UserInfo.CASH_GOLD);
            }
        }

        #endregion

        protected override void HideLoadingProgress(params object[] parameters)
        {
            base.HideLoadingProgress(parameters);
        }

        /// <summary>
        /// Also hides the global loading overlay shown by OpenReconnecting.
        /// </summary>
        protected override void HideReconnecting(params object[] parameters)
        {
            base.HideReconnecting(parameters);
            epic.common.Static.Instance.ShowLoading(false);
        }
        /// <summary>
        /// Hides the loading overlay and starts the network again when the retry popup opens.
        /// </summary>
        protected override void OpenRetryPopup(params object[] parameters)
        {
            base.OpenRetryPopup(parameters);
            epic.common.Static.Instance.ShowLoading(false);
            Network.Network.StartNetwork();
        }

        /// <summary>
        /// Shows the global loading overlay while reconnecting; HideReconnecting removes it.
        /// </summary>
        protected override void OpenReconnecting(params object[] parameters)
        {
            base.OpenReconnecting(parameters);
            epic.common.Static.Instance.ShowLoading(true);
        }

        protected override void OpenLoadingProgress(params object[] parameters)
        {
            base.OpenLoadingProgress(parameters);
        }
    }
}
