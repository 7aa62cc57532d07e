/*
 * Runs the betting screen of the greyhound race: Awake binds child components by fixed paths under
 * "Bg", and the public methods are called from outside to refresh player seats, the six betting
 * doors, the countdown and the results. Seats come from a TaiXiuPlayerManager in which seat 0 is
 * treated as the local player, and doors come from a GreyhoundRacingDoorManager indexed by
 * position. Bets are animated by spawning pooled chip objects on a seat and tweening them into a
 * door; all-in bets are first split into chip denominations by ConvertToSmallerCoin. Header
 * buttons forward to the GreyhoundRacingView singleton, and server effect replies or pushes fly an
 * effect prefab between two seats.
 */
using Controller.GamePlay.GreyhoundRacing;
using CoUp.View;
using DG.Tweening;
using epic.common;
using BrareVo.Home.ChargingBox;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Utilites;
using View.GamePlay.TaiXiu;

namespace View.GamePlay.GreyhoundRacing
{

    public class GreyhoundRacingBettingViewScript : MonoBehaviour
    {
        private TaiXiuPlayerManager _playerManager;
        private GreyhoundRacingDoorManager _bettingManager;
        private GreyhoundRacingChipsBetManager _chipBetManager;
        private GreyhoundRacingCountDownTime countDownTime;
        private UIButton btnHistory;
        private UIButton btnRanking;
        private UIButton btnHelp;
        private Button btnIAP;
        [SerializeField]
        private Transform tfEffects;
        [SerializeField]
        private Image[] imgResult;
        private Text txtMoneyWin;
        /// <summary>
        /// Chip denominations in ascending order; ConvertToSmallerCoin walks this table from its
        /// last entry down, so the order matters.
        /// </summary>
        private long[] arrMoney = new long[] { 100, 500, 1000, 2000, 5000, 10000, 50000, 100000, 500000, 1000000, 5000000, 10000000, 50000000, 1000000000 };
        private GameObject ObjNotBetFullTime;

        [NonSerialized]
        public GreyhoundRacingController controller = null;

        /// <summary>
        /// Holds the number of chips produced by the most recent ConvertToSmallerCoin call, which
        /// resets it each time.
        /// </summary>
        private long CountChip = 0;
        // Use this for initialization
        void Awake()
        {
            // Every lookup here uses a fixed child path, so a renamed or missing child makes
            // GetComponent run on null and throw during Awake.
            _bettingManager = transform.Find("Bg/DogBet").GetComponent<GreyhoundRacingDoorManager>();
            _playerManager = transform.Find("Bg/Players").GetComponent<TaiXiuPlayerManager>();
            _chipBetManager = transform.Find("Bg/Chips").GetComponent<GreyhoundRacingChipsBetManager>();
            countDownTime = transform.Find("Bg/Header/txtCountTime").GetComponent<GreyhoundRacingCountDownTime>();
            btnHistory = transform.Find("Bg/Header/btnHistory").GetComponent<UIButton>();
            btnRanking = transform.Find("Bg/Header/btnRanking").GetComponent<UIButton>();
            btnHelp = transform.Find("Bg/Header/btnHelp").GetComponent<UIButton>();
            btnIAP = transform.Find("Bg/Players/MePlayer/Info/bgInfo").GetComponent<Button>();
            txtMoneyWin = transform.Find("Bg/txtMoneyWin").GetComponent<Text>();
            ObjNotBetFullTime = transform.Find("Bg/ObjNotBetFullTime").gameObject;
            btnHistory.onClick.AddListener(BtnHistoryClick);
            btnRanking.onClick.AddListener(BtnRankingClick);
            btnHelp.onClick.AddListener(BtnHelpClick);
            btnIAP.onClick.AddListener(BtnIAPClick);
        }

        void BtnHistoryClick()
        {
            GreyhoundRacingView.Instance.BtnHistoryClick();
        }

        void BtnRankingClick()
        {
            GreyhoundRacingView.Instance.BtnTopGameClick();
        }

        void BtnHelpClick()
        {
            GreyhoundRacingView.Instance.BtnHelpClick();
        }

        /// <summary>
        /// Opens the charging popup only when its initializer instance exists; otherwise the click
        /// does nothing.
        /// </summary>
        void BtnIAPClick()
        {
            if (ChargingBoxInitializer.Instance)
            {
                ChargingBoxInitializer.Instance.ShowPopup(true);
            }
        }

        public void ShowObjNotBetFullTime(bool isShow)
        {
            ObjNotBetFullTime.SetActive(isShow);
        }

        /// <summary>
        /// Re-finds the chip manager when it is still unset, so this can be called before Awake has
        /// run.
        /// </summary>
        public void InitChip(long[] chips)
        {
            if (_chipBetManager == null)
            {
                _chipBetManager = transform.Find("Bg/Chips").GetComponent<GreyhoundRacingChipsBetManager>();
            }
            _chipBetManager.InitChip(chips);
        }

        /// <summary>
        /// Shows the round's win or loss for 3 real seconds, then hides the text and puts it back
        /// at its start position.
        /// </summary>
        public IEnumerator UpdateMoneyWin(long money)
        {
            // Non-negative amounts get a "+" prefix, so 5000 shows as "+" followed by the
            // formatted 5000.
            txtMoneyWin.text = string.Format(money >= 0 ? "+{0}" : "{0}", MoneyHelper.FormatNumberAbsolute(money));
            txtMoneyWin.gameObject.SetActive(true);
            // Both tweens last 1 second: the text moves to y = -190 and scales to 2 while the
            // coroutine waits.
            txtMoneyWin.transform.DOLocalMoveY(-190, 1);
            txtMoneyWin.transform.DOScale(2, 1);
            // The seat balance comes from the client's stored user cash, not from the money
            // argument.
            _playerManager.GetPlayerByPos(0).UpdateMoney(AppConfig.ClientConfig.UserInfo.CASH_GOLD);
            // Real-time waiting keeps the 3-second display length independent of Time.timeScale.
            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(3f));
            txtMoneyWin.gameObject.SetActive(false);
            // Restores the start position so the next call tweens from the same place; the scale
            // is not reset here.
            txtMoneyWin.transform.localPosition = new Vector2(-160, -250);
        }

        public void UpdateMyMoney(long cash)
        {
            TaiXiuPlayerView playerView = _playerManager.GetPlayerByPos(0);
            if (playerView != null)
            {
                playerView.UpdateMoney(cash);
            }
        }

        /// <summary>
        /// Fills the seat at pos and wires its avatar click to request an effect from the
        /// controller.
        /// </summary>
        public void FillBasicPlayerInfo(long userId, int pos, string avatar, long cash, string nickname)
        {
            TaiXiuPlayerView playerView = _playerManager.GetPlayerByPos(pos);
            if (playerView != null)
            {
                playerView.FillBasicInfo(userId, nickname, cash, avatar);
                playerView.SetAvatarClickListener((_userId, _effectName) =>
                {
                    // Clicks that carry no effect name send nothing.
                    if (!string.IsNullOrEmpty(_effectName))
                    {
                        controller.Request_EffectDOG10(_userId, _effectName);
                    }
                });
            }
        }

        public void ClearAllPlayerInfo()
        {
            _playerManager.ClearAllPlayerInfo();
        }

        public void RemovePlayer(int pos)
        {
            TaiXiuPlayerView playerView = _playerManager.GetPlayerByPos(pos);
            if (playerView != null)
            {
                playerView.HidePlayer();
            }
        }

        /// <summary>
        /// The Unity null check skips the update when the countdown component is gone.
        /// </summary>
        public void UpdateCountTime(long remaintime, bool isYellow)
        {
            if (countDownTime)
                countDownTime.CountTime(remaintime, isYellow);
        }

        /// <summary>
        /// Reads indexes 0 to 5, so totalmoneys must hold at least six entries, one per door.
        /// </summary>
        public void UpdateTotalMoney(long[] totalmoneys)
        {
            for (int i = 0; i < 6; i++)
            {
                GreyhoundRacingDoorBettingView doorView = _bettingManager.GetDoorBetByPos(i);
                if (doorView != null)
                {
                    doorView.UpdateTotalMoney(totalmoneys[i]);
                }
            }
        }

        public void UpdateWinFactors(int id, float[] winFactors)
        {
            GreyhoundRacingDoorBettingView doorView = _bettingManager.GetDoorBetByPos(id);
            if (doorView != null)
            {
                doorView.UpdateWinFactors(winFactors);
            }
        }

        /// <summary>
        /// Each door's own bet is cleared before it is set, so the array replaces the shown values
        /// instead of adding to them.
        /// </summary>
        public void UpdatMyBets(long[] mybets)
        {
            for (int i = 0; i < 6; i++)
            {
                GreyhoundRacingDoorBettingView doorView = _bettingManager.GetDoorBetByPos(i);
                if (doorView != null)
                {
                    doorView.ResetMyBet();
                    doorView.UpdateMyBet(mybets[i]);
                }
            }
        }

        /// <summary>
        /// Sets one door's own-bet value without clearing it first, unlike UpdatMyBets.
        /// </summary>
        public void UpdateMyBetOneDoor(long cash, int id)
        {
            GreyhoundRacingDoorBettingView doorView = _bettingManager.GetDoorBetByPos(id);
            if (doorView != null)
            {
                doorView.UpdateMyBet(cash);
            }
        }

        public void UpdateToTalMoneyOneDoor(long cash, int id)
        {
            GreyhoundRacingDoorBettingView doorView = _bettingManager.GetDoorBetByPos(id);
            if (doorView != null)
            {
                doorView.UpdateTotalMoney(cash);
            }
        }

        /// <summary>
        /// Gives the local target position for a chip in the door; a missing door yields
        /// Vector3.zero.
        /// </summary>
        Vector3 GetPos(int pos)
        {
            GreyhoundRacingDoorBettingView doorView = _bettingManager.GetDoorBetByPos(pos);
            if (doorView != null)
            {
                return doorView.GetPos();
            }
            return Vector3.zero;
        }

        /// <summary>
        /// Animates one bet by another seat: the money updates at once, one chip flies, and the
        /// door total updates after 0.5 s.
        /// </summary>
        public IEnumerator PlayerBetChip(int pos, int id, long total, long currentcash, Sprite sprChip)
        {
            TaiXiuPlayerView taiXiuPlayerView = _playerManager.GetPlayerByPos(pos);
            if (taiXiuPlayerView != null)
            {
                _playerManager.GetPlayerByPos(pos).UpdateMoney(currentcash);
                // The chip move is started, not awaited; the 0.5 s wait below matches the tween
                // length, so the total changes about when the chip lands.
                StartCoroutine(IEMoveChipToDoorBet(id, _playerManager.GetPlayerByPos(pos).transform, new Vector2(0.3f, 0.3f), sprChip));
                yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.5f));
                UpdateToTalMoneyOneDoor(total, id);
            }
        }

        public void PlayerChatInRacing(int pos, string txt)
        {
            TaiXiuPlayerView taiXiuPlayerView = _playerManager.GetPlayerByPos(pos);
            if (taiXiuPlayerView != null)
            {
                taiXiuPlayerView.PlayerChat(txt);
            }
        }

        /// <summary>
        /// Animates an all-in by another seat: the bet is split into chips and one chip is launched
        /// per frame before the door total updates.
        /// </summary>
        public IEnumerator PlayerAllInChip(int pos, int id, long total, long currentcash, long chipbet)
        {
            if (_playerManager == null)
            {
                yield break;
            }
            TaiXiuPlayerView taiXiuPlayerView = _playerManager.GetPlayerByPos(pos);
            if (taiXiuPlayerView != null)
            {
                _playerManager.GetPlayerByPos(pos).UpdateMoney(currentcash);
                // For example, a chipbet of 1,600 gives one 1000 chip, one 500 chip and one 100
                // chip, so three chips fly.
                Dictionary<long, long> dic = ConvertToSmallerCoin(chipbet);
                foreach (long chipkey in dic.Keys)
                {
                    Sprite sprite = GreyhoundRacingView.Instance.GetSpriteChip(chipkey);

                    for (int i = 0; i < dic[chipkey]; i++)
                    {
                        StartCoroutine(IEMoveChipToDoorBet(id, _playerManager.GetPlayerByPos(pos).transform, new Vector2(0.3f, 0.3f), sprite));
                        // Yielding a frame between spawns staggers the chips instead of launching
                        // them all together.
                        yield return null;
                    }
                }
                yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.5f));
                UpdateToTalMoneyOneDoor(total, id);
            }
        }

        /// <summary>
        /// Same staggered chip flight for the local seat, but at full starting scale, and without
        /// changing the seat balance or the door total.
        /// </summary>
        public IEnumerator MeAllIn(int id, long chipbet)
        {
            if (_playerManager == null)
            {
                yield break;
            }
            TaiXiuPlayerView taiXiuPlayerView = _playerManager.GetPlayerByPos(0);
            if (taiXiuPlayerView != null)
            {
                Dictionary<long, long> dic = ConvertToSmallerCoin(chipbet);
                foreach (long chipkey in dic.Keys)
                {
                    Sprite sprite = GreyhoundRacingView.Instance.GetSpriteChip(chipkey);

                    for (int i = 0; i < dic[chipkey]; i++)
                    {
                        StartCoroutine(IEMoveChipToDoorBet(id, _playerManager.GetPlayerByPos(0).transform, Vector2.one, sprite));
                        yield return null;
                    }
                }
                yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.5f));
            }
        }

        public void ResetDataDoorBet()
        {
            _bettingManager.ResetDataDoorBet();
        }

        public Transform GetChipSelect()
        {
            return _chipBetManager.GetChipSelect();
        }

        /// <summary>
        /// Sends back to the pool every chip sitting under any of the six doors.
        /// </summary>
        public void ResetChipInDoorBets()
        {
            for (int i = 0; i < 6; i++)
            {
                GreyhoundRacingDoorBettingView door = _bettingManager.GetDoorBetByPos(i);
                if (door != null)
                {
                    // Walked from the last child, so a recycled chip leaving the door skips none.
                    for (int c = door.transform.childCount - 1; c >= 0; c--)
                    {
                        Transform chip = door.transform.GetChild(c);
                        // Chips are recognised by their object name containing the first startup
                        // pool's prefab name; other children of the door stay in place.
                        if (chip.name.Contains(Co.ObjectPool.instance.startupPools[0].prefab.name))
                        {
                            Co.ObjectPool.Recycle(chip.gameObject);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Spawns a pooled chip on the seat's transform, reparents it to door pos, and tweens it
        /// into the door over 0.5 s.
        /// </summary>
        public IEnumerator IEMoveChipToDoorBet(int pos, Transform oldparent, Vector2 scale, Sprite sprChip)
        {
            GameObject chip = Co.ObjectPool.Spawn(Co.ObjectPool.instance.startupPools[0].prefab, oldparent, Vector3.zero, Quaternion.identity);
            chip.transform.localScale = scale;
            chip.GetComponent<Image>().sprite = sprChip;
            // Reparenting after spawning keeps the chip's on-screen spot at the seat, so the local
            // move below travels from seat to door.
            chip.transform.SetParent(_bettingManager.GetDoorBetByPos(pos).transform);
            // The scale tween is not yielded, so it shrinks the chip to 0.3 while the move runs.
            chip.transform.DOScale(0.3f, 0.5f).WaitForCompletion();
            yield return chip.transform.DOLocalMove(GetPos(pos), 0.5f).WaitForCompletion();
            yield return null;
        }

        /// <summary>
        /// Fades the chip in while it jumps to toPos with power 10 and one hop, then snaps it to
        /// newPos and recycles it one frame later.
        /// </summary>
        public IEnumerator IeJumpChip(GameObject chipObj, Vector3 toPos, Vector3 newPos, float dur)
        {
            StartCoroutine(UIUtils.FadeIn(chipObj.GetComponent<Image>(), dur));
            yield return chipObj.transform.DOLocalJump(toPos, 10, 1, dur).WaitForCompletion();
            chipObj.transform.localPosition = newPos;
            yield return null;
            Co.ObjectPool.Recycle(chipObj);
        }

        /// <summary>
        /// Greedy split into denominations, largest first. For example, 1,250 gives 1000 × 1 (250
        /// left), then 100 × 2 (50 left); no denomination divides 50, so that part makes no chip
        /// and the result is {1000: 1, 100: 2} with CountChip 3.
        /// </summary>
        public Dictionary<long, long> ConvertToSmallerCoin(long money)
        {
            Dictionary<long, long> dic = new Dictionary<long, long>();
            long flag = money;
            CountChip = 0;
            for (int count = arrMoney.Length - 1; count >= 0; count--)
            {
                // Only denominations that fit at least once are added, so each key appears once
                // and the dictionary holds no zero counts.
                if (flag / arrMoney[count] > 0)
                {
                    dic.Add(arrMoney[count], flag / arrMoney[count]);
                    CountChip += flag / arrMoney[count];
                    flag = flag % arrMoney[count];
                }
            }
            return dic;
        }

        /// <summary>
        /// The index selects one of the result image slots, and id selects which dog image is
        /// loaded into it.
        /// </summary>
        public void ShowResult(int index, int id)
        {
            GreyhoundRacingView.Instance.GetAtlasDog(imgResult[index], id);
        }

        /// <summary>
        /// Handles the server's answer to the local player's effect request: it refreshes the
        /// player's money and flies the effect from the local seat to the target seat.
        /// </summary>
        public void OnResponseEffect(GameProtocol.RAD.RAD10_Response response)
        {
            // Any non-zero error code shows the server message and stops, so no money change or
            // effect happens.
            if (response.ErrorCode != 0)
            {
                AlertDialog.Create(response.ErrorMsg).Show();
                return;
            }

            Debug.Log("OnResponseEffectOnResponseEffect");

            // bắn tiền
            if (_playerManager == null)
            {
                return;
            }
            TaiXiuPlayerView playerMe = _playerManager.GetPlayerByPos(0);
            if (playerMe != null)
            {
                // Reads the balance from stored user info, which suggests the effect's cost is
                // already applied there.
                playerMe.UpdateMoney(AppConfig.ClientConfig.UserInfo.CASH_GOLD);
            }

            // chay hieu ung bay bo bia
            TaiXiuPlayerView playerEnd = _playerManager.GetPlayerByUserId(response.ToID);
            GameObject hieu_ung_bay_bo_bia = Static.Instance.popupEffects.FindEffectByName(response.Action);

            Debug.Log("playerEnd: " + playerEnd);

            // The effect plays only when the prefab is found by action name and both seats exist;
            // otherwise nothing is shown.
            if (hieu_ung_bay_bo_bia != null && playerMe != null && playerEnd != null)
            {
                // The effect is placed under tfEffects so that seat effect-point local positions
                // serve as start and end points.
                GameObject goEffect = Instantiate(hieu_ung_bay_bo_bia, tfEffects);
                goEffect.transform.localPosition = playerMe.pointEffect.localPosition;

                goEffect.GetComponent<InGameEffect>().PlaySound();
                // The sound plays at launch, and the effect's main animation runs only after the
                // 0.5 s flight ends.
                goEffect.transform.DOLocalMove(playerEnd.pointEffect.localPosition, 0.5f).OnComplete(() =>
                {
                    goEffect.GetComponent<InGameEffect>().Run();
                });
            }
        }

        /// <summary>
        /// Plays an effect that another player sent, flying it from the sender's seat to the
        /// receiver's seat; it does not touch any balance.
        /// </summary>
        public void OnPushEffect(GameProtocol.RAD.RAD10_Push push)
        {
            // chay hieu ung bay bo bia
            if (_playerManager == null)
            {
                return;
            }

            TaiXiuPlayerView playerBegin = _playerManager.GetPlayerByUserId(push.FromID);
            TaiXiuPlayerView playerEnd = _playerManager.GetPlayerByUserId(push.ToID);
            GameObject hieu_ung_bay_bo_bia = Static.Instance.popupEffects.FindEffectByName(push.Action);

            // Any of the sender, receiver or prefab missing, such as a player no longer seated,
            // skips the effect silently.
            if (hieu_ung_bay_bo_bia != null && playerBegin != null && playerEnd != null)
            {
                GameObject goEffect = Instantiate(hieu_ung_bay_bo_bia, tfEffects);
                goEffect.transform.localPosition = playerBegin.pointEffect.localPosition;

                goEffect.GetComponent<InGameEffect>().PlaySound();
                // The flight and the Run on arrival work the same way as in OnResponseEffect.
                goEffect.transform.DOLocalMove(playerEnd.pointEffect.localPosition, 0.5f).OnComplete(() =>
                {
                    goEffect.GetComponent<InGameEffect>().Run();
                });
            }
        }
    }
}
