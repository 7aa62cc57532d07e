/*
 * Runs the greyhound-racing screen. It owns the betting panel, the race track with its dogs, and
 * the result panel, and switches between them as the game stage changes. GreyhoundRacingController
 * reaches the handlers registered in RegisterEventHandle through ExcuteCommand. Each handler reads
 * a params object[] by position and unboxes exact types. Input flows the other way: RequestBetting
 * and the back, chat and quick-chat buttons call Controller.OnHandleUIEvent. SetBlind picks the
 * chip values from the player's cash into curBlind, which RequestBetting indexes with chipbet; an
 * entry of -1 means betting all cash.
 */
namespace View.GamePlay.GreyhoundRacing
{
    using epic.common;
    using UnityEngine;
    using System.Collections;
    using CoreBase;
    using View.GamePlay.Slot;
    using System;
    using System.Collections.Generic;
   using UnityEngine.UI;
    using GameProtocol.RAD;
    using System.Linq;
    using DG.Tweening;
    using Spine.Unity;
    using CoUp.View;
    using AssetBundles;
    using Controller.GamePlay.GreyhoundRacing;

    public class GreyhoundRacingView : ScreenScript
    {
        /// <summary>
        /// Set in InitGameScriptInAwake after Init, so the panels have already been looked up when
        /// other code reads it.
        /// </summary>
        public static GreyhoundRacingView Instance = null;

        [SerializeField]
        private GameObject OVcamera;

        /// <summary>
        /// Public so that the controller can hand RAD10 effects to the betting panel. Init sets it.
        /// </summary>
        [System.NonSerialized]
        public GreyhoundRacingBettingViewScript _bettingView;
        GreyhoundRacingRaceTrackView _raceTrackView;
        GreyhoundRacingDogsManager _dogsManager;
        AtlasGreyhoundRacing _atlasRacingDog;
        GreyhoundRacingRacingDogResultView _racingResult;
        Image ScreenShort;

        UIButton btnBack;

        Transform parentFeautures;

        GreyhoundRacingController controller;

        /// <summary>
        /// Set while this race's result has been asked for and not yet come in.
        /// </summary>
        [System.NonSerialized]
        public bool IsReceiveResult;

        long[] Chip = { 100, 1000, 10000, 100000, -1 };

        /// <summary>
        /// Holds the chip values for each cash tier, chosen by SetBlind. Index 4 of every set is
        /// -1, which RequestBetting treats as betting all of the player's cash.
        /// </summary>
        Dictionary<int, long[]> dicChipByBlind = new Dictionary<int, long[]>
        {
            { 1, new long[5]{ 100, 1000, 10000, 100000, -1 } },
            { 2, new long[5]{ 1000, 10000, 100000, 500000, -1 } },
            { 3, new long[5]{ 2000, 10000, 500000, 1000000, -1 } },
            { 4, new long[5]{ 10000, 100000, 1000000, 5000000, -1 } },
            { 5, new long[5]{ 50000, 500000, 5000000, 10000000, -1 } },
        };

        /// <summary>
        /// Picks the tier from CASH_GOLD using the bounds 100,000, 500,000, 2,000,000 and
        /// 10,000,000. For example, 750,000 is below 2,000,000 but not below 500,000, so tier 3
        /// gives chips of 2000, 10000, 500000 and 1000000 plus all-in. Negative cash changes
        /// nothing and leaves curBlind as it was.
        /// </summary>
        void SetBlind()
        {
            if (AppConfig.ClientConfig.UserInfo.CASH_GOLD >= 0)
            {
                if (AppConfig.ClientConfig.UserInfo.CASH_GOLD < 100000)
                {
                    curBlind = dicChipByBlind[1];
                }
                else if (AppConfig.ClientConfig.UserInfo.CASH_GOLD < 500000)
                {
                    curBlind = dicChipByBlind[2];
                }
                else if (AppConfig.ClientConfig.UserInfo.CASH_GOLD < 2000000)
                {
                    curBlind = dicChipByBlind[3];
                }
                else if (AppConfig.ClientConfig.UserInfo.CASH_GOLD < 10000000)
                {
                    curBlind = dicChipByBlind[4];
                }
                else
                {
                    curBlind = dicChipByBlind[5];
                }

                // Init runs here if the betting panel has not been looked up yet, so InitChip has
                // a panel to work on.
                if (_bettingView == null)
                {
                    Init();
                }
                _bettingView.InitChip(curBlind);
            }
        }


        /// <summary>
        /// Init has to run before the handlers are registered, since every handler uses the panels
        /// that Init finds.
        /// </summary>
        protected override void InitGameScriptInAwake()
        {
            base.InitGameScriptInAwake();
            Init();
            Instance = this;
            RegisterEventHandle();
        }

        /// <summary>
        /// Looks up the child panels by fixed hierarchy paths. If a child is renamed or missing,
        /// Find returns null and the following GetComponent throws.
        /// </summary>
        void Init()
        {

            _atlasRacingDog = GetComponent<AtlasGreyhoundRacing>();
            _dogsManager = transform.Find("PanelRackTrack/Dogs").GetComponent<GreyhoundRacingDogsManager>();
            _bettingView = transform.Find("PanelBetting").GetComponent<GreyhoundRacingBettingViewScript>();
            _raceTrackView = transform.Find("PanelRackTrack").GetComponent<GreyhoundRacingRaceTrackView>();
            _racingResult = transform.Find("PanelResult").GetComponent<GreyhoundRacingRacingDogResultView>();
            ScreenShort = transform.Find("ScreenShot").GetComponent<Image>();
            btnBack = transform.Find("btnBack").GetComponent<UIButton>();

            parentFeautures = transform.Find("Feautures");

            ObjChat = transform.Find("ChatInGame").gameObject;
            btnChat = transform.Find("ChatInGame/btnChat").GetComponent<UIButton>();

            // DestroyGameScript removes this subscription.
            Base.Utils.EventManager.Instance.SubscribeTopic(Base.Utils.EventManager.SCREEN_SHORT, ScreenShortGame);
            btnBack.onClick.AddListener(BtnBackClick);                       
            btnChat.onClick.AddListener(BtnChatClick);

            camOV = OVcamera.GetComponent<Camera>();

            // The screenshot image is drawn with a grayscale material loaded from Resources. If
            // that asset is missing, the as-cast yields null.
            ScreenShort.material = Resources.Load("Material/matGrayScale") as Material;
        }

        void BtnBackClick()
        {
            // The quit request is sent before the home scene starts loading. The loading overlay
            // stays up until the scene-load callback hides it.
            Controller.OnHandleUIEvent("RequestOutGame");
            epic.common.Static.Instance.ShowLoading(true);
            LoadAssetBundle.LoadScene(AssetBundles.TagAssetBundle.Tag_Scene.TAG_SCENE_HOME, AssetBundles.TagAssetBundle.SceneName.HOME_SCENE, () =>
            {
                epic.common.Static.Instance.ShowLoading(false);
            }, 0.2f);
        }
        public void BtnHistoryClick()
        {
            // The history panel is loaded from the asset bundle only when no child with that name
            // exists yet. After that it is reactivated and reopened.
            if (parentFeautures.Find("PanelHistory") == null)
            {
                LoadAssetBundle.LoadPrefab(TagAssetBundle.Tag_Prefab.TAG_PREFAB_GREYHOUNDRACING, "PanelHistory",
                (GameObject history) =>
                {
                    history.transform.SetParent(parentFeautures);
                    history.transform.localScale = Vector3.one;
                    history.transform.localPosition = Vector3.zero;
                    // Naming the instance lets parentFeautures.Find locate it on the next click.
                    history.name = "PanelHistory";
                    history.GetComponent<GreyhoundRacingHistoryView>().OpenHistory();
                });
            }
            else
            {
                parentFeautures.Find("PanelHistory").gameObject.SetActive(true);
                parentFeautures.Find("PanelHistory").GetComponent<GreyhoundRacingHistoryView>().OpenHistory();
            }
        }
        public void BtnTopGameClick()
        {
            // Follows the same load-once-then-reuse pattern as BtnHistoryClick, keyed on the name
            // PanelRichestMan.
            if (parentFeautures.Find("PanelRichestMan") == null)
            {
                LoadAssetBundle.LoadPrefab(TagAssetBundle.Tag_Prefab.TAG_PREFAB_GREYHOUNDRACING, "PanelRichestMan",
                (GameObject history) =>
                {
                    history.transform.SetParent(parentFeautures);
                    history.transform.localScale = Vector3.one;
                    history.transform.localPosition = Vector3.zero;
                    history.name = "PanelRichestMan";
                    history.GetComponent<GreyhoundRacingRichestManViewScript>().OpenRichestMan("DOG_RACING");
                });
            }
            else
            {
                parentFeautures.Find("PanelRichestMan").gameObject.SetActive(true);
                parentFeautures.Find("PanelRichestMan").GetComponent<GreyhoundRacingRichestManViewScript>().OpenRichestMan("DOG_RACING");
            }
        }
        public void BtnHelpClick()
        {
            // Follows the same load-once-then-reuse pattern, keyed on the name PanelHelp.
            if (parentFeautures.Find("PanelHelp") == null)
            {
                LoadAssetBundle.LoadPrefab(TagAssetBundle.Tag_Prefab.TAG_PREFAB_GREYHOUNDRACING, "PanelHelp",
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

        public void BtnClickIAP()
        {
            // Uses Unity's object test, so the popup opens only while a charging box instance
            // exists.
            if (BrareVo.Home.ChargingBox.ChargingBoxInitializer.Instance)
            {
                BrareVo.Home.ChargingBox.ChargingBoxInitializer.Instance.ShowPopup(true);
            }
        }
        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();
            SetBlind();
            // index copies i so each listener sends its own button's index. A lambda capturing i
            // directly would see the loop's final value.
            for (int i = 0; i < listBtnQuickChat.Count; i++)
            {
                int index = i;
                listBtnQuickChat[i].onClick.AddListener(() => { ClickQuickChat(index); });
            }
        }
        protected override Interface.IController CreateController()
        {
            // _bettingView must already be set by Init, because the betting panel is given this
            // same controller instance.
            controller = new GreyhoundRacingController(this);
            _bettingView.controller = controller;
            return controller;
        }
        protected override void DestroyGameScript()
        {
            base.DestroyGameScript();
            // Balances the subscription made in Init.
            Base.Utils.EventManager.Instance.UnSubscribeTopic(Base.Utils.EventManager.SCREEN_SHORT, ScreenShortGame);
            Destroy(Instance);
        }

        protected override void OnReconnected(params System.Object[] parameters)
        {
            base.OnReconnected(parameters);
        }

        /// <summary>
        /// The command names the controller sends, such as ShowStateGame or PlayerBettingChip, are
        /// the names of methods registered here.
        /// </summary>
        void RegisterEventHandle()
        {
            RegisterUpdateEvent(ShowStateGame);
            RegisterUpdateEvent(UpdateResultBetting);
            RegisterUpdateEvent(UpdateResultBettingWhenEndGame);

            RegisterUpdateEvent(UpdateRacingGame);
            RegisterUpdateEvent(UpdateTotalBet);
            RegisterUpdateEvent(UpdateWinFactors);
            RegisterUpdateEvent(ShowMoneyWin);
            RegisterUpdateEvent(UpdateMoneyMyBet);
            RegisterUpdateEvent(FillBasicPlayerInfo);
            RegisterUpdateEvent(FillBasicPlayerInfoInRacing);
            RegisterUpdateEvent(UpdateCashChange);
            RegisterUpdateEvent(PlayerBettingChip);
            RegisterUpdateEvent(ShowDialog);
            RegisterUpdateEvent(StartRacingDog);
            RegisterUpdateEvent(CoutDownStartGame);
            RegisterUpdateEvent(ShowResult);
            RegisterUpdateEvent(ShowHome);
            RegisterUpdateEvent(OnLoginOnOtherDeviceATH0);
            RegisterUpdateEvent(ShowNoti);            
            RegisterUpdateEvent(ClearAllPlayerInfo);
            RegisterUpdateEvent(ClearAllPlayerInfoInRacing);
            RegisterUpdateEvent(PlayerChatInBeting);
            RegisterUpdateEvent(PlayerChatInRacing);
            RegisterUpdateEvent(OtherPlayerChatInRacing);
            RegisterUpdateEvent(RemovePlayer);
            RegisterUpdateEvent(RemovePlayerInRacing);
        }

        /// <summary>
        /// The index into curBlind that RequestBetting uses, set only through CHIP_BET. A value of
        /// 4 selects the -1 all-in entry.
        /// </summary>
        int chipbet;
        public int CHIP_BET
        {
            set
            {
                chipbet = value;
            }
        }


        /// <summary>
        /// param[0] must be a boxed byte, and param[1], where it is read, a boxed long. A different
        /// type throws, and like any error here it only logs the stack trace.
        /// </summary>
        void ShowStateGame(params object[] param)
        {
            try
            {
                byte state = (byte)param[0];
                // The loading overlay shows only in stage 0; every other stage hides it.
                epic.common.Static.Instance.ShowLoading(state == 0 ? true : false);
                // Stage 0 hides all three panels and stage 2 opens betting with a countdown.
                // Stages 1 and 3 show the track, stage 4 shows the result panel, and stage 5 keeps
                // the betting panel with its not-bet overlay and a countdown. Any other value only
                // updates the overlay.
                switch (state)
                {
                    case 0: 
                        inGameEffect.PlayIsAboutInStart(() =>
                        {
                            inGameEffect.PlayIdle();
                        });
                        _bettingView.gameObject.SetActive(false);
                        _raceTrackView.gameObject.SetActive(false);
                        _racingResult.gameObject.SetActive(false);
                        break;
                    case 2:
                        inGameEffect.PlayStartBet(() =>
                        {
                            inGameEffect.PlayIdle();
                        });
                        AppConfig.ClientConfig.Sound.StopBackgroundSound();
                        AppConfig.ClientConfig.Sound.PlayLoopSound(AppConfig.ClientConfig.Sound.SoundId.DuaCho_background_bet);
                        // Back from another stage, a new round starts: the last round's chips
                        // leave the doors.
                        bool isNewRound = !_bettingView.gameObject.activeSelf;
                        _bettingView.gameObject.SetActive(true);
                        if (isNewRound)
                            _bettingView.ResetChipInDoorBets();
                        _bettingView.ShowObjNotBetFullTime(false);
                        _raceTrackView.gameObject.SetActive(false);
                        _racingResult.gameObject.SetActive(false);
                        long timeBet = (long)param[1];
                        _bettingView.UpdateCountTime(timeBet, true);
                        break;
                    case 1:
                    case 3:
                        AppConfig.ClientConfig.Sound.StopBackgroundSound();
                       AppConfig.ClientConfig.Sound.PlayLoopSound(AppConfig.ClientConfig.Sound.SoundId.DuaCho_background_racing);
                        _raceTrackView.gameObject.SetActive(true);
                        // Stage 1 resets the track to time 20 and resets its background, while
                        // stage 3 leaves the race as it is.
                        if (state == 1)
                        {
                            _raceTrackView.UpdateRacingTrack(20);
                            _raceTrackView.ResetBackground();
                        }
                        // The not-bet overlay is switched off only while the panel is still
                        // active, just before the panel itself is hidden.
                        if (_bettingView.gameObject.activeInHierarchy)
                        {
                            _bettingView.ShowObjNotBetFullTime(false);
                        }
                        _bettingView.gameObject.SetActive(false);
                        _racingResult.gameObject.SetActive(false);
                        break;
                    case 4:
                        // If the race was on screen, the track is set to time 21 before it is
                        // hidden in favour of the result panel.
                        if (_raceTrackView != null && _raceTrackView.gameObject.activeInHierarchy)
                        {
                            _raceTrackView.UpdateRacingTrack(21);
                            _raceTrackView.ResetBackground();
                        }
                        _bettingView.gameObject.SetActive(false);
                        _raceTrackView.gameObject.SetActive(false);
                        _racingResult.gameObject.SetActive(true);


                        break;
                    case 5:
                        inGameEffect.PlayBettingTimeEnd(() =>
                        {
                            inGameEffect.PlayIdle();
                        });

                        _bettingView.gameObject.SetActive(true);
                        _bettingView.ShowObjNotBetFullTime(true);
                        long timeRemain = (long)param[1];
                        _bettingView.UpdateCountTime(timeRemain, false);

                        break;
                }
            }
            catch (Exception e)
            {
                Debug.LogError("ShowStateGame: Exception: " + e.StackTrace);
            }
        }



        void UpdateResultBetting(params object[] param)
        {
            try
            {
                RacingDog[] Dogs = (RacingDog[])param[0];
                int length = Dogs.Length;

                // Fills result slots 0 to 2 with the first three dogs in array order. Fewer than
                // three dogs throws, and the error is only logged.
                for (int i = 0; i < 3; i++)
                {
                    _bettingView.ShowResult(i, Dogs[i].DogId);
                }
            }
            catch (Exception e)
            {
                Debug.LogError("UpdateResultBetting: Exception: " + e.StackTrace);
            }
        }

        void PlayerChatInBeting(params object[] param)
        {
            int doorPos = (int)param[0];
            string chat = (string)param[1];
            // The chat is dropped for this panel while the betting panel is inactive.
            if (_bettingView.gameObject.activeInHierarchy)
            {
                _bettingView.PlayerChatInRacing(doorPos, chat);
            }
        }

        void PlayerChatInRacing(params object[] param)
        {
            int doorPos = (int)param[0];
            string chat = (string)param[1];

            if (_raceTrackView.gameObject.activeInHierarchy)
            {
                _raceTrackView.PlayerChatInRacing(doorPos, chat);
            }
        }

        void OtherPlayerChatInRacing(params object[] param)
        {
            string chat = (string)param[0];
            if (_raceTrackView.gameObject.activeInHierarchy)
            {
                _raceTrackView.PlayerChatInRacing(-1, chat);
            }
        }

        void UpdateResultBettingWhenEndGame(params object[] param)
        {
            try
            {
                RacingDog[] Dogs = (RacingDog[])param[0];
                // When the first dog has segment data, ranks come from Segments[4].Position. Dogs
                // are sorted ascending, and elements 5, 4 and 3 go to slots 0, 1 and 2. For
                // positions 10, 50, 30, 60, 20 and 40 of dogs A to F, the order is A, E, C, F, B,
                // D, so D, B and F fill the slots. This path needs six dogs with at least five
                // segments each.
                if (Dogs[0].Segments.Length > 0)
                {
                    var dogByPos = Dogs.OrderBy(dog => dog.Segments[4].Position);

                    for (int i = 5; i > 2; i--)
                    {
                        byte id = (byte)dogByPos.ElementAt(i).DogId;
                        _bettingView.ShowResult(5 - i, id);
                    }
                }
                else
                {
                    for (int i = 0; i < 3; i++)
                    {
                        byte id = (byte)Dogs[i].DogId;
                        _bettingView.ShowResult(i, id);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError("UpdateResultBettingWhenEndGame: Exception: " + e.StackTrace);
            }
        }



        void UpdateRacingGame(params object[] param)
        {
            try
            {
                RacingDog[] Dogs = (RacingDog[])param[0];
                long time = (long)param[1];
                _raceTrackView.UpdateRacingTrack(time);
                _raceTrackView.ResetBackground();
                // Places each of the first six dogs, found by DogId, from its segments, position
                // and current segment, then recomputes the ranking. Fewer than six dogs throws,
                // and the error is only logged.
                for (int i = 0; i < 6; i++)
                {
                    _dogsManager.GetDog(Dogs[i].DogId).SetPos(Dogs[i].Segments, Dogs[i].Position, Dogs[i].CurrentSegment);
                }
                _dogsManager.ResetSetRankDog(Dogs);
            }
            catch (Exception e)
            {
                Debug.LogError("UpdateRacingGame: Exception: " + e.StackTrace);
            }
        }

        void CoutDownStartGame(params object[] param)
        {
            if (_raceTrackView != null)
            {
                _raceTrackView.CoutDownStartGame();
            }

        }

        void StartRacingDog(params object[] param)
        {
            try
            {
                RacingDog[] Dogs = (RacingDog[])param[0];
                long time = (long)param[1];
                for (int i = 0; i < 6; i++)
                {
                    // Each run is a coroutine on this MonoBehaviour, so the runs stop if this
                    // object is disabled or destroyed.
                    StartCoroutine(_dogsManager.GetDog(Dogs[i].DogId).RunDog());
                }
                _raceTrackView.RollRacingTrack();
                _raceTrackView.SlierTimeRacing(time);
                _dogsManager.UpdateRankingDog();
            }
            catch (Exception e)
            {
                Debug.LogError("StartRacingDog: Exception: " + e.StackTrace);
            }

        }

       

        void UpdateTotalBet(params object[] param)
        {
            long[] value = (long[])param[0];
            _bettingView.UpdateTotalMoney(value);
        }

        void ShowMoneyWin(params object[] param)
        {
            long value = (long)param[0];
            // After the win animation starts, SetBlind re-picks the chip tier from the current
            // CASH_GOLD.
            StartCoroutine(_bettingView.UpdateMoneyWin(value));
            SetBlind();
        }

        void UpdateWinFactors(params object[] param)
        {
            // pos must be a boxed byte, which is why the controller casts the door index.
            byte pos = (byte)param[0];
            float[] value = (float[])param[1];
            _bettingView.UpdateWinFactors(pos, value);
        }

        void UpdateMoneyMyBet(params object[] param)
        {
            long[] value = (long[])param[0];
            _bettingView.UpdatMyBets(value);
        }

        void UpdateMyMoney(params object[] param)
        {
            long betTheOldMoney = (long)param[0];
            long betNewMoney = (long)param[1];
            _bettingView.UpdateToTalMoneyOneDoor(betTheOldMoney, indexDoorBet);
        }

        void FillBasicPlayerInfo(params object[] param)
        {
            int pos = (int)param[0];
            string name = (string)param[1];
            long money = (long)param[2];
            string avatar = (string)param[3];
            long totalbeted = (long)param[4];
            // The fifth command argument is passed to the betting panel first, and the rest follow
            // in a different order from the command.
            _bettingView.FillBasicPlayerInfo(totalbeted, pos, avatar, money, name);
        }
        void FillBasicPlayerInfoInRacing(params object[] param)
        {
            int pos = (int)param[0];
            string name = (string)param[1];
            long money = (long)param[2];
            string avatar = (string)param[3];
            // money is unboxed, but the race track takes only the seat, name and avatar.
            _raceTrackView.FillBasicPlayerInfo(pos, name, avatar);
        }

        void UpdateCashChange(params object[] param)
        {
            // Reads cash from UserInfo rather than from the command, then re-picks the chip tier.
            _bettingView.UpdateMyMoney(AppConfig.ClientConfig.UserInfo.CASH_GOLD);
            SetBlind();
        }

        void PlayerBettingChip(params object[] param)
        {
            try
            {
                int pos = (int)param[0];
                byte doorPos = (byte)param[1];
                long chip = (long)param[2];
                long money = (long)param[3];
                long moneyDoor = (long)param[4];

                // Seat 0 is the local player: only its money, its bet on the door and the door
                // total are updated, with no chip animation.
                if (pos != 0)
                {
                    // An amount on this list of denominations is drawn with its chip sprite. Any
                    // other amount, such as 2500, goes through the all-in animation with the raw
                    // amount.
                    if (chip == 100 || chip == 500 || chip == 1000 || chip == 2000 || chip == 5000 || chip == 10000 || chip == 50000 || chip == 100000 || chip == 500000 || chip == 1000000 || chip == 5000000 || chip == 10000000 || chip == 1000000000)
                    {
                        // Unity's overloaded bool test skips the animation once the betting panel
                        // has been destroyed.
                        if (_bettingView)
                            StartCoroutine(_bettingView.PlayerBetChip(pos, doorPos, moneyDoor, money, _atlasRacingDog.GetSprChip(chip)));
                    }
                    else
                    {
                        if (_bettingView)
                            StartCoroutine(_bettingView.PlayerAllInChip(pos, doorPos, moneyDoor, money, chip));
                    }
                }
                else
                {
                    if (_bettingView)
                    {
                        _bettingView.UpdateMyMoney(money);
                        _bettingView.UpdateMyBetOneDoor(chip, doorPos);
                        _bettingView.UpdateToTalMoneyOneDoor(moneyDoor, doorPos);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError("PlayerBettingChip: Exception: " + e.StackTrace);
            }
        }


        void ShowDialog(params object[] param)
        {
            byte type = (byte)param[0];
            string content = (string)param[1];
            // Type 1 shows nothing; any other type opens an alert with the text.
            if (type == 1)
            {
            }
            else
            {
                epic.common.AlertDialog.Create(content).Show(epic.common.PopupViewScript.Effect.NORMAL);
            }
        }

       

        void ClearAllPlayerInfo(params object[] param)
        {
            // The clear happens only while the betting panel is active, so an inactive panel keeps
            // its player info.
            if (_bettingView.gameObject.activeInHierarchy)
            {
                _bettingView.ClearAllPlayerInfo();
            }
        }

        void RemovePlayer(params object[] param)
        {
            if (_bettingView.gameObject.activeInHierarchy)
            {
                int pos = (int)param[0];
                _bettingView.RemovePlayer(pos);
            }
        }

        void RemovePlayerInRacing(params object[] param)
        {
            if (_raceTrackView.gameObject.activeInHierarchy)
            {
                int pos = (int)param[0];
                _raceTrackView.RemovePlayer(pos);
            }

        }

        void ClearAllPlayerInfoInRacing(params object[] param)
        {
            if (_raceTrackView.gameObject.activeInHierarchy)
            {
                _raceTrackView.ClearAllPlayerInfo();
            }
        }


        void ShowResult(params object[] param)
        {
            RacingDog[] Dogs = (RacingDog[])param[0];
            _racingResult.ShowResult(Dogs);
        }
        void ShowHome(params object[] param)
        {
            GoToHome(TagAssetBundle.Tag_Scene.TAG_SCENE_HOME, TagAssetBundle.SceneName.HOME_SCENE);
        }
        void OnLoginOnOtherDeviceATH0(params object[] param)
        {
            // User info is cleared before the login scene loads. The message in param[0] is shown
            // only after the load finishes, so it appears on the login screen.
            GC.Collect();
            AppConfig.ClientConfig.UserInfo.ClearUserInfo();
            epic.common.Static.Instance.ShowLoading(true);

            LoadAssetBundle.LoadScene(TagAssetBundle.Tag_Scene.TAG_SCENE_LOGIN, TagAssetBundle.SceneName.LOGIN_SCENE, () =>
            {
                epic.common.Static.Instance.ShowLoading(false);
                epic.common.AlertDialog.Create((string)param[0]).Show(epic.common.PopupViewScript.Effect.NORMAL);
            }, 0.2f);
        }

        void ShowNoti(params object[] param)
        {
            epic.common.AlertDialog.Create((string)param[0]).Show(epic.common.PopupViewScript.Effect.NORMAL);
        }

        protected override void OpenRetryPopup(params object[] parameters)
        {
            base.OpenRetryPopup(parameters);
            // Hides the loading overlay and asks the controller to start the network. The
            // controller logs in to the lobby only if the client is neither logged in nor already
            // trying.
            Static.Instance.ShowLoading(false);
            Controller.OnHandleUIEvent("StartNetWork");
        }
        protected override void OnLoginSuccess(params object[] parameters)
        {
            base.OnLoginSuccess(parameters);
        }
        protected override void OpenReconnecting(params object[] parameters)
        {
            base.OpenReconnecting(parameters);
            Static.Instance.ShowLoading(true);
        }

        protected override void HideReconnecting(params object[] parameters)
        {
            base.HideReconnecting(parameters);
            Static.Instance.ShowLoading(false);
        }

        [SerializeField]
        GreyhoundRacingInGameEffect inGameEffect;
        Camera camOV;


        bool isOpenChat;
        

        UIButton btnChat;
        GameObject ObjChat;
        [SerializeField]
        List<UIButton> listBtnQuickChat;
        /// <summary>
        /// Slides the chat panel to x 0 to open it or to x -215 to close it, over 0.3 seconds.
        /// isOpenChat changes only when the tween completes, so a click during the slide starts the
        /// same slide again.
        /// </summary>
        void BtnChatClick()
        {
            if (!isOpenChat)
            {
                ObjChat.transform.DOLocalMoveX(0f, 0.3f).OnComplete(() =>
                {
                    isOpenChat = true;
                }).WaitForCompletion();
            }
            else
            {

                ObjChat.transform.DOLocalMoveX(-215f, 0.3f).OnComplete(() =>
                {
                    isOpenChat = false;
                }).WaitForCompletion();
            }
        }
        /// <summary>
        /// Sends the quick-chat button's label text through the controller's SendChat action. Any
        /// exception, such as a button without a Text child, is swallowed.
        /// </summary>
        void ClickQuickChat(int index)
        {
            try
            {
                Debug.Log("ClickQuickChat: " + listBtnQuickChat[index].GetComponentInChildren<Text>().text);
                Controller.OnHandleUIEvent("SendChat", listBtnQuickChat[index].GetComponentInChildren<Text>().text);
            }
            catch
            {

            }
        }

        void GoToHome(string sceneBundleName, string sceneName)
        {
            GC.Collect();
            LoadAssetBundle.LoadScene(sceneBundleName, sceneName, null, 0.2f);
        }



        bool isTimeScale;
        int counttime;
        Texture2D lastOverview;
        Sprite lastOverviewSprite;
        public void ScreenShortGame()
        {
            StartCoroutine(IEScreenShort());
        }

        IEnumerator IEScreenShort()
        {
            // The overview camera is switched on and the previous screenshot image is hidden. The
            // coroutine then waits for the end of the frame before rendering.
            camOV.gameObject.SetActive(true);
            ScreenShort.gameObject.SetActive(false);
            yield return new WaitForEndOfFrame();

            isTimeScale = true;
            counttime = 0;
            RenderTexture currentRT = RenderTexture.active;
            // ReadPixels copies from RenderTexture.active, so the camera's target texture is made
            // active and rendered into first.
            RenderTexture.active = camOV.targetTexture;
            camOV.Render();

            // The previous texture and sprite are destroyed before new ones are made, so only one
            // capture is held at a time.
            if (lastOverviewSprite != null) Destroy(lastOverviewSprite);
            if (lastOverview != null) Destroy(lastOverview);
            // The capture is screen-sized, RGB24 and without mipmaps. Apply uploads the pixels
            // that were read so the sprite can show them.
            Texture2D imageOverview = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            lastOverview = imageOverview;
            imageOverview.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            imageOverview.Apply();


            ScreenShort.gameObject.SetActive(true);
            // The sprite covers the whole texture, with its pivot at the centre.
            ScreenShort.sprite = lastOverviewSprite = Sprite.Create(imageOverview, new Rect(0.0f, 0.0f, imageOverview.width, imageOverview.height), new Vector2(0.5f, 0.5f));
        }

        int indexDoorBet;

        long[] curBlind;

        /// <summary>
        /// Stores the door index, makes sure a chip tier exists, then checks the selected chip
        /// against CASH_GOLD. For example, in tier 2 with chipbet 1 the chip is 1000: with 5000
        /// cash the chip animates to the door and 1000 is sent, but with 800 cash nothing is sent.
        /// The -1 entry passes the check for any cash of 0 or more and sends the whole balance.
        /// </summary>
        public void RequestBetting(int index)
        {
            indexDoorBet = index;
            if (curBlind == null)
            {
                SetBlind();
            }
            if (AppConfig.ClientConfig.UserInfo.CASH_GOLD >= curBlind[chipbet])
            {
                // The chip animation starts before the request goes to the controller, without
                // waiting for the server's answer.
                if (curBlind[chipbet] == -1)
                    StartCoroutine(_bettingView.MeAllIn(index, AppConfig.ClientConfig.UserInfo.CASH_GOLD));
                else
                    StartCoroutine(_bettingView.IEMoveChipToDoorBet(index, _bettingView.GetChipSelect(), Vector2.one, _atlasRacingDog.GetSprChip(curBlind[chipbet])));


                Controller.OnHandleUIEvent("RequestBetting", index, curBlind[chipbet] == -1 ? AppConfig.ClientConfig.UserInfo.CASH_GOLD : curBlind[chipbet]);

                return;
            }
            else
            {
                ShowDialog((byte)1, "Số tiền không đủ để chơi. Vui lòng nạp thêm tiền!");

                return;
            }
        }




        /// <summary>
        /// These three methods are thin wrappers over the atlas component that Init finds.
        /// </summary>
        public void GetAtlasDog(Image img, int pos)
        {
            _atlasRacingDog.GetDog(img, pos);
        }

        public void GetSprDog(Image img, int pos)
        {
            _atlasRacingDog.GetSprTopDog(img, pos);
        }

        public Sprite GetSpriteChip(long chip)
        {
            return _atlasRacingDog.GetSprChip(chip);
        }
    }
}
