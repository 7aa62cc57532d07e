/*
 * Drives the screen of a dice-betting table. Init caches widgets by hierarchy path and wires the
 * buttons, and RegisterEvent hooks one handler per game event, each casting its object[] slots in
 * a fixed order. Bets start from RequestBetting (a chip of the current tier) or from the amount
 * input (the all-in slot) and go out as Controller.OnHandleUIEvent("RequestBetting", door,
 * amount). Chips are pooled objects tweened between seats, the dealer and the doors.
 * ConvertToSmallerCoin splits amounts into chip counts, and SetBlind picks the eight chip values
 * from the player's gold and runs again after each cash change.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;


using System;  
using epic.common;
using GameProtocol.ATH;
using GameProtocol.BSF;
using UnityEngine.Events;
using Utilites;
using UnityEngine.EventSystems;
using CoUp.View;
using CustomEventListener;
using Co;
using ObjectPool = Co.ObjectPool;
using DG.Tweening;
using View.GamePlay.Slot;
using BrareVo.Home.ChargingBox;

namespace View.GamePlay.TaiXiu
{
    /// <summary>
    /// Screen script whose Awake step caches children, registers event handlers and picks the chip
    /// tier; the static Instance lets other scripts reach the live view.
    /// </summary>
    public class TaiXiuViewScript : CoreBase.ScreenScript
    {
        /// <summary>
        /// Assigned in InitGameScriptInAwake, so it refers to the most recently awakened table
        /// view.
        /// </summary>
        public static TaiXiuViewScript Instance;

        #region Content
        /// <summary>
        /// Previous-round result images; UpdateOldResult fills them by index, so there must be at
        /// least as many as results sent.
        /// </summary>
        [SerializeField] Image[] results;
        /// <summary>
        /// Current dice faces, filled by index in OpenDices before the reveal animation runs.
        /// </summary>
        [SerializeField] Image[] dices;

        /// <summary>
        /// Parent for the effect objects instantiated in OnResponseEffect and OnPushEffect, so
        /// their local positions share the seats' pointEffect space.
        /// </summary>
        [SerializeField]
        Transform tfEffects;
        /// <summary>
        /// Amount text under the local player's seat that IETextFly shows, moves and hides after
        /// each cash change.
        /// </summary>
        Text txtFly;
        Transform tranDealer;
        /// <summary>
        /// Round clock; CountDownTime starts it and OpenDices stops it once the dice are known.
        /// </summary>
        CountTime countDown;
        /// <summary>
        /// Overlay shown while bets are closed; ShowState hides it only for state 2.
        /// </summary>
        Transform tranNoBetting;
        Transform tranNoty;


        /// <summary>
        /// Container that receives lazily loaded panels, which are later found again by their child
        /// name.
        /// </summary>
        Transform parentFeautures;
        #endregion
        #region Các Btn
        Image imgNoty;
        UIButton btnBack, btnRanking, btnHistoryBetting, btnHelp;
        Button btnIAP, btnHistory;
        #endregion
        #region Các Script
        AtlasTaiXiu _atlasTaiXiu;
        BackgroundAnimation _backgroundAnim;
        DoorBettingManager _doorbettingManager;
        TaiXiuPlayerManager _playerManager;
        DuaCho.ChipsBetManager _chipManager;
        #endregion

        #region Input Field
        [SerializeField]
        private InputField inputMoney;
        #endregion

        #region Congiguration Blind
        /// <summary>
        /// Five chip tiers of eight values each. The last value, -1, is the all-in slot:
        /// RequestBetting opens the amount input for it instead of sending a fixed chip.
        /// </summary>
        private Dictionary<int, long[]> dicChipByBlind = new Dictionary<int, long[]>()
        {
            { 1, new long[] { 100L, 500L, 1000L, 5000L, 10000L, 50000L, 100000L, -1L } },
            { 2, new long[] { 1000L, 2000L, 5000L, 10000L, 50000L, 100000L, 500000L, -1L } },
            { 3, new long[] { 2000L, 10000L, 50000L, 100000L, 500000L, 1000000L, 5000000L, -1L } },
            { 4, new long[] { 10000L, 50000L, 100000L, 500000L, 1000000L, 5000000L, 10000000L, -1L } },
            { 5, new long[] { 50000L, 100000L, 500000L, 1000000L, 5000000L, 10000000L, 50000000L, -1L } }
        };

        /// <summary>
        /// The tier chosen by SetBlind. It is indexed by chipbet, so the selected chip index must
        /// lie between 0 and 7.
        /// </summary>
        private long[] curBlind;


        #endregion
        #region Các Animation
        /// <summary>
        /// Start point of the flying amount text, restored before and after every animation so
        /// texts never start from where the last tween ended.
        /// </summary>
        Vector3 localpos = new Vector3(-450f, -250f, 0f);

        #endregion

        #region Chat

        UIButton btnChat;

        [SerializeField]
        private List<UIButton> listBtnQuickChat;
        GameObject ObjChat;
        GameObject ActiveChat;

        /// <summary>
        /// Quick-chat lines; Init wires listBtnQuickChat[i] to TextChat[i], so the list order must
        /// match the button order.
        /// </summary>
        List<string> TextChat = new List<string>
        {
            {"Tài đê!!!" },
            {"Xỉu nào!!!" },
            {"Anh em theo tôi!!!" },
            {"Về rồi!!!" },
            {"Bệt nào!!!" },
            {"Quá Nhọ" },
            {"Chơi vui quá" },
            {"Lộc đầy trên tay" },
            {"Quá hay" },
            {"Đầu hàng đi bạn ơi" },
            {"Bạn hiền chuẩn bị sang tiền" },
            {"Chơi lớn đi" },
            {"Ôi định mệnh" },

        };
        /// <summary>
        /// Changes only in the slide tween's completion callback, so a click during the 0.3 s slide
        /// repeats the same direction.
        /// </summary>
        bool isOpenChat = false;
        #endregion

        #region chip  
        /// <summary>
        /// Denominations in ascending order; ConvertToSmallerCoin walks them from the end, so new
        /// values must keep the ascending order for the largest-first split.
        /// </summary>
        long[] arrMoney = new long[] { 100L, 500L, 1000L, 2000L, 5000L, 10000L, 50000L, 100000L, 500000L, 1000000L, 5000000, 10000000, 50000000, 1000000000L };
        /// <summary>
        /// Total number of chip pieces from the last ConvertToSmallerCoin call; each call resets
        /// it.
        /// </summary>
        private long CountChip;
        #endregion
        #region Controller
        private Controller.GamePlay.TaiXiu.TaiXiuController controller;
        #endregion

        #region History Result
        /// <summary>
        /// Whether the result history panel counts as open; BtnClickShowHistory uses it to choose
        /// between opening and closing.
        /// </summary>
        private bool isShowHistory = false;
        #endregion

        /// <summary>
        /// Init must run before SetBlind, because SetBlind hands the tier to the chip manager that
        /// Init caches.
        /// </summary>
        protected override void InitGameScriptInAwake()
        {
            base.InitGameScriptInAwake();
            Instance = this;
            Init();
            RegisterEvent();
            SetBlind();
        }

        /// <summary>
        /// Picks the tier from the stored gold: below 100,000 gives tier 1, below 500,000 tier 2,
        /// below 2,000,000 tier 3, below 10,000,000 tier 4, and anything else tier 5. For example,
        /// 750,000 gold gives tier 3, chips 2,000 to 5,000,000 plus all-in. Negative gold leaves
        /// curBlind and the chip bar unchanged.
        /// </summary>
        private void SetBlind()
        {

            if (AppConfig.ClientConfig.UserInfo.CASH_GOLD >= 0L)
            {
                if (AppConfig.ClientConfig.UserInfo.CASH_GOLD < 100000L)
                {
                    curBlind = dicChipByBlind[1];
                }
                else if (AppConfig.ClientConfig.UserInfo.CASH_GOLD < 500000L)
                {
                    curBlind = dicChipByBlind[2];
                }
                else if (AppConfig.ClientConfig.UserInfo.CASH_GOLD < 2000000L)
                {
                    curBlind = dicChipByBlind[3];
                }
                else if (AppConfig.ClientConfig.UserInfo.CASH_GOLD < 10000000L)
                {
                    curBlind = dicChipByBlind[4];
                }
                else
                {
                    curBlind = dicChipByBlind[5];
                }
                // SetBlind can also be reached from RequestBetting and from cash events, so Init
                // runs first if the chip manager reference is not set yet.
                if (_chipManager == null)
                {
                    Init();
                }
                _chipManager.InitChip(curBlind);
            }
        }

        /// <summary>
        /// Starts the table's looping background sound once the base Start step has run.
        /// </summary>
        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();
            AppConfig.ClientConfig.Sound.PlayLoopSound(AppConfig.ClientConfig.Sound.SoundId.TaiXiu_background);
        }

        /// <summary>
        /// Keeps a typed controller reference for the avatar-effect request; string-named UI events
        /// go through the base Controller property instead.
        /// </summary>
        protected override CoreBase.ModuleBase.Interface.IController CreateController()
        {
            this.controller = new Controller.GamePlay.TaiXiu.TaiXiuController(this);
            return controller;
        }

        protected override void OnReconnected(params object[] parameters)
        {
            base.OnReconnected(parameters);
        }

        protected override void OnLoginSuccess(params object[] parameters)
        {
            base.OnLoginSuccess(parameters);
        }

        /// <summary>
        /// Stops this view's coroutines after the base teardown, so pending chip and text
        /// animations end with the screen.
        /// </summary>
        protected override void DestroyGameScript()
        {
            base.DestroyGameScript();
            Destroy(Instance);
            StopAllCoroutines();
        }

        #region Register Event

        /// <summary>
        /// Each handler receives the object[] the controller pushes. The casts inside must match
        /// the pushed types exactly, for example byte for door ids in GatherChipOneDoorToDealer but
        /// int in UpdateTotalBet.
        /// </summary>
        void RegisterEvent()
        {
            RegisterUpdateEvent(ShowState);
            RegisterUpdateEvent(FillBasicPlayerInfo);
            RegisterUpdateEvent(RemovePlayer);
            RegisterUpdateEvent(UpdateTotalBet);
            RegisterUpdateEvent(UpdateMoneyMyBet);
            RegisterUpdateEvent(ResetDoorBet);
            RegisterUpdateEvent(UpdateOldResult);
            RegisterUpdateEvent(PlayerBettingChip);
            RegisterUpdateEvent(DealerShakeDisk);
            RegisterUpdateEvent(OpenDices);
            RegisterUpdateEvent(GatherChipOneDoorToDealer);
            RegisterUpdateEvent(ShowEffectDoorWin);
            RegisterUpdateEvent(HideEffectDoorWin);
            RegisterUpdateEvent(PayCashToDoorWin);
            RegisterUpdateEvent(RecyclleChipPool);
            RegisterUpdateEvent(UpdateCashChange);
            RegisterUpdateEvent(ShowNoty);
            RegisterUpdateEvent(UpdateInfoPlayer);
            RegisterUpdateEvent(CountDownTime);
            RegisterUpdateEvent(GoToHome);
            RegisterUpdateEvent(ShowNoti);
            RegisterUpdateEvent(PlayerChat);
            RegisterUpdateEvent(ShowErrorAndLeaveTable);
        }
        #endregion

        #region Event
        /// <summary>
        /// Param 0 is the state byte. State 2 hides the no-betting overlay, and every other value
        /// shows it.
        /// </summary>
        public void ShowState(object[] param)
        {
            byte state = (byte)param[0];

            tranNoBetting.gameObject.SetActive(true);
            switch (state)
            {
                case 2:
                    tranNoBetting.gameObject.SetActive(false);
                    break;
                default:
                    tranNoBetting.gameObject.SetActive(true);
                    break;
            }
        }

        /// <summary>
        /// Slots are seat position, nickname, user id, avatar and money. An empty seat index does
        /// nothing. Clicking the avatar asks the controller to send the chosen effect to that user,
        /// and an empty effect name sends nothing.
        /// </summary>
        void FillBasicPlayerInfo(object[] param)
        {
            int pos = (int)param[0];
            string nickname = (string)param[1];
            long userID = (long)param[2];
            string avartar = (string)param[3];
            long money = (long)param[4];

            TaiXiuPlayerView playerView = _playerManager.GetPlayerByPos(pos);
            if (playerView != null)
            {
                playerView.FillBasicInfo(money, avartar, userID, nickname);
                playerView.SetAvatarClickListener(
                    (_userId, _effectName) =>
                    {
                        if (string.IsNullOrEmpty(_effectName)) return;
                        controller.Request_EffectBSF10(_userId, _effectName);
                    }
                );
            }

        }

        /// <summary>
        /// Hides the seat's view; an unknown position is ignored.
        /// </summary>
        void RemovePlayer(object[] param)
        {
            int pos = (int)param[0];
            TaiXiuPlayerView playerView = _playerManager.GetPlayerByPos(pos);
            if (playerView != null)
            {
                playerView.HidePlayer();
            }
        }

        /// <summary>
        /// Param 0 is the door index (int) and param 1 is the door's total. The total text is set,
        /// then the amount is split into chips spawned at the door point with no owner at scale
        /// 0.3. For example, 1,700 gives 1,000×1, 500×1 and 100×2, four chips. Denominations
        /// without a sprite are skipped.
        /// </summary>
        void UpdateTotalBet(object[] param)
        {
            long totalCash = (long)param[1];
            int posPlayer = (int)param[0];
            DoorBettingView door = _doorbettingManager.GetDoorBetByPos(posPlayer);
            if (door != null)
            {
                door.UpdateTotalMoney(totalCash);
                var dic = ConvertToSmallerCoin(totalCash);
                foreach (long key in dic.Keys)
                {
                    Sprite _chip = _atlasTaiXiu.GetSprChip(key);
                    if (_chip == null) continue;
                    for (int i = 0; i < dic[key]; i++)
                    {
                        // Spawned under the door's transform, so the point from GetPos applies as
                        // a local position on the next line.
                        GameObject chip = ObjectPool.Spawn(ObjectPool.instance.startupPools[0].prefab, door.transform, Vector3.zero, Quaternion.identity);

                        chip.transform.localPosition = GetPos(posPlayer);
                        // An empty owner marks a chip that stands for the door total, not for a
                        // named player's bet.
                        chip.GetComponent<ChipPlayerInfo>().OWNER = string.Empty;
                        chip.GetComponent<Image>().sprite = _chip;
                        chip.transform.localScale = new Vector3(0.3f, 0.3f, 1f);
                        door.listChipInDoor.Add(chip.GetComponent<ChipPlayerInfo>());
                    }

                }


            }
        }

        /// <summary>
        /// Param 0 is the door index and param 1 is the local player's own stake on that door.
        /// </summary>
        void UpdateMoneyMyBet(object[] param)
        {
            long money = (long)param[1];
            int posPlayer = (int)param[0];
            DoorBettingView door = _doorbettingManager.GetDoorBetByPos(posPlayer);
            if (door != null)
            {
                door.UpdateMyBet(money);
            }
        }

        void ResetDoorBet(object[] param)
        {
            _doorbettingManager.ResetDoorBet();
        }

        /// <summary>
        /// Param 0 holds one result byte per history image, set in order from index 0.
        /// </summary>
        void UpdateOldResult(object[] param)
        {
            byte[] listResult = (byte[])param[0];
            for (int i = 0; i < listResult.Length; i++)
            {
                _atlasTaiXiu.GetSpriteDices(results[i], listResult[i]);
            }

        }

        /// <summary>
        /// Runs as a coroutine so a split bet can release its chips one per frame.
        /// </summary>
        void PlayerBettingChip(object[] param)
        {
            StartCoroutine(IEPlayerBettingChip(param));
        }

        public void ShowDialog(string msg)
        {
            AlertDialog.Create(msg).Show();
        }

        /// <summary>
        /// Plays the dealer's shaking animation, and only when the background animation component
        /// exists.
        /// </summary>
        void DealerShakeDisk(object[] param)
        {
            if (_backgroundAnim != null)
                StartCoroutine(_backgroundAnim.AnimationXocDia());
        }

        /// <summary>
        /// Dice faces are set before the reveal starts, so the animation uncovers the final values;
        /// the clock is stopped because the round's timer no longer applies.
        /// </summary>
        void OpenDices(object[] param)
        {
            byte[] listResult = (byte[])param[0];
            for (int i = 0; i < listResult.Length; i++)
            {
                _atlasTaiXiu.GetSpriteDices(dices[i], listResult[i]);
            }
            countDown.StopCountTime();
            StartCoroutine(_backgroundAnim.AnimOpenDice());
        }

        /// <summary>
        /// Param 0 is a byte door id; that door's chips animate toward the dealer transform.
        /// </summary>
        void GatherChipOneDoorToDealer(object[] param)
        {
            byte pos = (byte)param[0];


            DoorBettingView door = _doorbettingManager.GetDoorBetByPos(pos);
            if (door != null)
            {
                StartCoroutine(door.GatherChipToDealer(tranDealer));
            }
        }


        /// <summary>
        /// Param 0 is the winning door as a byte; that door shows its win highlight.
        /// </summary>
        void ShowEffectDoorWin(object[] param)
        {
            byte DoorWin = (byte)param[0];
            DoorBettingView door = _doorbettingManager.GetDoorBetByPos(DoorWin);
            if (door != null)
            {
                door.ShowEffect(true);
            }

        }

        /// <summary>
        /// This round-end event also clears isAllin, which lets the all-in input open again in the
        /// next round.
        /// </summary>
        void HideEffectDoorWin(object[] param)
        {
            isAllin = false;
            _doorbettingManager.HideEffectDoor();
        }

        /// <summary>
        /// Slots are door (byte), winner nickname and paid cash; a cast failure is caught and no
        /// payout is animated.
        /// </summary>
        void PayCashToDoorWin(object[] param)
        {
            try
            {
                byte DoorWin = (byte)param[0];
                string NickName = (string)param[1];
                long Cash = (long)param[2];
                int door = (int)param[3];
                StartCoroutine(IEDealerPayChipToDoorWin(Cash, DoorWin, NickName));
            }
            catch { }

        }

        /// <summary>
        /// Shows the stored gold on seat 0 and reruns SetBlind, because a change can move the
        /// player across a tier threshold.
        /// </summary>
        void UpdateCashChange(object[] param)
        {
            try
            {
                _playerManager.GetPlayerByPos(0).UpdateMoney(AppConfig.ClientConfig.UserInfo.CASH_GOLD);
                SetBlind();
            }
            catch { }

        }

        /// <summary>
        /// Returns every chip spawned from startup pool 0 at once, clearing all door piles.
        /// </summary>
        void RecyclleChipPool(object[] param)
        {
            ObjectPool.RecycleAll(ObjectPool.instance.startupPools[0].prefab);
        }

        /// <summary>
        /// Param 0 picks the notice sprite; the image takes its native size and shows for three
        /// seconds.
        /// </summary>
        void ShowNoty(object[] param)
        {
            int NotyID = (int)param[0];
            imgNoty.sprite = _atlasTaiXiu.GetSprNoty(NotyID);
            imgNoty.SetNativeSize();
            StartCoroutine(IEShowNoti());
        }

        /// <summary>
        /// Slots are seat, new money and the change. Only for seat 0 does the change fly as text
        /// and the chip tier get picked again.
        /// </summary>
        void UpdateInfoPlayer(object[] param)
        {
            int pos = (int)param[0];
            long money = (long)param[1];
            long cash = (long)param[2];
            TaiXiuPlayerView player = _playerManager.GetPlayerByPos(pos);
            if (player != null)
            {
                player.UpdateMoney(money);
                if (pos == 0)
                {
                    StartCoroutine(IETextFly(cash));
                    SetBlind();
                }
            }
        }

        /// <summary>
        /// Forwards the remaining time and the betting flag to the clock.
        /// </summary>
        void CountDownTime(object[] param)
        {
            long time = (long)param[0];
            bool isbet = (bool)param[1];
            countDown.CountDownTime(time, isbet);
        }

        /// <summary>
        /// Param 0 is the seat and param 1 the text shown in that seat's chat bubble.
        /// </summary>
        void PlayerChat(object[] param)
        {
            int index = (int)param[0];
            string text = (string)param[1];
            TaiXiuPlayerView player = _playerManager.GetPlayerByPos(index);
            if (player != null)
            {
                player.PlayerChat(text);
            }
        }

        /// <summary>
        /// Slides the chat panel to x 0 to open and to x -215 to close over 0.3 s. The backdrop is
        /// shown before opening and hidden only after closing finishes. The tween is not awaited.
        /// </summary>
        private void BtnChatClick()
        {
            if (!isOpenChat)
            {
                ActiveChat.SetActive(true);
                ObjChat.transform.DOLocalMoveX(0, 0.3f).OnComplete(() => isOpenChat = true).WaitForCompletion();
            }
            else
            {
                ObjChat.transform.DOLocalMoveX(-215, 0.3f).OnComplete(() =>
                {
                    isOpenChat = false;
                    ActiveChat.SetActive(false);
                }).WaitForCompletion();

            }
        }

        #endregion

        #region BtnClick


        /// <summary>
        /// Sends the quick-chat line for the button index; an index outside TextChat is caught and
        /// nothing is sent.
        /// </summary>
        private void ClickQuickChat(int index)
        {
            try
            {
                Controller.OnHandleUIEvent("SendChat", TextChat[index]);
            }
            catch { }
        }

        /// <summary>
        /// Shows the loading overlay and asks the controller to leave; the home scene loads later,
        /// when the GoToHome event arrives and hides the overlay.
        /// </summary>
        void BtnClickGoToHome()
        {
            Static.Instance.ShowLoading(true, 30f);
            Controller.OnHandleUIEvent("RequestLeaveGame");
        }
        /// <summary>
        /// Toggles the result history. The first open loads the prefab asynchronously and sets the
        /// flag only in its callback, so a second click before the load finishes loads the prefab
        /// again. Later opens reactivate the child found by name.
        /// </summary>
        void BtnClickShowHistory()
        {
            if (!isShowHistory)
            {
                if (parentFeautures.Find("PanelHistory") == null)
                {
                    LoadAssetBundle.LoadPrefab(AssetBundles.TagAssetBundle.Tag_Prefab.TAG_PREFAB_TAIXIU, "PanelHistory", (history) =>
                    {
                        history.transform.SetParent(parentFeautures);
                        history.transform.localScale = Vector3.one;
                        history.transform.localPosition = Vector3.zero;
                        // Naming the instance lets later Find calls reuse it instead of loading
                        // another copy.
                        history.name = "PanelHistory";
                        history.GetComponent<HistoryResultView>().OpenHistory();
                        isShowHistory = true;
                    });
                }
                else
                {
                    parentFeautures.Find("PanelHistory").gameObject.SetActive(true);
                    parentFeautures.Find("PanelHistory").GetComponent<HistoryResultView>().OpenHistory();
                    isShowHistory = true;
                }
            }
            else
            {
                // Closing when the panel was never loaded does nothing and leaves the flag set.
                if (parentFeautures.Find("PanelHistory") == null)
                    return;
                parentFeautures.Find("PanelHistory").GetComponent<HistoryResultView>().BtnClickClose();
                isShowHistory = false;
            }
        }

        /// <summary>
        /// Same lazy-load pattern as the history panel but with no toggle: every click opens the
        /// ranking with the "TAI_XIU" key.
        /// </summary>
        void BtnClickShowRanking()
        {
            if (parentFeautures.Find("PanelRichestMan") == null)
            {
                LoadAssetBundle.LoadPrefab(AssetBundles.TagAssetBundle.Tag_Prefab.TAG_PREFAB_TAIXIU, "PanelRichestMan", (history) =>
                {
                    history.transform.SetParent(parentFeautures);
                    history.transform.localScale = Vector3.one;
                    history.transform.localPosition = Vector3.zero;
                    history.name = "PanelRichestMan";
                    history.GetComponent<View.GamePlay.Slot.RichestManViewScript>().OpenRichestMan("TAI_XIU");
                });
            }
            else
            {
                parentFeautures.Find("PanelRichestMan").gameObject.SetActive(true);
                parentFeautures.Find("PanelRichestMan").GetComponent<View.GamePlay.Slot.RichestManViewScript>().OpenRichestMan("TAI_XIU");
            }
        }

        /// <summary>
        /// Loads the help panel once and reopens it afterwards; it uses the help view from the slot
        /// module, with true passed to OpenHelp.
        /// </summary>
        void BtnClickShowHelp()
        {
            if (parentFeautures.Find("PanelHelp") == null)
            {
                LoadAssetBundle.LoadPrefab(AssetBundles.TagAssetBundle.Tag_Prefab.TAG_PREFAB_TAIXIU, "PanelHelp", (help) =>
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
        /// Loads the betting-history panel on first use; later clicks reactivate and reopen the
        /// same child.
        /// </summary>
        void BtnClickShowHistoryBetting()
        {
            if (parentFeautures.Find("PanelHistoryBetting") == null)
            {
                LoadAssetBundle.LoadPrefab(AssetBundles.TagAssetBundle.Tag_Prefab.TAG_PREFAB_TAIXIU, "PanelHistoryBetting", (HistoryBetting) =>
                {
                    HistoryBetting.transform.SetParent(parentFeautures);
                    HistoryBetting.transform.localScale = Vector3.one;
                    HistoryBetting.transform.localPosition = Vector3.zero;
                    HistoryBetting.name = "PanelHistoryBetting";
                    HistoryBetting.GetComponent<TaiXiuHistoryViewScript>().OpenHistory();
                });
            }
            else
            {
                parentFeautures.Find("PanelHistoryBetting").gameObject.SetActive(true);
                parentFeautures.Find("PanelHistoryBetting").GetComponent<TaiXiuHistoryViewScript>().OpenHistory();
            }
        }

        /// <summary>
        /// Opens the charging popup only when its initializer instance exists; otherwise the click
        /// does nothing.
        /// </summary>
        void BtnClickIAP()
        {
            if (ChargingBoxInitializer.Instance)
            {
                ChargingBoxInitializer.Instance.ShowPopup(true);
            }
        }

        /// <summary>
        /// Loads the home scene and hides the loading overlay that BtnClickGoToHome showed once the
        /// load completes.
        /// </summary>
        void GoToHome(object[] param)
        {

            LoadAssetBundle.LoadScene(AssetBundles.TagAssetBundle.Tag_Scene.TAG_SCENE_HOME, AssetBundles.TagAssetBundle.SceneName.HOME_SCENE, () =>
            {
                Static.Instance.ShowLoading(false, 30f);
            }, 0.2f);
        }

        /// <summary>
        /// Shows the pushed message text in an alert.
        /// </summary>
        void ShowNoti(object[] param)
        {
            string msg = (string)param[0];
            AlertDialog.Create(msg).Show();
        }

        /// <summary>
        /// A refused join shows the server's message and leaves the table as the back button does.
        /// </summary>
        void ShowErrorAndLeaveTable(object[] param)
        {
            ShowDialog((string)param[0]);
            // The alert is created first, so it is already on screen while the leave request runs.
            BtnClickGoToHome();
        }
        #endregion

        #region popup
        /// <summary>
        /// Hides the loading overlay under the retry popup and asks the controller to start the
        /// network again.
        /// </summary>
        protected override void OpenRetryPopup(params object[] parameters)
        {
            base.OpenRetryPopup(parameters);
            Static.Instance.ShowLoading(false, 30f);
            Controller.OnHandleUIEvent("StartNetWork");
        }

        /// <summary>
        /// This and the overrides below pair each base loading or reconnecting state with the
        /// shared overlay, always passing 30 as the second argument.
        /// </summary>
        protected override void HideLoadingProgress(params object[] parameters)
        {
            base.HideLoadingProgress(parameters);
            Static.Instance.ShowLoading(false, 30f);
        }

        protected override void OpenLoadingProgress(params object[] parameters)
        {
            base.OpenLoadingProgress(parameters);
            Static.Instance.ShowLoading(true, 30f);
        }

        protected override void OpenReconnecting(params object[] parameters)
        {
            base.OpenReconnecting(parameters);
            Static.Instance.ShowLoading(true, 30f);
        }

        protected override void HideReconnecting(params object[] parameters)
        {
            base.HideReconnecting(parameters);
            Static.Instance.ShowLoading(false, 30f);
        }

        #endregion

        #region Init
        /// <summary>
        /// Looks up children by fixed hierarchy paths, so renaming or moving any of them makes
        /// these lookups fail with null references. It then wires the buttons and the amount input.
        /// </summary>
        void Init()
        {
            _atlasTaiXiu = GetComponent<AtlasTaiXiu>();
            _backgroundAnim = GetComponent<BackgroundAnimation>();
            _doorbettingManager = GetComponent<DoorBettingManager>();
            _playerManager = transform.Find("Background/Players").GetComponent<TaiXiuPlayerManager>();
            _chipManager = transform.Find("Background/Chips").GetComponent<DuaCho.ChipsBetManager>();
            tranNoBetting = transform.Find("Background/tranNoBetting");
            txtFly = transform.Find("Background/Players/MePlayer/txtFly").GetComponent<Text>();
            tranDealer = transform.Find("Background/Dealer");
            btnBack = transform.Find("Header/BtnBack").GetComponent<UIButton>();
            btnHelp = transform.Find("Header/BtnGuide").GetComponent<UIButton>();
            btnHistoryBetting = transform.Find("Header/BtnHistory").GetComponent<UIButton>();
            btnRanking = transform.Find("Header/BtnVinhDanh").GetComponent<UIButton>();
            btnIAP = transform.Find("Background/Players/MePlayer/Info/bgInfo").GetComponent<Button>();
            btnHistory = transform.Find("Background/Result/Bg").GetComponent<Button>();
            tranNoty = transform.Find("Background/Noty");
            imgNoty = tranNoty.Find("imgContent").GetComponent<Image>();
            ObjChat = transform.Find("Background/ChatInGame").gameObject;
            ActiveChat = ObjChat.transform.Find("Backround").gameObject;
            btnChat = transform.Find("Background/ChatInGame/btnChat").GetComponent<UIButton>();
            countDown = transform.Find("Background/Clock").GetComponent<CountTime>();
            parentFeautures = transform.Find("PanelFeatures");
            btnChat.onClick.AddListener(BtnChatClick);
            btnBack.onClick.AddListener(BtnClickGoToHome);
            btnHelp.onClick.AddListener(BtnClickShowHelp);
            btnHistoryBetting.onClick.AddListener(BtnClickShowHistoryBetting);
            btnRanking.onClick.AddListener(BtnClickShowRanking);
            btnIAP.onClick.AddListener(BtnClickIAP);
            btnHistory.onClick.AddListener(BtnClickShowHistory);

            for (var i = 0; i < listBtnQuickChat.Count; i++)
            {
                // Copies the loop index so each listener captures its own value; capturing i
                // directly would give every button the final count.
                var index = i;
                listBtnQuickChat[i].onClick.AddListener(() =>
                {
                    ClickQuickChat(index);
                });
            }

            // onEndEdit also fires when focus is lost, so the bet is sent only if Return or keypad
            // Enter was pressed that frame. Non-numeric text leaves the input open. The amount is
            // capped at the stored gold, so typing 5,000,000 with 1,200,000 gold sends 1,200,000
            // to the door saved by RequestBetting.
            inputMoney.onEndEdit.AddListener((str) =>
            {
                if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
                {
                    long _money;
                    if (!long.TryParse(str, out _money)) return;
                    if (_money > AppConfig.ClientConfig.UserInfo.CASH_GOLD)
                    {
                        _money = AppConfig.ClientConfig.UserInfo.CASH_GOLD;
                    }
                    Controller.OnHandleUIEvent("RequestBetting", indexDoorBet, _money);
                    OnSlectedInput(false);
                }
            });
        }
        #endregion

        #region Coroutines
        /// <summary>
        /// Shows the notice, waits three seconds through CoroutineUtil.WaitForRealSeconds and hides
        /// it again.
        /// </summary>
        IEnumerator IEShowNoti()
        {
            tranNoty.gameObject.SetActive(true);
            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(3));
            tranNoty.gameObject.SetActive(false);
        }

        /// <summary>
        /// Slots are seat, door id byte, bet, seat cash, door total and player name. An unknown
        /// seat stops at once. Other seats fly one chip when the bet equals a listed value, or else
        /// the split chips one per frame; for example, 1,500 sends 1,000 and 500. The local seat
        /// only updates its own stake, because RequestBetting already animated that chip.
        /// </summary>
        IEnumerator IEPlayerBettingChip(object[] param)
        {
            #region local parameter
            int pos = (int)param[0];
            byte id = (byte)param[1];
            long cashbet = (long)param[2];
            long currentCash = (long)param[3];
            long TotalBet = (long)param[4];
            string playerbet = (string)param[5];
            #endregion

            TaiXiuPlayerView player = _playerManager.GetPlayerByPos(pos);

            DoorBettingView doorBettingView = _doorbettingManager.GetDoorBetByPos(id);
            if (player == null)
                yield break;
            player.UpdateMoney(currentCash);
            if (pos != 0)
            {
                if (cashbet == 100L || cashbet == 500L || cashbet == 1000L || cashbet == 2000L || cashbet == 5000L || cashbet == 10000L || cashbet == 50000L || cashbet == 100000L || cashbet == 500000L || cashbet == 1000000L || cashbet == 5000000 || cashbet == 10000000 || cashbet == 1000000000L)
                {
                    yield return StartCoroutine(IEMoveChipToDoorBet(id, _playerManager.GetPlayerByPos(pos).transform, cashbet, new Vector2(0.3f, 0.3f), playerbet));
                }
                else
                {
                    var dic = ConvertToSmallerCoin(cashbet);
                    foreach (long key in dic.Keys)
                    {
                        Sprite _chip = _atlasTaiXiu.GetSprChip(key);
                        if (_chip == null) continue;
                        for (int i = 0; i < dic[key]; i++)
                        {
                            StartCoroutine(IEMoveChipToDoorBet(id, _playerManager.GetPlayerByPos(pos).transform, key, new Vector2(0.3f, 0.3f), playerbet));
                            yield return null;
                        }
                    }
                }


            }
            else
            {
                doorBettingView.UpdateMyBet(cashbet);
            }

            doorBettingView.UpdateTotalMoney(TotalBet);
            yield return null;
        }

        /// <summary>
        /// Splits the amount into chips flying from the local seat at full scale, one per frame,
        /// then waits half a second.
        /// </summary>
        public IEnumerator MeAllIn(int id, long chipbet)
        {
            TaiXiuPlayerView taiXiuPlayerView = _playerManager.GetPlayerByPos(0);
            if (taiXiuPlayerView != null)
            {
                var dic = ConvertToSmallerCoin(chipbet);
                foreach (long key in dic.Keys)
                {
                    Sprite _chip = _atlasTaiXiu.GetSprChip(key);
                    if (_chip == null) continue;
                    for (int i = 0; i < dic[key]; i++)
                    {
                        StartCoroutine(IEMoveChipToDoorBet(id, _playerManager.GetPlayerByPos(0).transform, key, Vector2.one, AppConfig.ClientConfig.UserInfo.DISPLAY_NAME));
                        yield return null;
                    }
                }
                yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(.5f));
            }
        }

        /// <summary>
        /// Spawns the chip at the source transform, reparents it to the door (SetParent keeps its
        /// world position) and starts a 0.5 s linear move to the door point plus a 0.3 s shrink to
        /// 0.3. Neither tween is awaited. The chip joins listChipInDoor so later gather and pay
        /// steps find it.
        /// </summary>
        public IEnumerator IEMoveChipToDoorBet(int pos, Transform oldparent, long money, Vector2 scale, string player)
        {
            DoorBettingView doorBettingView = _doorbettingManager.GetDoorBetByPos(pos);

            GameObject chip = ObjectPool.Spawn(ObjectPool.instance.startupPools[0].prefab, oldparent, Vector3.zero, Quaternion.identity);
            chip.transform.localPosition = Vector3.zero;
            chip.GetComponent<ChipPlayerInfo>().OWNER = player;

            chip.GetComponent<Image>().sprite = _atlasTaiXiu.GetSprChip(money);
            chip.transform.localScale = scale;
            chip.transform.SetParent(doorBettingView.transform);
            chip.transform.DOLocalMove(GetPos(pos), 0.5f).SetEase(Ease.Linear).WaitForCompletion();
            chip.transform.DOScale(0.3f, 0.3f).WaitForCompletion();
            doorBettingView.listChipInDoor.Add(chip.GetComponent<ChipPlayerInfo>());
            yield return null;

        }

        /// <summary>
        /// Splits the payout into chips that leave the dealer one per frame toward the winning
        /// door, tagged with the winner's nickname. After a 1.5 s pause, the door moves its chips
        /// on to the winners.
        /// </summary>
        public IEnumerator IEDealerPayChipToDoorWin(long cash, int doorid, string nickname)
        {

            var dic = ConvertToSmallerCoin(cash);
            DoorBettingView doorBettingView = _doorbettingManager.GetDoorBetByPos(doorid);
            foreach (long key in dic.Keys)
            {
                Sprite _chip = _atlasTaiXiu.GetSprChip(key);
                if (_chip == null) continue;

                for (int i = 0; i < dic[key]; i++)
                {
                    Vector3 toPos = GetPos(doorid);
                    GameObject chip = ObjectPool.Spawn(ObjectPool.instance.startupPools[0].prefab, tranDealer, Vector3.zero, Quaternion.identity);
                    chip.GetComponent<ChipPlayerInfo>().OWNER = nickname;
                    chip.GetComponent<Image>().sprite = _chip;
                    chip.transform.localScale = new Vector2(0.3f, 0.3f);
                    chip.transform.SetParent(doorBettingView.transform);
                    chip.transform.DOLocalMove(toPos, 0.5f).SetEase(Ease.Linear).WaitForCompletion();
                    doorBettingView.listChipInDoor.Add(chip.GetComponent<ChipPlayerInfo>());
                    yield return null;
                }

            }

            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1.5f));

            StartCoroutine(doorBettingView.MoveChipToPlayerWin());


            yield return null;
        }


        /// <summary>
        /// Fades the chip in during one jump of height 10 to toPos, then snaps it to newPos once
        /// the jump completes.
        /// </summary>
        IEnumerator IeJumpChip(GameObject chipObj, Vector3 toPos, Vector3 newPos, float dur)
        {
            StartCoroutine(UIUtils.FadeIn(chipObj.GetComponent<Image>(), dur));
            yield return chipObj.transform.DOLocalJump(toPos, 10, 1, dur).WaitForCompletion();
            chipObj.transform.localPosition = newPos;
        }

        /// <summary>
        /// Resets the text to its start point, writes the change with a + prefix when it is zero or
        /// more, moves it to y -200 over one second, then resets and hides it.
        /// </summary>
        IEnumerator IETextFly(long money)
        {
            txtFly.transform.localPosition = localpos;
            txtFly.gameObject.SetActive(true);
            if (money >= 0)
            {
                txtFly.text = string.Format("+{0}", Utilites.MoneyHelper.FormatNumberAbsolute(money));
            }
            else
            {
                txtFly.text = string.Format("{0}", Utilites.MoneyHelper.FormatNumberAbsolute(money));
            }

            yield return txtFly.transform.DOLocalMoveY(-200f, 1).WaitForCompletion();
            txtFly.transform.localPosition = localpos;
            txtFly.gameObject.SetActive(false);
        }

        /// <summary>
        /// Returns the door's local chip point, or the zero vector when no door exists at that
        /// index.
        /// </summary>
        Vector3 GetPos(int pos)
        {
            DoorBettingView door = _doorbettingManager.GetDoorBetByPos(pos);
            if (door != null)
            {
                return door.GetPos();
            }
            return Vector3.zero;
        }

        #endregion

        #region Test


        /// <summary>
        /// Plays the reveal animation directly, without a server event.
        /// </summary>
        public void TestAnimDice()
        {
            StartCoroutine(_backgroundAnim.AnimOpenDice());
        }

        /// <summary>
        /// Plays the shaking animation directly, without a server event.
        /// </summary>
        public void TestAnim()
        {
            StartCoroutine(_backgroundAnim.AnimationXocDia());
        }

        public void BetChip()
        {
            int index = UnityEngine.Random.Range(0, 7);
            int door = UnityEngine.Random.Range(0, 27);
        }
        public void RefunChip()
        {
            StartCoroutine(Test());
        }

        /// <summary>
        /// Spawns 20 chips at a random door, moves them under seat 0's chip parent and jumps each
        /// to the origin, 0.1 s apart.
        /// </summary>
        IEnumerator Test()
        {
            int pos = UnityEngine.Random.Range(0, 7);
            int door = UnityEngine.Random.Range(0, 27);
            int player = 0;
            for (int i = 0; i < 20; i++)
            {
                GameObject chip = ObjectPool.Spawn(ObjectPool.instance.startupPools[0].prefab, _doorbettingManager.GetDoorBetByPos(door).transform, GetPos(door), Quaternion.identity);
                chip.transform.localScale = new Vector3(0.3f, 0.3f, 1f);
                chip.transform.SetParent(_playerManager.GetPlayerByPos(player).GetTranParent());
                StartCoroutine(IeJumpChip(chip, Vector3.zero, Vector3.zero, 0.5f));
                yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.1f));
            }
        }
        #endregion
        #region Getter
        /// <summary>
        /// Returns the seat transform for a player name, or null when no seat matches.
        /// </summary>
        public Transform GetPlayer(string playername)
        {
            TaiXiuPlayerView player = _playerManager.GetPlayerByName(playername);
            if (player == null)
                return null;
            return player.transform;
        }

        /// <summary>
        /// Chip sprite for a denomination, taken from the table atlas.
        /// </summary>
        public Sprite GetAtlas(long money)
        {
            return _atlasTaiXiu.GetSprChip(money);
        }

        /// <summary>
        /// Sets the image to the dice face for the given byte through the atlas.
        /// </summary>
        public void GetAtlasDice(Image img, byte index)
        {
            _atlasTaiXiu.GetSpriteDices(img, index);
        }


        //Part chuyen tien
        public Dictionary<long, long> ConvertToSmallerCoin(long money)
        {
            // Splits largest first. For example, 12,345 gives 10,000×1 (2,345 left), 2,000×1 (345
            // left) and 100×3, with CountChip 5. The remainder of 45, below the smallest chip, is
            // dropped. Zero or negative amounts give an empty map because no quotient is above 0.
            Dictionary<long, long> _dicMoney = new Dictionary<long, long>();
            long TempMoney = money;
            CountChip = 0;
            for (int i = arrMoney.Length - 1; i >= 0; i--)
            {
                if ((TempMoney / arrMoney[i]) > 0)
                {
                    _dicMoney.Add(arrMoney[i], TempMoney / arrMoney[i]);
                    CountChip += TempMoney / arrMoney[i];
                    TempMoney = TempMoney % (arrMoney[i]);
                }
            }
            return _dicMoney;
        }


        #endregion
        #region Bet Chips
        /// <summary>
        /// Index into curBlind set by the chip selector through the write-only CHIP_BET property.
        /// </summary>
        private int chipbet;
        public int CHIP_BET
        {
            set => chipbet = value;
        }

        /// <summary>
        /// Door of the last RequestBetting call; the amount input sends its bet here.
        /// </summary>
        private int indexDoorBet;

        /// <summary>
        /// Compares gold with the selected chip. Because the all-in slot is -1, any non-negative
        /// gold passes it, and it opens the input once per round. A fixed chip flies from the
        /// selected chip button and is sent. Otherwise a top-up prompt appears; for example, with
        /// tier 1, index 2 (1,000) and 800 gold.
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
                if (curBlind[chipbet] == -1L)
                {
                    if (!isAllin)
                    {
                        isAllin = true;
                        OnSlectedInput(true);
                    }
                }
                else
                {
                    StartCoroutine(IEMoveChipToDoorBet(index, _chipManager.GetChipSelect(), curBlind[chipbet], UnityEngine.Vector2.one, AppConfig.ClientConfig.UserInfo.DISPLAY_NAME));
                    Controller.OnHandleUIEvent("RequestBetting", index, curBlind[chipbet] == -1L ? AppConfig.ClientConfig.UserInfo.CASH_GOLD : curBlind[chipbet]);
                }

            }
            else
            {
                ShowConfirmCharging();
            }
        }

        bool isAllin = false;

        /// <summary>
        /// Always clears the text. Showing activates and focuses the field; hiding deactivates the
        /// field before disabling its object.
        /// </summary>
        public void OnSlectedInput(bool selected)
        {
            inputMoney.text = string.Empty;
            if (selected)
            {
                inputMoney.gameObject.SetActive(selected);
                inputMoney.Select();
            }
            else
            {
                inputMoney.DeactivateInputField();
                inputMoney.gameObject.SetActive(selected);
            }
        }

        #endregion
        #region Response Effect
        /// <summary>
        /// A nonzero error code only shows the message. Otherwise seat 0 shows the stored gold, and
        /// the named effect flies from the local seat's point to the target's point over 0.5 s,
        /// then Run starts on arrival. It plays only when the effect and both seats are found.
        /// </summary>
        public void OnResponseEffect(BSF10_Response response)
        {

            Debug.Log("ClientConfig.UserInfo.CASH_GOLD: " + AppConfig.ClientConfig.UserInfo.CASH_GOLD);
            if (response.ErrorCode != 0)
            {
                AlertDialog.Create(response.ErrorMsg).Show();
                return;
            }

            TaiXiuPlayerView meUser = _playerManager.GetPlayerByPos(0);
            if (meUser != null)
            {
                meUser.UpdateMoney(AppConfig.ClientConfig.UserInfo.CASH_GOLD);
            }

            TaiXiuPlayerView otherUser = _playerManager.GetPlayerByUserId(response.ToID);
            GameObject effect = Static.Instance.popupEffects.FindEffectByName(response.Action);

            if (effect != null && meUser != null && otherUser != null)
            {
                GameObject goEffect = GameObject.Instantiate(effect, tfEffects);
                goEffect.transform.localPosition = meUser.pointEffect.localPosition;
                goEffect.GetComponent<InGameEffect>().PlaySound();
                goEffect.transform.DOLocalMove(otherUser.pointEffect.localPosition, 0.5f)
               .OnComplete(() =>
               {
                   goEffect.GetComponent<InGameEffect>().Run();
               });
            }
        }
        /// <summary>
        /// Effect between two other users: it plays only when the effect and both seats exist,
        /// moving from the sender's point to the receiver's point, then running.
        /// </summary>
        public void OnPushEffect(BSF10_Push push)
        {
            TaiXiuPlayerView fromUser = _playerManager.GetPlayerByUserId(push.FromID);
            TaiXiuPlayerView toUser = _playerManager.GetPlayerByUserId(push.ToID);
            GameObject effect = Static.Instance.popupEffects.FindEffectByName(push.Action);

            if (effect != null && fromUser != null && toUser != null)
            {
                GameObject goEffect = GameObject.Instantiate(effect, tfEffects);
                goEffect.transform.localPosition = fromUser.pointEffect.localPosition;
                goEffect.GetComponent<InGameEffect>().PlaySound();
                goEffect.transform.DOLocalMove(toUser.pointEffect.localPosition, 0.5f)
                .OnComplete(() =>
                {
                    goEffect.GetComponent<InGameEffect>().Run();
                });
            }
        }
        #endregion

        #region Push login on other device
        /// <summary>
        /// Clears the stored user data, loads the login scene behind the overlay and shows the
        /// pushed message after the load completes.
        /// </summary>
        public void OnPush_LoginOnOtherDivice(ATH0_Push push)
        {
            AppConfig.ClientConfig.UserInfo.ClearUserInfo();

            Static.Instance.ShowLoading(true, 30f);
            LoadAssetBundle.LoadScene(AssetBundles.TagAssetBundle.Tag_Scene.TAG_SCENE_LOGIN, AssetBundles.TagAssetBundle.SceneName.LOGIN_SCENE, () =>
            {
                Static.Instance.ShowLoading(false, 30f);
                AlertDialog.Create(push.Message).Show();
            }, 0.2f);
        }
        #endregion
        /// <summary>
        /// Offers a top-up when gold is below the selected chip; only a confirm opens the charging
        /// popup.
        /// </summary>
        public void ShowConfirmCharging()
        {
            ConfirmDialog dlg = ConfirmDialog.Create("Số tiền không đủ để chơi. Vui lòng nạp thêm tiền!");
            dlg.SetOnDismissedListener(_confirmDialog =>
            {
                if (_confirmDialog.GetStatus() == ConfirmDialog.Status.CONFIRM)
                {
                    BtnClickIAP();
                }

            });
            dlg.Show();

        }
    }
}
