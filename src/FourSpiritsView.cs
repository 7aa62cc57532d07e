/*
 * Drives the screen of a four-door betting round: it shows the round state the server reports,
 * lets the player pick a chip amount and bet on a door, and animates chips, card results and
 * winnings. FourSpiritsController sends the requests and calls back OnResponse_UpdateGameSate,
 * OnResponse_Beted and OnPush_Refun, which update the door buttons, the seat list in
 * playersManager and the cash stored in AppConfig. While the screen is shown, a coroutine asks for
 * the round state every 3 seconds, and a countdown coroutine asks once more when its timer reaches
 * zero. betIndex, set by the chip buttons, picks which entry of bets every door click sends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Base.Utils;
using Broadcast;
using CoreBase;
using DG.Tweening;
using epic.common;
using GameProtocol;
using GameProtocol.LPG;
using Interface;
using BrareVo.Pokemon;
using UnityEngine;
using UnityEngine.UI;

public class FourSpiritsView : ScreenScript
{
    /// <summary>
    /// The server's GameState number is cast to this enum, so 0, 1 and 2 map to BETTING, DICES and
    /// REFUND in declaration order.
    /// </summary>
    public enum EGameState
    {
        BETTING,
        DICES,
        REFUND
    }

    [Header("Container")]
    [SerializeField] private Transform inGame;
    [SerializeField] private Button btnGuide;
    [SerializeField] private Button btnHistories;
    [SerializeField] private Button btnHonors;
    [SerializeField] private Button btnChat;
    [SerializeField] private Button btnClose;
    [SerializeField] private FourSpiritsCardsManager cardsManager;
    [SerializeField] private Transform tfListBtnBet;
    [SerializeField] private FourSpiritsBtnPayBet[] btnPayBets;
    [SerializeField] private Transform tfCardResults;
    [SerializeField] private Text textDealerScore;
    [SerializeField] private Text textSession;
    [SerializeField] private Text textTimeLeft;
    [SerializeField] private Text textRefunTimeLeft;
    [SerializeField] private Text textChicken;
    [SerializeField] private Text textUserCount;
    [SerializeField] private Text textWinCash;
    [SerializeField] private Transform tfChips;
    [SerializeField] private FourSpiritsPlayersManager playersManager;

    [Header("Popups")]
    [SerializeField] public FourSpiritsPopupHistories popupHistories;
    [SerializeField] public FourSpiritsPopupHonors popupHonors;
    [SerializeField] public FourSpiritsPopupChat popupChat;
    [SerializeField] public FourSpiritsPopupGuide popupGuide;

    [SerializeField] private PokemonBigWin jackpotEffect;

    [Header("Sprites")]
    [SerializeField] private Sprite sprDotRed;
    [SerializeField] private Sprite sprDotGray;

    /// <summary>
    /// Child 0 of tfChips, kept inactive as the template that GetChip clones; the pool search
    /// starts at child 1 to skip it.
    /// </summary>
    private GameObject goChipTemp;
    /// <summary>
    /// Allowed chip amounts; chip buttons are matched to them by parsing each button's name as a
    /// number.
    /// </summary>
    private long[] bets = new long[5] { 100, 500, 1000, 5000, 10000 };
    private bool isShow;
    private FourSpiritsController controller;
    /// <summary>
    /// Index into bets; it stays 0, the 100 chip, until a chip button is clicked.
    /// </summary>
    private int betIndex;
    private Vector3 startTextWinCashPos;

    /// <summary>
    /// Set at the end of InitGameScriptInAwake and cleared in DestroyGameScript.
    /// </summary>
    public static FourSpiritsView Instance;

    /// <summary>
    /// Reuses a controller already made by Show, and opens the chat popup with it as soon as one
    /// exists.
    /// </summary>
    protected override IController CreateController()
    {
        if (controller == null)
        {
            controller = new FourSpiritsController(this);
        }

        popupChat.Show(true, controller);
        return controller;
    }

    protected override void InitGameScriptInAwake()
    {
        base.InitGameScriptInAwake();
        AddButtonListener();

        goChipTemp = tfChips.GetChild(0).gameObject;
        goChipTemp.SetActive(false);

        cardsManager.Init();

        for (int i = 0; i < btnPayBets.Length; i++)
        {
            // Copied per iteration so each door's handler sends its own index; bets[betIndex] is
            // read at click time, so the chip selected at that moment is the one bet.
            byte doorIdx = (byte) i;
            FourSpiritsBtnPayBet btnPayBet = btnPayBets[i];
            btnPayBet.Init();
            btnPayBet.button.onClick.AddListener(() => { controller.Request_BetLPG2(bets[betIndex], doorIdx); });
        }

        for (int i = 0; i < tfListBtnBet.childCount; i++)
        {
            int _i = i;
            Button btnBet = tfListBtnBet.GetChild(i).GetComponent<Button>();
            // Only buttons whose name parses to one of the bets amounts stay visible, and the
            // hover mark starts on the one for bets[betIndex].
            btnBet.gameObject.SetActive(
                bets.Contains(btnBet.name.StringToLong())
            );
            btnBet.transform.Find("Hover").gameObject.SetActive(
                Array.IndexOf(bets, btnBet.name.StringToLong()) == betIndex
            );
            // A click makes the chip's index in bets the new betIndex and moves the hover mark to
            // this child by its position _i; a name not found in bets leaves both unchanged.
            btnBet.onClick.AddListener(() =>
            {
                int idx = Array.IndexOf(bets, btnBet.name.StringToLong());
                if (idx >= 0)
                {
                    betIndex = idx;
                    for (int j = 0; j < tfListBtnBet.childCount; j++)
                    {
                        tfListBtnBet.GetChild(j).transform.Find("Hover").gameObject.SetActive(_i == j);
                    }
                }
            });
        }

        // Kept so each win label in OnPush_Refun starts from here after the last one floated up.
        startTextWinCashPos = textWinCash.transform.parent.localPosition;

        playersManager.ResetPlayers();

        Instance = this;
    }

    protected override void InitGameScriptInStart()
    {
        base.InitGameScriptInStart();
    }

    protected override void DestroyGameScript()
    {
        base.DestroyGameScript();

        Instance = null;
    }

    /// <summary>
    /// Maps an index in bets to the child of tfListBtnBet whose name parses to that amount, e.g.
    /// betIdx 2 finds the child named for 1000; returns -1 if none matches.
    /// </summary>
    private int GetIndexBtnBet(int betIdx)
    {
        for (int i = 0; i < tfListBtnBet.childCount; i++)
        {
            if (tfListBtnBet.GetChild(i).name.StringToLong() == bets[betIdx])
                return i;
        }

        return -1;
    }

    private GameObject GetChip()
    {
        GameObject go = null;
        // Reuses the first inactive chip after the template, so chips hidden at the end of their
        // flight are recycled.
        for (int i = 1; i < tfChips.childCount; i++)
        {
            if (!tfChips.GetChild(i).gameObject.activeSelf)
            {
                go = tfChips.GetChild(i).gameObject;
                break;
            }
        }

        //If not available in the pool, create new object
        if (go == null)
        {
            go = Instantiate(goChipTemp, tfChips);
        }

        go.SetActive(true);
        // Moved to the last sibling so the newest chip draws above earlier ones.
        go.transform.SetSiblingIndex(tfChips.childCount - 1);

        return go;
    }

    private void ClearAllChips()
    {
        foreach (Transform transform in tfChips)
        {
            transform.gameObject.SetActive(false);
        }
    }

    private void AddButtonListener()
    {
        btnGuide.onClick.AddListener(BtnGuideClicked);
        btnHistories.onClick.AddListener(BtnHistoriesClicked);
        btnHonors.onClick.AddListener(BtnHonorsClicked);
        btnChat.onClick.AddListener(BtnChatClicked);
        btnClose.onClick.AddListener(BtnCloseClicked);
    }

    private void BtnGuideClicked()
    {
        popupGuide.Show(PopupViewScript.Effect.NORMAL);
    }

    private void BtnHistoriesClicked()
    {
        popupHistories.Show(controller);
    }

    private void BtnHonorsClicked()
    {
        popupHonors.Show(controller);
    }

    private void BtnChatClicked()
    {
        popupChat.Show(!popupChat.isShow, controller);
    }

    private void BtnCloseClicked()
    {
        Show(false);
    }

    public void OnResponse_UpdateGameSate(LPG1_Response response)
    {
        // A reply with a nonzero ErrorCode leaves the screen unchanged.
        if (response.ErrorCode != 0) return;

        Debug.Log("(EGameState)response.GameState: " + (EGameState) response.GameState);
        switch ((EGameState) response.GameState)
        {
            //Game is betting
            case EGameState.BETTING:
                // Betting restarts the doors, hides the card results and refund timer, and counts
                // down from RemainTime seconds.
                foreach (FourSpiritsBtnPayBet btnPayBet in btnPayBets)
                {
                    btnPayBet.Reset();
                }

                tfCardResults.gameObject.SetActive(false);
                textRefunTimeLeft.transform.parent.gameObject.SetActive(false);

                StartCountDownTimeLeft(textTimeLeft, response.RemainTime);
                // Indexes 0 to 3 are the four doors; each gets its MyBet and BetMoney entry.
                for (int i = 0; i < 4; i++)
                {
                    btnPayBets[i].UpdateBetting(response.MyBet[i], response.BetMoney[i]);
                }

                foreach (FourSpiritsBtnPayBet btnPayBet in btnPayBets)
                {
                    btnPayBet.button.enabled = true;
                }
                break;

            //Game is dices
            case EGameState.DICES:
            //Game is refund
            case EGameState.REFUND:
                // DICES and REFUND share this branch: the refund timer counts down and door
                // buttons stop taking clicks.
                StartCountDownTimeLeft(textRefunTimeLeft, response.RemainTime);

                foreach (FourSpiritsBtnPayBet btnPayBet in btnPayBets)
                {
                    btnPayBet.button.enabled = false;
                }

                // Entry 4 of Dices holds the three cards shown in tfCardResults, next to entries 0
                // to 3 for the doors. They are drawn only when all five entries exist.
                if (response.Dices.Count >= 5)
                {
                    textTimeLeft.transform.parent.gameObject.SetActive(false);
                    tfCardResults.gameObject.SetActive(true);
                    for (int i = 0; i < 3; i++)
                    {
                        FourSpiritsCard card = tfCardResults.GetChild(i).GetComponent<FourSpiritsCard>();
                        cardsManager.SetCard(card, response.Dices[4][i]);
                    }
                }

                // WinPoints[4] is the score shown beside those cards, under the same five-entry
                // check.
                if (response.WinPoints.Length >= 5)
                {
                    textDealerScore.transform.parent.gameObject.SetActive(true);
                    textDealerScore.text = String.Format("{0}", response.WinPoints[4]);
                }

                // Each door gets its win type, points and cards from the same index of WinSlots,
                // WinPoints and Dices.
                for (int i = 0; i < btnPayBets.Length && response.Dices.Count >= 4; i++)
                {
                    btnPayBets[i].SetResult(cardsManager,
                        (FourSpiritsBtnPayBet.EWinType) response.WinSlots[i], response.WinPoints[i],
                        response.Dices[i]);
                }
                break;
        }

        // Runs after the switch in every state, so histories, jackpot, session and user count
        // refresh on each poll.
        for (int i = 0; i < 4; i++)
        {
            btnPayBets[i].UpdateHistory(response.Histories[i], sprDotRed, sprDotGray);
        }

        textChicken.text = epic.common.Utils.formatNumber(response.JackPot);
        textSession.text = String.Format("#{0}", response.GameSession);
        textUserCount.text = epic.common.Utils.abbreviateNumber(response.UserCount, 2);

        // Seats whose user is missing from the reply are cleared first so the next loop can reuse
        // them; seats with a negative userId count as empty and are skipped.
        foreach (FourSpiritsPlayer player in playersManager.players)
        {
            if (player.userId >= 0)
            {
                LPG_Player a = response.Players.Find((LPG_Player x) => x.UserId == player.userId);
                if (a == null)
                {
                    player.Reset();
                }
            }
        }

        // Users without a seat take the next empty one; when GetEmptyPlayer returns null, that
        // user is not shown.
        foreach (LPG_Player player in response.Players)
        {
            FourSpiritsPlayer p = playersManager.FindPlayerWithUserId(player.UserId);
            if (p == null)
            {
                FourSpiritsPlayer playerEmpty = playersManager.GetEmptyPlayer();
                if (playerEmpty != null)
                    playerEmpty.SetUser(player.UserId, player.Avatar);
            }
        }
    }

    public void OnResponse_Beted(LPG2_Response response)
    {
        if (response.ErrorCode != 0) return;

        // The server's slot is the door index for both the chip's target and the UpdateBetting
        // call.
        int slot = response.Slot;

        // A CashBet that is not one of the bets amounts returns here, before the cash update and
        // the chip animation.
        int idxBet = Array.IndexOf(bets, response.CashBet);
        if (idxBet < 0)
            return;

        // Stores the new balance and broadcasts CashChanged so views that show cash can refresh.
        AppConfig.ClientConfig.UserInfo.CASH_GOLD = response.CurrentCash;
        BroadcastReceiver.Instance.BroadcastMessage(MessageCode.APP, MessageType.CashChanged, null);

        GameObject go = GetChip();
        go.name = String.Format("Chip-{0}", slot);
        // The chip takes the sprite and start position of the matching chip button. It then flies
        // for 0.6 s to the door, offset by up to 30 units each way, with a little extra spin.
        go.GetComponent<Image>().sprite =
            tfListBtnBet.GetChild(GetIndexBtnBet(idxBet)).Find("Chip").GetComponent<Image>().sprite;
        go.transform.position = tfListBtnBet.GetChild(GetIndexBtnBet(idxBet)).position;
        go.SetActive(true);
        go.transform.Rotate(new Vector3(0, 0, UnityEngine.Random.Range(0, 360)));
        Vector3 endPos = btnPayBets[slot].transform.localPosition;
        endPos.x += UnityEngine.Random.Range(-30, 30);
        endPos.y += UnityEngine.Random.Range(-30, 30);
        go.transform.DOLocalMove(
            endPos, 0.6f).SetEase(Ease.OutSine);
        go.transform.DOBlendableRotateBy(new Vector3(0, 0, UnityEngine.Random.Range(-10, -25)), 0.6f,
                RotateMode.LocalAxisAdd)
            .OnComplete(() =>
            {
                // Hiding the chip when it lands returns it to the pool for GetChip.
                go.gameObject.SetActive(false);
            });
        btnPayBets[slot].UpdateBetting(response.MyBet, response.BetMoney);
    }

    public void OnPush_Refun(LPG0_Push push)
    {
        AppConfig.ClientConfig.UserInfo.CASH_GOLD = push.CurrentCash;
        BroadcastReceiver.Instance.BroadcastMessage(MessageCode.APP, MessageType.CashChanged, null);
        // IsJackpot 1 plays the big-win effect. Any other value floats the amount up 150 units
        // while it fades out over 2 seconds.
        if (push.IsJackpot == 1)
        {
            jackpotEffect.Show(push.WinCash, () => { });
        }
        else
        {
            textWinCash.transform.parent.gameObject.SetActive(true);
            // Zero and positive amounts get a plus sign, e.g. 2500 becomes "+" followed by 2500
            // formatted; negative amounts keep their own minus sign.
            textWinCash.text = (push.WinCash >= 0 ? "+" : String.Empty) + push.WinCash.formatNumber();
            textWinCash.transform.parent.localPosition = startTextWinCashPos;
            textWinCash.transform.parent.GetComponent<CanvasGroup>().alpha = 1;
            textWinCash.transform.parent.DOLocalMove(startTextWinCashPos + new Vector3(0, 150, 0), 2);
            textWinCash.transform.parent.GetComponent<CanvasGroup>().DOFade(0, 2).OnComplete(() =>
            {
                textWinCash.transform.parent.gameObject.SetActive(false);
            });
        }
    }

    public void Show(bool show)
    {
        // Reset runs on both show and hide, clearing texts and doors before the next round state
        // comes in.
        Reset();
        if (show)
        {
            inGame.gameObject.SetActive(true);
            isShow = true;

            // Opens from 1.5 times size and alpha 0 to full size and alpha 1 over 0.3 s.
            inGame.transform.localScale = new Vector3(1.5f, 1.5f, 0);
            inGame.GetComponent<CanvasGroup>().alpha = 0;
            inGame.GetComponent<CanvasGroup>().DOFade(1, 0.3f);
            inGame.transform.DOScale(Vector3.one, 0.3f);

            if (controller == null)
            {
                controller = new FourSpiritsController(this);
            }

            // Stopping an earlier poll first leaves a single polling coroutine when Show(true) is
            // called again.
            if (coroutineRequestUpdateGameState != null)
            {
                StopCoroutine(coroutineRequestUpdateGameState);
            }

            coroutineRequestUpdateGameState = StartCoroutine(IERequestUpdateGameState());

            if (popupChat.isShow)
            {
                popupChat.Show(true, controller);
            }

            if (EventManager.Instance != null)
            {
                // Subscribed only while shown; when this topic is published, the screen closes
                // itself through OtherUserLogined.
                EventManager.Instance.SubscribeTopic(EventManager.CLOSE_FEATURE_POPUP, OtherUserLogined);
            }
        }
        else
        {
            Base.Utils.EventManager.Instance.UnSubscribeTopic(Base.Utils.EventManager.CLOSE_FEATURE_POPUP,
                OtherUserLogined);
            inGame.transform.GetComponent<CanvasGroup>().DOFade(0, 0.3f);
            inGame.transform.DOScale(new Vector3(1.5f, 1.5f, 1), 0.3f).OnComplete(() =>
            {
                // isShow turns false only when the close tween ends, so the polling loop can still
                // send a request during the fade.
                isShow = false;
                inGame.gameObject.SetActive(false);
            });
        }
    }

    private void OtherUserLogined()
    {
        Show(false);
    }

    public void Reset()
    {
        textWinCash.transform.parent.gameObject.SetActive(false);
        tfCardResults.gameObject.SetActive(false);
        textDealerScore.transform.parent.gameObject.SetActive(false);
        textSession.text = "#0";
        textTimeLeft.transform.parent.gameObject.SetActive(false);
        textRefunTimeLeft.transform.parent.gameObject.SetActive(false);
        textChicken.text = "0";
        textUserCount.text = "0";

        foreach (FourSpiritsBtnPayBet btnPayBet in btnPayBets)
        {
            btnPayBet.Reset();
        }
    }

    private Coroutine coroutineCountDownTimeLeft;
    private Coroutine coroutineRequestUpdateGameState;

    private void StartCountDownTimeLeft(Text text, long time)
    {
        // Only one countdown runs at a time; starting a new one stops the running one.
        StopCountDownTimeLeft();
        coroutineCountDownTimeLeft = StartCoroutine(IECountDownTimeLeft(text, time));
    }

    private void StopCountDownTimeLeft()
    {
        if (coroutineCountDownTimeLeft != null)
        {
            StopCoroutine(coroutineCountDownTimeLeft);
        }
    }

    IEnumerator IECountDownTimeLeft(Text text, long time)
    {
        // A zero or negative time shows nothing and sends no request.
        if (time <= 0)
            yield break;

        text.transform.parent.gameObject.SetActive(true);
        // Counts from time down to 0 once a second, e.g. time 3 shows 3, 2, 1, 0, and at 0 asks
        // the controller for the new round state.
        for (long i = time; i >= 0; i--)
        {
            text.text = Utils.SecondsTimeFormatted(i);
            if (i <= 0 && controller != null)
            {
                controller.Request_UpdateGameStateLPG1();
            }

            yield return new WaitForSeconds(1);
        }
    }

    IEnumerator IERequestUpdateGameState()
    {
        // Sends a request at once and then every 3 seconds, ending at the first check after isShow
        // turns false.
        while (isShow)
        {
            if (controller != null)
                controller.Request_UpdateGameStateLPG1();
            yield return new WaitForSeconds(3);
        }
    }
}
