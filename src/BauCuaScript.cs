/*
 * Runs the client screen of a dice betting table. Bet-value buttons choose a stake and slot
 * buttons send bets through the controller. Server responses and pushes then move pooled chip
 * images between the bet buttons, the slots, player seats and the dealer marker, and update cash
 * and slot labels. Each chip is named after its slot so the result handler can later find and
 * sweep a slot's chips. betIndex is the state the two button groups share. The controller must
 * exist before Start sends the join request, whose response seats the players and draws the
 * current state.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Broadcast;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameProtocol.TCC;
using Network;
using epic.common;
using Spine.Unity;

public class BauCuaScript : CoreBase.ScreenScript, Messenger {
    /// <summary>
    /// Server states, compared as byte in the join response and as int in the state-change push.
    /// </summary>
    public enum EGameState
    {
        INNIT = 0,
        WAITTING = 1,
        BETTING = 2,
        DICES = 3,
        ENGAME = 4,
        REVIEW = 5
    }
    [SerializeField] private Transform tfInGame;
    /// <summary>
    /// Parent of the stake buttons; each child is named after its value, and that name is how
    /// stakes, chip sprites and button positions are matched.
    /// </summary>
    [SerializeField] private Transform tfListBtnBet;
    /// <summary>
    /// Chip pool parent; child 0 is the hidden template and every other child is a reusable chip
    /// named "Chip-{slot}".
    /// </summary>
    [SerializeField] private Transform tfChips;
    /// <summary>
    /// Betting slots, indexed by the server slot id; the same index drives GetRandomChipPosition
    /// and the win hovers.
    /// </summary>
    [SerializeField] private BauCuaBtnPayBet[] btnPayBets;
    [SerializeField] private BauCuaPlayerManager playerManager;
    [SerializeField] private BauCuaTextInGameEffect textInGameEffect;
    [SerializeField] private BauCuaPlateBowl bauCuaPlateBowl;
    [SerializeField] private ParticleSystem psCoinDrop;
    [Header("Texts")]
    [SerializeField] private Text textClock;
    [SerializeField] private Text textCurPlayerFullname;
    [Header("Tranforms")]
    [SerializeField] private Transform tfDiceResults;
    /// <summary>
    /// Dealer marker; chips fly to its local position when lost or tipped, and its scale tween is
    /// used as a pause timer in OnPush_ShowBetResult.
    /// </summary>
    [SerializeField] private Transform tfDealerIdle;
    [SerializeField] private Transform goOutTimeBet;
    [SerializeField] private SkeletonAnimation dealerAnimation;
    [SerializeField] private Text textMsgBubbleDealer;
    [Header("Buttons")]
    [SerializeField] private Button btnHistory;
    [SerializeField] private Button btnBack;
    [SerializeField] private Button btnAddCoin;
    [SerializeField] private Button btnX2;
    [SerializeField] private Button btnLastTurn;
    [SerializeField] private Button btnChat;
    [SerializeField] private Button btnTip;
    [Header("Features Popup")]
	[SerializeField] public BauCuaPopupHistory popupHistory;
	[SerializeField] public BauCuaPopupChat popupChat;
    [Header("Sprites")]
	[SerializeField] private Sprite[] sprDices;
	[SerializeField] private Sprite[] sprDiceResults;

    private GameObject goChipTemp;
    private int betIndex=0;
    /// <summary>
    /// Stakes the player can pick; betIndex indexes this array, so the default stake is 100.
    /// </summary>
    private long[] bets = {100, 500, 1000, 5000, 10000};
    private Coroutine coroutineShowBubbleDealer;

	private BauCuaController controller;
    /// <summary>
    /// Creates the one controller on first call and returns it afterwards; InitGameScriptInStart
    /// makes the same null check, so whichever runs first creates it.
    /// </summary>
    protected override Interface.IController CreateController() {
		if (controller == null) {
			controller = new BauCuaController (this);
		}
		return controller;
	}
    protected override void InitGameScriptInAwake() {
        base.InitGameScriptInAwake();
        // The first pooled child is kept inactive as the clone template; GetChip starts its search
        // at index 1 so it is never handed out.
        goChipTemp = tfChips.GetChild(0).gameObject;
        goChipTemp.SetActive(false);
        for (int i = 0; i < tfListBtnBet.childCount; i++) {
            // Copies the child position so each click handler compares hovers by its own button
            // position.
            int idx = i;
            Button btnBet = tfListBtnBet.GetChild(i).GetComponent<Button>();
            // Only buttons whose name parses to a value in bets stay visible; the others remain as
            // children so their chip sprites can still be found by name.
            btnBet.gameObject.SetActive( bets.Contains(btnBet.name.StringToLong()) );
            // Shows the hover on the button whose value equals bets[betIndex], i.e. the 100 button
            // at start.
            btnBet.transform.Find("Hover").gameObject.SetActive(System.Array.IndexOf(bets, btnBet.name.StringToLong() )  == betIndex);
            btnBet.onClick.AddListener(()=>{
                // The stake is looked up by name on each click, so a button whose name is not in
                // bets leaves betIndex unchanged.
                int betIdx = System.Array.IndexOf(bets, btnBet.name.StringToLong() );
                if (betIdx >= 0) {
                    betIndex = betIdx;
                    for (int j = 0; j < tfListBtnBet.childCount; j++) {
                        tfListBtnBet.GetChild(j).transform.Find("Hover").gameObject.SetActive(idx == j);
                    }
                }
                Debug.Log(betIndex);
            });
        }
        bauCuaPlateBowl.PlayIdle();
        for (int i = 0; i < btnPayBets.Length; i++) {
            int doorIdx = i;
            Button btn = btnPayBets[i].GetComponent<Button>();
            btn.onClick.AddListener(()=>{
                // Reads betIndex at click time, so the slot always bets the currently highlighted
                // stake.
                controller.Request_BetTCC2(bets[betIndex], doorIdx);
            });
            btnPayBets[i].SetCashBet(-1);
        }
        playerManager.ResetPlayers();
        tfInGame.gameObject.SetActive(false);
        AddButtonListener();
        dealerAnimation.gameObject.SetActive(false);
        goOutTimeBet.gameObject.SetActive(false);
        btnX2.interactable = false;
        btnLastTurn.interactable = false;
        textMsgBubbleDealer.transform.parent.gameObject.SetActive(false);
        // Runs after the SetCashBet(-1) above, so each slot ends with a zero bet and zero win.
        ResetCashBetInAllBtnPayBet();
        // Registers for app-wide messages so HandleMessage can refresh the local seat's cash;
        // DestroyGameScript unregisters it.
        BroadcastReceiver.Instance.AddMessenger(MessageCode.APP, this);
    }
    protected override void DestroyGameScript() {
		base.DestroyGameScript ();
        BroadcastReceiver.Instance.RemoveMessenger(MessageCode.APP, this);
	}

    /// <summary>
    /// Maps an index into bets to the child position of the button with that value by parsing child
    /// names; returns -1 when no child matches. Example: bets[2] is 1000, so it returns the
    /// position of the child named "1000".
    /// </summary>
    private int GetIndexBtnBet(int betIdx) {
        for (int i = 0; i < tfListBtnBet.childCount; i++) {
            if (tfListBtnBet.GetChild(i).name.StringToLong() == bets[betIdx]) {
                return i;
            }
        }
        return -1;
    }
    /// <summary>
    /// Hides every pooled chip, the template included, so all of them become free for GetChip.
    /// </summary>
    private void ClearAllChips() {
        foreach (Transform goChip in tfChips) {
            goChip.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Returns the first inactive chip after the template, or clones the template when all are in
    /// use, so the pool grows but never shrinks.
    /// </summary>
    private GameObject GetChip() {
        GameObject goChip = null;
        for (int i = 1; i < tfChips.childCount; i++) {
            if (!tfChips.GetChild(i).gameObject.activeSelf) {
                goChip = tfChips.GetChild(i).gameObject;
                break;
            }
        }
        if (goChip == null) {
            goChip = Instantiate(goChipTemp, tfChips);
        }
        goChip.SetActive(true);
        // Moving the chip to the last sibling makes the UI draw it above the chips already on the
        // table.
        goChip.transform.SetSiblingIndex(tfChips.childCount-1);
        return goChip;
    }
    /// <summary>
    /// Zeroes every slot label and hides all chips, without touching win labels.
    /// </summary>
    private void ResetGame() {
        foreach (BauCuaBtnPayBet btn in btnPayBets) {
            btn.SetCashBet(0);
        }
        ClearAllChips();
    }
    /// <summary>
    /// Removing each handler before adding it means repeated calls from Awake and from
    /// ResetGameWhenReconnect do not stack duplicate handlers; removing a handler that was never
    /// added has no effect.
    /// </summary>
    private void AddButtonListener() {
        btnHistory.onClick.RemoveListener(BtnHistoryClicked);
        btnBack.onClick.RemoveListener(BtnBackClicked);
        btnAddCoin.onClick.RemoveListener(BtnAddCoinClicked);
        btnX2.onClick.RemoveListener(BtnX2Clicked);
        btnLastTurn.onClick.RemoveListener(BtnLastTurnClicked);
        btnChat.onClick.RemoveListener(BtnChatClicked);
        btnTip.onClick.RemoveListener(BtnTipClicked);
        btnHistory.onClick.AddListener(BtnHistoryClicked);
        btnBack.onClick.AddListener(BtnBackClicked);
        btnAddCoin.onClick.AddListener(BtnAddCoinClicked);
        btnX2.onClick.AddListener(BtnX2Clicked);
        btnLastTurn.onClick.AddListener(BtnLastTurnClicked);
        btnChat.onClick.AddListener(BtnChatClicked);
        btnTip.onClick.AddListener(BtnTipClicked);
    }
    /// <summary>
    /// Makes sure the controller exists and asks to join the table; OnResponse_JoinGame handles the
    /// reply.
    /// </summary>
    protected override void InitGameScriptInStart() {
        base.InitGameScriptInStart();
        if (controller == null) {
            controller = new BauCuaController (this);
        }
        controller.Request_JoinGameTCC0();
    }
    #region Listener Buttons
	private void BtnHistoryClicked() {
		popupHistory.Show (controller);
	}
	/// <summary>
	/// Sends the leave request, shows the loading overlay and loads the home scene; the callback
	/// hides the overlay once loading finishes.
	/// </summary>
	private void BtnBackClicked() {
		controller.Request_LeaveGameTCC1 ();
        Static.Instance.ShowLoading(true,30);
        LoadAssetBundle.LoadScene(AssetBundles.TagAssetBundle.Tag_Scene.TAG_SCENE_HOME, AssetBundles.TagAssetBundle.SceneName.HOME_SCENE, () => {
            Static.Instance.ShowLoading(false,30);
        }, 0.2f);
	}
	/// <summary>
	/// Opens the charging popup only when its initializer instance exists.
	/// </summary>
	private void BtnAddCoinClicked() {
        if (BrareVo.Home.ChargingBox.ChargingBoxInitializer.Instance) {
            BrareVo.Home.ChargingBox.ChargingBoxInitializer.Instance.ShowPopup(true);
        }
	}
	/// <summary>
	/// Disabled after one press; it becomes clickable again when a betting state arrives from the
	/// join response or a state push.
	/// </summary>
	private void BtnX2Clicked() {
        controller.Request_BetX2TCC2();
        btnX2.interactable = false;
	}
	private void BtnLastTurnClicked() {
        controller.Request_BetLastTurnTCC2(); 
        btnLastTurn.interactable = false;
	}
	private void BtnChatClicked() {
		popupChat.Show (controller);
	}
	/// <summary>
	/// The result arrives in OnResponse_TipDealer.
	/// </summary>
	private void BtnTipClicked() {
        controller.Request_TipDealerTCC5();
	}
    #endregion
    #region Implement Listeners
    /// <summary>
    /// Rebuilds the table for a newly joined client: last dice in the history icons, current slot
    /// totals and chips, the UI for the current state, and all seats.
    /// </summary>
    public void OnResponse_JoinGame(TCC0_Response response) {
        // When present, the first three old dice index sprDices.
        if (response.OldDices.Length > 0) {
            for (int i = 0; i < 3; i++) {
                btnHistory.transform.GetChild(i).GetComponent<Image>().sprite = sprDices[response.OldDices[i]];
            }
        }

        if (response.GameState != (byte)EGameState.INNIT) {
            tfInGame.gameObject.SetActive(true);
        }
        textClock.transform.parent.gameObject.SetActive(false);
        // Betting starts disabled and is enabled only by the BETTING branch below.
        EnableAllBtnPayBet(false);
        ReDrawAllBtnPayBet(response.CurrentBets, response.TotalBets);
        switch (response.GameState)
        {
            case (byte)EGameState.INNIT:
            break;
            case (byte)EGameState.WAITTING:
            {
                textInGameEffect.PlayIsAboutInStart(() => {});
            }
            break;
            case (byte)EGameState.BETTING:
            {
                EnableAllBtnPayBet(true);
                textInGameEffect.PlayStartBet(() => {
                    textInGameEffect.PlayIdle();
                });
                // Restarts the clock from the server's remaining time, so a late joiner sees the
                // same deadline.
                StartCountDownTimeLeft(response.RemainTime);
                btnX2.interactable = true;
                btnLastTurn.interactable = true;
            }
            break;
            case (byte)EGameState.REVIEW:
            {
                goOutTimeBet.gameObject.SetActive(true);
            }
            break;
            case (byte)EGameState.DICES:
                break;
            case (byte)EGameState.ENGAME:
                break;
        }
        // Seat 0 is always the local user; seats 1 and up are filled in order from
        // response.Players, so seat i shows Players[i-1], and players beyond the seat count are
        // not shown.
        playerManager.ResetPlayers();
        BauCuaPlayer bauCuaPlayer = playerManager.GetPlayerByIndex(0);
        bauCuaPlayer.SetUser(AppConfig.ClientConfig.UserInfo.USER_ID, AppConfig.ClientConfig.UserInfo.AVATAR);
        bauCuaPlayer.SetCash(AppConfig.ClientConfig.UserInfo.CASH_GOLD);
        // Clicking a seat sends an effect request only when a non-empty effect name is supplied.
        bauCuaPlayer.SetOnClickListener((_userId, _effectName)=>{
            if (!string.IsNullOrEmpty(_effectName)) {
                controller.Request_EffectTCC10(_userId, _effectName);
            }
        });
        textCurPlayerFullname.text = AppConfig.ClientConfig.UserInfo.DISPLAY_NAME.StringMaxLength(8);
        for (int i = 1; i < playerManager.GetCount(); i++) {
            if (i-1 < response.Players.Length) {
                TCCPlayer player = response.Players[i-1];
                playerManager.GetPlayerByIndex(i).SetUser(player.UserId, player.Avatar);
                playerManager.GetPlayerByIndex(i).SetCash(player.Cash);
                playerManager.GetPlayerByIndex(i).SetOnClickListener((_userId, _effectName)=>{
                    if (!string.IsNullOrEmpty(_effectName)) {
                        controller.Request_EffectTCC10(_userId, _effectName);
                    }
                });
            }
        }
    }
    public void OnResponse_LeaveGame(TCC1_Response response) { }
    /// <summary>
    /// Handles the reply to the local user's single bet. Error code 2 opens a confirm dialog whose
    /// confirm button opens the charging popup; any other non-zero code shows the server message;
    /// both return before cash or chips change.
    /// </summary>
    public void OnResponse_Beted(TCC2_Response response) {
        if (response.ErrorCode != 0) {
            if (2 == response.ErrorCode) {
                ConfirmDialog confirmDialog = ConfirmDialog.Create("Số dư không đủ vui lòng nạp thêm.");
                confirmDialog.SetOnDismissedListener((cfd) => {
                    if (ConfirmDialog.Status.CONFIRM == cfd.GetStatus()) {
                        if (BrareVo.Home.ChargingBox.ChargingBoxInitializer.Instance) {
                            BrareVo.Home.ChargingBox.ChargingBoxInitializer.Instance.ShowPopup(true);
                        }
                    }
                });
                confirmDialog.SetBtnConfirmTitle("Nạp");
                confirmDialog.Show(PopupViewScript.Effect.NORMAL);
            } else {
                AlertDialog.Create(response.ErrorMsg).Show(PopupViewScript.Effect.NORMAL);
            }
            return;
        }
        // The server's cash becomes the global value and is shown on seat 0.
        AppConfig.ClientConfig.UserInfo.CASH_GOLD = response.CurrentCash;
        playerManager.GetPlayerByIndex(0).SetCash(AppConfig.ClientConfig.UserInfo.CASH_GOLD);
        int slotId = response.SlotId;
        int betIdx = System.Array.IndexOf(bets, response.CashBet);
        // A stake not found in bets draws no chip, and the slot label on the last line is then
        // also left as is.
        if (betIdx < 0) return;
        GameObject goChip = GetChip();
        // Naming the chip after its slot lets OnPush_ShowBetResult find and sweep it.
        goChip.name = string.Format("Chip-{0}",slotId);
        goChip.GetComponent<Image>().sprite = tfListBtnBet.GetChild(GetIndexBtnBet(betIdx)).Find("IconChip").GetComponent<Image>().sprite;
        // The chip starts on the stake button that was used and flies over 0.4 seconds to a random
        // spot inside the slot while turning slightly.
        goChip.transform.position = tfListBtnBet.GetChild(GetIndexBtnBet(betIdx)).position;
        goChip.SetActive(true);
        goChip.transform.Rotate(new Vector3(0, 0, Random.Range(0, 360)));
        goChip.transform.DOLocalMove(GetRandomChipPosition(slotId), 0.4f).SetEase(Ease.OutSine);
        goChip.transform.DOBlendableRotateBy(new Vector3(0, 0, Random.Range(-10, -25)), 0.4f, RotateMode.LocalAxisAdd);
        btnPayBets[slotId].SetCashBet(response.TotalBet);
    }
    /// <summary>
    /// Handles the reply to the x2 or last-turn request; errors are handled as in OnResponse_Beted.
    /// </summary>
    public void OnResponse_BetX2OrLastTurn(TCC6_Response response) {
        if (response.ErrorCode != 0) {
            if (2 == response.ErrorCode) {
                ConfirmDialog confirmDialog = ConfirmDialog.Create("Số dư không đủ vui lòng nạp thêm.");
                confirmDialog.SetOnDismissedListener((cfd) => {
                    if (ConfirmDialog.Status.CONFIRM == cfd.GetStatus()) {
                        if (BrareVo.Home.ChargingBox.ChargingBoxInitializer.Instance) {
                            BrareVo.Home.ChargingBox.ChargingBoxInitializer.Instance.ShowPopup(true);
                        }
                    }
                });
                confirmDialog.SetBtnConfirmTitle("Nạp");
                confirmDialog.Show(PopupViewScript.Effect.NORMAL);
            } else {
                AlertDialog.Create(response.ErrorMsg).Show(PopupViewScript.Effect.NORMAL);
            }
            return;
        }
        AppConfig.ClientConfig.UserInfo.CASH_GOLD = response.CurrentCash;
        playerManager.GetPlayerByIndex(0).SetCash(AppConfig.ClientConfig.UserInfo.CASH_GOLD);
        // Each entry has the form "slot|amount"; for example "3|1500" is split into chips 1000 and
        // 500 for slot 3.
        foreach (string cashBet in response.CashBets) {
            string[] arrCashBet = cashBet.Split('|');
            int slotId = arrCashBet[0].StringToInt();
            long betCash = arrCashBet[1].StringToLong();
            List<long> chips = ConvertToSmallChips(betCash);
            for (int i = 0; i < chips.Count; i++) {
                GameObject goChip = GetChip();
                goChip.name = string.Format("Chip-{0}",slotId);
                // Looks up the stake button by the chip's value, so each value ConvertToSmallChips
                // can return needs a child of that name; Transform.Find also matches inactive
                // children.
                goChip.GetComponent<Image>().sprite = tfListBtnBet.Find(""+chips[i]).Find("IconChip").GetComponent<Image>().sprite;
                goChip.transform.position = tfListBtnBet.Find(""+chips[i]).position;
                goChip.SetActive(true);
                goChip.transform.Rotate(new Vector3(0, 0, Random.Range(0, 360)));
                goChip.transform.DOLocalMove(GetRandomChipPosition(slotId), 0.4f).SetEase(Ease.OutSine);
                goChip.transform.DOBlendableRotateBy(new Vector3(0, 0, Random.Range(-10, -25)), 0.4f, RotateMode.LocalAxisAdd);
            }
        }
        // Slot labels are overwritten with the server's totals instead of being summed on the
        // client.
        for (int slotId = 0; slotId < response.CurrentBets.Length; slotId++) {
            btnPayBets[slotId].SetCashBet(response.CurrentBets[slotId]);
        }
    }
    /// <summary>
    /// Handles the reply to a tip; code 2 shows the server message in a confirm dialog that can
    /// open the charging popup, and other codes show an alert.
    /// </summary>
    public void OnResponse_TipDealer(TCC5_Response response) {
        if (response.ErrorCode != 0) {
            if (2 == response.ErrorCode) {
                ConfirmDialog confirmDialog = ConfirmDialog.Create(response.ErrorMsg);
                confirmDialog.SetOnDismissedListener((cfd) => {
                    if (ConfirmDialog.Status.CONFIRM == cfd.GetStatus()) {
                        if (BrareVo.Home.ChargingBox.ChargingBoxInitializer.Instance) {
                            BrareVo.Home.ChargingBox.ChargingBoxInitializer.Instance.ShowPopup(true);
                        }
                    }
                });
                confirmDialog.SetBtnConfirmTitle("Nạp");
                confirmDialog.Show(PopupViewScript.Effect.NORMAL);
            } else {
                AlertDialog.Create(response.ErrorMsg).Show(PopupViewScript.Effect.NORMAL);
            }
            return;
        }
        ShowDealerBubbleMsg(response.Msg);
        AppConfig.ClientConfig.UserInfo.CASH_GOLD = response.CurrentCash;
        playerManager.GetPlayerByIndex(0).SetCash(AppConfig.ClientConfig.UserInfo.CASH_GOLD);
        // The tip amount is split into chips that fly from the stake buttons to the dealer and
        // hide themselves when their rotation tween completes.
        List<long> chips = ConvertToSmallChips(response.CashBet);
        for (int i = 0; i < chips.Count; i++) {
            GameObject go = GetChip();
            go.name = string.Format("Chip-{0}",0);
            go.GetComponent<Image>().sprite = tfListBtnBet.Find(""+chips[i]).Find("IconChip").GetComponent<Image>().sprite;
            go.transform.position = tfListBtnBet.Find(""+chips[i]).position;
            go.SetActive(true);
            go.transform.Rotate(new Vector3(0, 0, Random.Range(0, 360)));
            go.transform.DOLocalMove(tfDealerIdle.localPosition, 0.4f).SetEase(Ease.OutSine);
            go.transform.DOBlendableRotateBy(new Vector3(0, 0, Random.Range(-10, -25)), 0.4f, RotateMode.LocalAxisAdd).OnComplete(()=>{
                go.SetActive(false);
            });
        }
    }
    /// <summary>
    /// Shows another user's x2 or last-turn bet: chips fly from that user's seat to each slot and
    /// the seat cash is updated; slot labels are not changed here. Users without a seat are
    /// ignored.
    /// </summary>
    public void OnPush_X2OrLastTurnBeted(TCC6_Push push) {
        BauCuaPlayer bauCuaPlayer = playerManager.FindPlayerWithUserId(push.UserId);
        if (bauCuaPlayer != null) {
            bauCuaPlayer.SetCash(push.CurrentCash);
            foreach (string cashBet in push.CashBets) {
                string[] arrCashBet = cashBet.Split('|');
                int slotId = arrCashBet[0].StringToInt();
                long betCash = arrCashBet[1].StringToLong();
                List<long> chips = ConvertToSmallChips(betCash);
                for (int i = 0; i < chips.Count; i++) {
                    GameObject goChip = GetChip();
                    goChip.name = string.Format("Chip-{0}",slotId);
                    goChip.GetComponent<Image>().sprite = tfListBtnBet.Find(""+chips[i]).Find("IconChip").GetComponent<Image>().sprite;
                    goChip.transform.position = bauCuaPlayer.transform.position;
                    goChip.SetActive(true);
                    goChip.transform.Rotate(new Vector3(0, 0, Random.Range(0, 360)));
                    goChip.transform.DOLocalMove(GetRandomChipPosition(slotId), 0.4f).SetEase(Ease.OutSine);
                    goChip.transform.DOBlendableRotateBy(new Vector3(0, 0, Random.Range(-10, -25)), 0.4f, RotateMode.LocalAxisAdd);
                }
            }
        }
    }
    /// <summary>
    /// Shows a bet by any user. Slot id 100 marks a tip: the dealer bubble shows the message and
    /// chips fly from the seat to the dealer and hide. Any other id moves chips from the seat into
    /// that slot.
    /// </summary>
    public void OnPush_Beted(TCC2_Push push) {
        List<long> chips = ConvertToSmallChips(push.CashBet);
        int slotId = push.SlotId;
        if (slotId == 100) {
            ShowDealerBubbleMsg(push.Msg);
            BauCuaPlayer bauCuaPlayer = playerManager.FindPlayerWithUserId(push.UserId);
            if (bauCuaPlayer != null) {
                foreach (long chip in chips) {
                    // Chips whose value is not in bets are skipped; for example 60000 splits into
                    // 50000 and 10000, and only the 10000 chip is drawn.
                    int betIdx = System.Array.IndexOf(bets, chip);
                    if (betIdx >= 0) {
                        GameObject go = GetChip();
                        go.name = string.Format("Chip-{0}",slotId);
                        go.GetComponent<Image>().sprite = tfListBtnBet.GetChild(GetIndexBtnBet(betIdx)).Find("IconChip").GetComponent<Image>().sprite;
                        go.transform.position = bauCuaPlayer.transform.position;
                        go.SetActive(true);
                        go.transform.Rotate(new Vector3(0, 0, Random.Range(0, 360)));
                        go.transform.DOLocalMove(tfDealerIdle.localPosition, 0.4f).SetEase(Ease.OutSine);
                        go.transform.DOBlendableRotateBy(new Vector3(0, 0, Random.Range(-10, -25)), 0.4f, RotateMode.LocalAxisAdd).OnComplete(()=>{
                            go.SetActive(false);
                        });
                    }
                }
                bauCuaPlayer.SetCash(push.CurrentCash);
            }
        } else {
            BauCuaPlayer bauCuaPlayer = playerManager.FindPlayerWithUserId(push.UserId);
            if (bauCuaPlayer != null) {
                foreach (long chip in chips) {
                    int betIdx = System.Array.IndexOf(bets, chip);
                    if (betIdx >= 0) {
                        GameObject go = GetChip();
                        go.name = string.Format("Chip-{0}",slotId);
                        go.GetComponent<Image>().sprite = tfListBtnBet.GetChild(GetIndexBtnBet(betIdx)).Find("IconChip").GetComponent<Image>().sprite;
                        go.transform.position = bauCuaPlayer.transform.position;
                        go.SetActive(true);
                        go.transform.Rotate(new Vector3(0, 0, Random.Range(0, 360)));
                        go.transform.DOLocalMove(GetRandomChipPosition(slotId), 0.4f).SetEase(Ease.OutSine);
                        go.transform.DOBlendableRotateBy(new Vector3(0, 0, Random.Range(-10, -25)), 0.4f, RotateMode.LocalAxisAdd);
                    }
                }
                bauCuaPlayer.SetCash(push.CurrentCash);
            } else {
                Debug.Log("bauCuaPlayer null or betIdx < 0");
            }
        }
        
    }
    /// <summary>
    /// Plays the round result. Losing slots' chips go to the dealer, then a three-step sequence
    /// pays winning slots, moves winnings to the players and finally updates seat cash and win
    /// labels.
    /// </summary>
    public void OnPush_ShowBetResult(TCC3_Push push) {
        goOutTimeBet.gameObject.SetActive(false);
        EnableAllBtnPayBet(false);
        bauCuaPlateBowl.PlayClose(()=>{
            bauCuaPlateBowl.PlayIdle();
        });
        textClock.transform.parent.gameObject.SetActive(false);
        for (int iDoor = 0; iDoor < btnPayBets.Length; iDoor++) {
            foreach (TCCPlayerWinLose playerWinLose in push.Players) { 
                // Stores the local user's new cash; this runs once per slot but gives the same
                // value each time.
                if (playerWinLose.UserId == AppConfig.ClientConfig.UserInfo.USER_ID) {
                    AppConfig.ClientConfig.UserInfo.CASH_GOLD = playerWinLose.CurrentCash;
                    break;
                }
            }
            // Winning slots below index 12 get a hover; winning slots from 12 up and all losing
            // slots have it hidden.
            if (System.Array.IndexOf(push.WinSlots, (byte)iDoor) >= 0 ) {
                if (iDoor < 12) {
                    btnPayBets[iDoor].tfHover.gameObject.SetActive(true);
                } else{
                    btnPayBets[iDoor].tfHover.gameObject.SetActive(false);
                }
            } else {
                btnPayBets[iDoor].tfHover.gameObject.SetActive(false);
                // Every chip named for a losing slot moves to the dealer over 0.7 seconds and is
                // hidden when done.
                foreach (Transform tf in tfChips) {
                    if (tf.name == string.Format("Chip-{0}",iDoor)) {
                        tf.DOLocalMove(tfDealerIdle.localPosition, 0.7f).SetEase(Ease.OutSine);
                        tf.DOBlendableRotateBy(new Vector3(0, 0, Random.Range(-10, -25)), 0.7f, RotateMode.LocalAxisAdd).OnComplete(()=>{
                            tf.gameObject.SetActive(false);
                        });
                    }
                }
            }
        }
        // Win labels are set only for the local user and only where WinLoseCash is positive.
        foreach (TCCSlotPayCash spc in push.MoneyPaySlots) {
            foreach (TCCPayCash pc in spc.Players) {
                if (pc.UserId == AppConfig.ClientConfig.UserInfo.USER_ID) {
                    if (pc.WinLoseCash > 0) {
                        btnPayBets[spc.SlotId].SetCashWin(pc.xWinCash, pc.WinCash);
                    }
                }
            }
        }
        // Each step tweens the dealer marker to the scale it already has, so nothing visibly
        // changes; the tweens only space the three OnComplete actions 0.7 seconds apart in order.
        Sequence movesChip = DOTween.Sequence();
        movesChip.Append(tfDealerIdle.DOScale(tfDealerIdle.transform.localScale, 0.7f).OnComplete(()=>{
            // Step one: the dealer's payout for each slot is split into chips that fly from the
            // dealer to random spots in that slot.
            foreach (TCCSlotPayCash spc in push.MoneyPaySlots) {
                Debug.Log("spc.TotalPayMoney: " + spc.TotalPayMoney);
                List<long> chips = ConvertToSmallChips(spc.TotalPayMoney);
                foreach (long chip in chips) {
                    GameObject goChip = GetChip();
                    goChip.name = string.Format("Chip-{0}", spc.SlotId);
                    goChip.GetComponent<Image>().sprite = tfListBtnBet.Find(""+chip).Find("IconChip").GetComponent<Image>().sprite;
                    // Local positions are copied across different parents here and in
                    // GetRandomChipPosition, so these parents are expected to share one coordinate
                    // space.
                    goChip.transform.localPosition = tfDealerIdle.localPosition;
                    goChip.SetActive(true);
                    goChip.transform.Rotate(new Vector3(0, 0, Random.Range(0, 360)));
                    goChip.transform.DOLocalMove(GetRandomChipPosition(spc.SlotId), 0.7f).SetEase(Ease.OutSine);
                    goChip.transform.DOBlendableRotateBy(new Vector3(0, 0, Random.Range(-10, -25)), 0.7f, RotateMode.LocalAxisAdd);
                }
            }
        }));
        // Step two: clears the table, then moves each winner's amount from their slot to their
        // seat, hiding each chip on arrival; winners without a seat get no chips.
        movesChip.Append(tfDealerIdle.DOScale(tfDealerIdle.transform.localScale, 0.7f).OnComplete(()=>{
            ClearAllChips();
            foreach (TCCSlotPayCash spc in push.MoneyPaySlots) {
                foreach (TCCPayCash pc in spc.Players) {
                    if (pc.WinLoseCash > 0) {
                        List<long> chips = ConvertToSmallChips(pc.WinLoseCash);
                        BauCuaPlayer bauCuaPlayer = playerManager.FindPlayerWithUserId(pc.UserId);
                        if (bauCuaPlayer != null) {
                            foreach (long chip in chips) {
                                GameObject goChip = GetChip();
                                goChip.name = string.Format("Chip-{0}", spc.SlotId);
                                goChip.GetComponent<Image>().sprite = tfListBtnBet.Find(""+chip).Find("IconChip").GetComponent<Image>().sprite;
                                goChip.transform.localPosition = GetRandomChipPosition(spc.SlotId);
                                goChip.SetActive(true);
                                goChip.transform.Rotate(new Vector3(0, 0, Random.Range(0, 360)));
                                goChip.transform.DOLocalMove(bauCuaPlayer.transform.localPosition, 0.7f).SetEase(Ease.OutSine);
                                goChip.transform.DOBlendableRotateBy(new Vector3(0, 0, Random.Range(-10, -25)), 0.7f, RotateMode.LocalAxisAdd).OnComplete(()=>{
                                    goChip.gameObject.SetActive(false);
                                });
                            }
                        }
                    }
                }
            }
        }));
        // Step three: clears the table, plays the coin particles if the local user won, then sets
        // win amount and cash on every seated player.
        movesChip.Append(tfDealerIdle.DOScale(tfDealerIdle.transform.localScale, 0.7f).OnComplete(()=>{
            ClearAllChips();
            foreach (TCCPlayerWinLose playerWinLose in push.Players) {
                if (playerWinLose.UserId == AppConfig.ClientConfig.UserInfo.USER_ID) {
                    if (playerWinLose.WinLoseCash > 0) {
                        psCoinDrop.gameObject.SetActive(true);
                        psCoinDrop.Play();
                        Utils.delayTime(this, 2, () => {
                            psCoinDrop.gameObject.SetActive(false);
                        });
                    }
                }
                BauCuaPlayer bauCuaPlayer = playerManager.FindPlayerWithUserId(playerWinLose.UserId);
                if (bauCuaPlayer != null) {
                    bauCuaPlayer.SetCashWin(playerWinLose.WinLoseCash);
                    bauCuaPlayer.SetCash(playerWinLose.CurrentCash);
                }
            }
        }));
    }
    /// <summary>
    /// Sets the result faces before the bowl opens; the history icons change only after both the
    /// text effect and the bowl animation have finished.
    /// </summary>
    public void OnPush_ShowDiceResults(TCC4_Push push) {
        goOutTimeBet.gameObject.SetActive(false);
        EnableAllBtnPayBet(false);
        textClock.transform.parent.gameObject.SetActive(false);
        for (int i = 0; i < 3; i++) {
            tfDiceResults.GetChild(i).GetComponent<Image>().sprite = sprDiceResults[push.Dices[i]];
        }
        textInGameEffect.PlayOpenBowl(() => {
            bauCuaPlateBowl.PlayOpen(()=>{
                for (int i = 0; i < 3; i++) {
                    btnHistory.transform.GetChild(i).GetComponent<Image>().sprite = sprDices[push.Dices[i]];
                }
            });
        });
        tfInGame.gameObject.SetActive(true);
    }
    /// <summary>
    /// Every state change first disables betting, hides the clock and idles the bowl; states
    /// without a case below get only this reset.
    /// </summary>
    public void OnPush_ChangeGameState(TCC5_Push push) {
        EnableAllBtnPayBet(false);
        textClock.transform.parent.gameObject.SetActive(false);
        bauCuaPlateBowl.PlayIdle();
        switch (push.GameState)
        {
            case (int)EGameState.WAITTING:
            {
                // A new round clears chips, slot totals and win labels, then plays the intro text
                // followed by the dealer animation, which is hidden after a delay of 4 through
                // Utils.delayTime.
                ClearAllChips();
                ResetCashBetInAllBtnPayBet();
                tfInGame.gameObject.SetActive(true);
                textInGameEffect.PlayIsAboutInStart(() => {
                    textInGameEffect.PlayIdle();
                    dealerAnimation.gameObject.SetActive(true);
                    dealerAnimation.state.SetAnimation(0, "1", false);
                    Utils.delayTime(this, 4, () => {
                        dealerAnimation.gameObject.SetActive(false);
                    });
                });
                foreach (BauCuaBtnPayBet btn in btnPayBets) {
                    btn.tfHover.gameObject.SetActive(false);
                }
            }
            break;
            case (int)EGameState.BETTING:
            {
                // Re-enables the x2 and last-turn buttons that a press disabled in the previous
                // round.
                btnX2.interactable = true;
                btnLastTurn.interactable = true;
                EnableAllBtnPayBet(true);
                tfInGame.gameObject.SetActive(true);
                ResetCashBetInAllBtnPayBet();
                EnableAllBtnPayBet(true);
                textInGameEffect.PlayStartBet(() => {
                    textInGameEffect.PlayIdle();
                });
                StartCountDownTimeLeft(push.RemainTime);
            }
            break;
            // Shows the out-of-time marker and counts down the server's remaining time.
            case (int)EGameState.REVIEW:
            {
                goOutTimeBet.gameObject.SetActive(true);
                textInGameEffect.PlayIdle();
                StartCountDownTimeLeft(push.RemainTime);
            }
            break;
        }
    }
    /// <summary>
    /// A negative cash value marks a user who left, whose seat is reset. Otherwise the user's seat
    /// is refreshed, or the first empty seat is taken; when none is free the user is not shown.
    /// </summary>
    public void OnPush_OtherUserJoinOrLeaveGame(TCC0_Push push) {
        if (push.Player.Cash < 0) {
            BauCuaPlayer bauCuaPlayer = playerManager.FindPlayerWithUserId(push.Player.UserId);
            if (bauCuaPlayer != null) {
                bauCuaPlayer.Reset();
            }
        } else {
            BauCuaPlayer bauCuaPlayer = playerManager.FindPlayerWithUserId(push.Player.UserId);
            if (bauCuaPlayer == null) {
                bauCuaPlayer = playerManager.GetEmptyPlayer();
            }
            if (bauCuaPlayer != null) {
                bauCuaPlayer.SetUser(push.Player.UserId, push.Player.Avatar);
                bauCuaPlayer.SetCash(push.Player.Cash);
                bauCuaPlayer.SetOnClickListener((_userId, _effectName)=>{
                    if (!string.IsNullOrEmpty(_effectName)) {
                        controller.Request_EffectTCC10(_userId, _effectName);
                    }
                });
            }
        }
        
    }
    /// <summary>
    /// Animates the local user's own effect from seat 0 to the target seat; nothing is shown on
    /// error or when the effect or either seat is missing.
    /// </summary>
    public void OnResponse_Effect(TCC10_Response response) {
        if (response.ErrorCode != 0) {
            AlertDialog.Create(response.ErrorMsg).Show(PopupViewScript.Effect.NORMAL);
            return;
        }
        BauCuaPlayer bauCuaPlayerFrom = playerManager.GetPlayerByIndex(0);
        BauCuaPlayer bauCuaPlayerTo = playerManager.FindPlayerWithUserId(response.ToID);
        GameObject goEffectSource = Static.Instance.popupEffects.FindEffectByName(response.Action);
        if (goEffectSource != null && bauCuaPlayerFrom != null && bauCuaPlayerTo != null) {
            // The effect is cloned under the effects parent, plays its sound, and runs only after
            // its 0.5-second flight ends.
            GameObject goEffect = Instantiate(goEffectSource, playerManager.GetTransformEffects());
            goEffect.transform.localPosition = bauCuaPlayerFrom.transform.localPosition;
            goEffect.GetComponent<InGameEffect>().PlaySound();
            goEffect.transform.DOLocalMove(bauCuaPlayerTo.transform.localPosition, 0.5f).OnComplete(()=> {
                goEffect.GetComponent<InGameEffect>().Run();
            });
        }
    }
    /// <summary>
    /// Same animation as OnResponse_Effect, but between two seats given by the server, so it plays
    /// only when both users are seated.
    /// </summary>
    public void OnPush_Effect(TCC10_Push push) {
        BauCuaPlayer bauCuaPlayerFrom = playerManager.FindPlayerWithUserId(push.FromID);
        BauCuaPlayer bauCuaPlayerTo = playerManager.FindPlayerWithUserId(push.ToID);
        GameObject goEffectSource = Static.Instance.popupEffects.FindEffectByName(push.Action);
        if (goEffectSource != null && bauCuaPlayerFrom != null && bauCuaPlayerTo != null) {
            GameObject goEffect = Instantiate(goEffectSource, playerManager.GetTransformEffects());
            goEffect.transform.localPosition = bauCuaPlayerFrom.transform.localPosition;
            goEffect.GetComponent<InGameEffect>().PlaySound();
            goEffect.transform.DOLocalMove(bauCuaPlayerTo.transform.localPosition, 0.5f).OnComplete(()=> {
                goEffect.GetComponent<InGameEffect>().Run();
            });
        }
    }
    #endregion
    #region Functions
    /// <summary>
    /// Splits an amount into chips greedily from the largest value down. The loop stops at index 1,
    /// so the smallest chip returned is 100 and any remainder below 100 is not shown. Example: 1650
    /// gives 1000, 500, 100 with 50 left. Zero or negative amounts give an empty list.
    /// </summary>
    List<long> ConvertToSmallChips(long cash) {
        // chips has value 50 100 500 1000 5000 10000 50000 100000 500000
        long cashConvert = cash;
        List<long> chipSlots = new List<long>();
        long[] chips = {50,100,500,1000,5000,10000,50000,100000,500000};
        for (int i = chips.Length-1; i > 0; i--) {
            long mod = cashConvert/chips[i];
            if (mod > 0) {
                for (int j = 0; j < mod; j++) {
                    chipSlots.Add(chips[i]);
                    cashConvert -= chips[i];
                }
            }
        }
        return chipSlots;
    }
    /// <summary>
    /// Redraws a joined table: slot labels come from currentBets, and chips for totalBets are
    /// placed directly at random spots without animation. Both arrays are indexed by slot.
    /// </summary>
    void ReDrawAllBtnPayBet(long[] currentBets, long[] totalBets) {
        for (int slotId = 0; slotId < currentBets.Length; slotId++) {
            btnPayBets[slotId].SetCashBet(currentBets[slotId]);
        }
        for (int i = 0; i < totalBets.Length; i++) {
            int slotId = i;
            List<long> chips = ConvertToSmallChips(totalBets[i]);
            for (int j = 0; j < chips.Count; j++) {
                GameObject goChip = GetChip();
                goChip.name = string.Format("Chip-{0}",slotId);
                goChip.GetComponent<Image>().sprite = tfListBtnBet.Find("" + chips[j]).Find("IconChip").GetComponent<Image>().sprite;
                goChip.SetActive(true);
                goChip.transform.Rotate(new Vector3(0, 0, Random.Range(0, 360)));
                goChip.transform.localPosition = GetRandomChipPosition(slotId);
            }
        }
    }
    /// <summary>
    /// Returns the slot's local position plus a random offset whose range depends on the slot
    /// group; slots above 20 get no offset. Example: slot 3 at (100, 50) gives x from 52 to 147 and
    /// y from 20 to 79, since the integer Random.Range excludes its upper bound.
    /// </summary>
    Vector3 GetRandomChipPosition(int doorIdx) {
        Vector3 v3 = btnPayBets[doorIdx].transform.localPosition;
        if (doorIdx <= 5) {
            v3.x += Random.Range(-48,48);
            v3.y += Random.Range(-30,30);
        } else if (doorIdx <= 11) {
            v3.x += Random.Range(-43,43);
            v3.y += Random.Range(-21,21);
        } else if (doorIdx <= 13) {
            v3.x += Random.Range(-12,12);
            v3.y += Random.Range(-11,11);
        } else if (doorIdx <= 15) {
            v3.x += Random.Range(-6,6);
            v3.y += Random.Range(-21,21);
        } else if (doorIdx <= 18) {
            v3.x += Random.Range(-20,20);
            v3.y += Random.Range(-6,6);
        } else if (doorIdx <= 20) {
            v3.x += Random.Range(-6,6);
            v3.y += Random.Range(-20,20);
        } 
        return v3;
    }
    /// <summary>
    /// Sets both enabled and interactable, so a disabled slot neither takes clicks nor shows as
    /// active.
    /// </summary>
    void EnableAllBtnPayBet(bool enable) {
        foreach (BauCuaBtnPayBet btn in btnPayBets) {
            btn.GetComponent<Button>().enabled = enable;
            btn.GetComponent<Button>().interactable = enable;
        }
    }
    void ResetCashBetInAllBtnPayBet() {
        foreach (BauCuaBtnPayBet btn in btnPayBets) {
            btn.SetCashBet(0);
            btn.SetCashWin(0, 0);
        }
    }
    Coroutine coroutineCountDownTimeLeft;
    /// <summary>
    /// Stops any running countdown first so only one coroutine writes the clock text.
    /// </summary>
    void StartCountDownTimeLeft(long timeLeft) {
        if (coroutineCountDownTimeLeft != null) {
			StopCoroutine (coroutineCountDownTimeLeft);
		}
		coroutineCountDownTimeLeft = StartCoroutine (CountDownTimeLeft (timeLeft));
    }
    /// <summary>
    /// Shows the clock and switches to the out-of-time animation under 5 seconds. The text changes
    /// after each one-second wait; for a time of 3 it shows 3 at once, then 3, 2, 1 and 0, ending
    /// after about 4 seconds.
    /// </summary>
    IEnumerator CountDownTimeLeft(long timeLeft) {
        textClock.transform.parent.gameObject.SetActive(true);
        textClock.text = Utils.SecondsTimeFormatted(timeLeft);
        textClock.transform.parent.GetComponent<Animator>().Play("Clock_Idle");
        if (timeLeft > 0 && timeLeft < 5) {
            textClock.transform.parent.GetComponent<Animator>().Play("Clock_OutTime");
        }
        for (long i = timeLeft; i >= 0; i--) {
            yield return new WaitForSeconds(1);
            if (i < 5) {
                textClock.transform.parent.GetComponent<Animator>().Play("Clock_OutTime");
            }
            textClock.text = Utils.SecondsTimeFormatted(i);
        }
    }
    /// <summary>
    /// Restarting the hide coroutine gives the newest message a full second before the bubble
    /// hides.
    /// </summary>
    void ShowDealerBubbleMsg(string msg) {
        textMsgBubbleDealer.text = msg;
        textMsgBubbleDealer.transform.parent.gameObject.SetActive(true);
        if (coroutineShowBubbleDealer != null) {
            StopCoroutine(coroutineShowBubbleDealer);
        }
        coroutineShowBubbleDealer = StartCoroutine(IEShowDealerBubbleMsg());
    }
    /// <summary>
    /// Returns the screen to the state Awake leaves it in: empty seats, hidden table, disabled x2
    /// and last-turn buttons, zeroed slot labels and no chips.
    /// </summary>
    public void ResetGameWhenReconnect() {
        playerManager.ResetPlayers();
        tfInGame.gameObject.SetActive(false);
        // Sets the button handlers again; each button keeps a single copy of its handler.
        AddButtonListener();
        dealerAnimation.gameObject.SetActive(false);
        goOutTimeBet.gameObject.SetActive(false);
        btnX2.interactable = false;
        btnLastTurn.interactable = false;
        textMsgBubbleDealer.transform.parent.gameObject.SetActive(false);
        ResetCashBetInAllBtnPayBet();
        ClearAllChips();
    }
    IEnumerator IEShowDealerBubbleMsg() {
        yield return new WaitForSeconds(1);
        textMsgBubbleDealer.transform.parent.gameObject.SetActive(false);
    }
    #endregion
    /// <summary>
    /// Only app cash-changed messages are handled; they show the global cash on seat 0.
    /// </summary>
    public new void HandleMessage(MessageCode Code, MessageType Type, object Msg) {
        if (Code == MessageCode.APP && Type == MessageType.CashChanged) {
            playerManager.GetPlayerByIndex(0).SetCash(AppConfig.ClientConfig.UserInfo.CASH_GOLD);
        }
    }
    protected override void HideLoadingProgress(params object[] parameters)
    {
        base.HideLoadingProgress(parameters);
    }
    protected override void HideReconnecting(params object[] parameters)
    {
        // Hides the loading overlay shown by OpenReconnecting once reconnecting ends.
        base.HideReconnecting(parameters);
        Static.Instance.ShowLoading(false, 30);
    }

    protected override void OpenRetryPopup(params object[] parameters)
    {
        // Hides the loading overlay and starts the network again when the retry popup opens.
        base.OpenRetryPopup(parameters);
        Static.Instance.ShowLoading(false, 30);
        Network.Network.StartNetwork();
    }
    protected override void OpenReconnecting(params object[] parameters)
    {
        base.OpenReconnecting(parameters);
        Static.Instance.ShowLoading(true, 30);
    }

    protected override void OpenLoadingProgress(params object[] parameters)
    {
        base.OpenLoadingProgress(parameters);
    }
}
