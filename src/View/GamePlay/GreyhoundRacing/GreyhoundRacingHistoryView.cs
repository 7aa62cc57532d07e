using System.Collections.Generic;
using CoUp.View;
using DG.Tweening;
using GameProtocol.RAD;
using Model.Network;
using UnityEngine;

namespace View.GamePlay.GreyhoundRacing
{
    /// <summary>
    /// The local player's past races (panel PanelHistory): one row per race with the session, the
    /// time, the finishing order, the bets on each dog and the winnings.
    /// </summary>
    public class GreyhoundRacingHistoryView : MonoBehaviour
    {
        [SerializeField]
        Transform tranPopup;
        [SerializeField]
        Transform tranParentItem;
        [SerializeField]
        GreyhoundRacingItemHistoryBetingView itemPrefab;
        [SerializeField]
        UIButton btnClose;

        readonly List<GameObject> items = new List<GameObject>();
        bool listening;

        /// <summary>
        /// Shows the panel and asks for the history (RAD8); the rows come with the reply.
        /// </summary>
        public void OpenHistory()
        {
            tranPopup.DOKill();
            if (!listening)
            {
                listening = true;
                btnClose.onClick.AddListener(CloseHistory);
            }
            gameObject.SetActive(true);
            ClearItems();
            tranPopup.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
            SocketClientLobby.Instance.GreyhoundRacingRequestHistory(ShowHistory);
        }

        void ShowHistory(RacingDogHistoryByUser[] histories)
        {
            if (this == null)
                return;
            ClearItems();
            itemPrefab.gameObject.SetActive(false);
            foreach (RacingDogHistoryByUser history in histories)
            {
                GreyhoundRacingItemHistoryBetingView item = Instantiate(itemPrefab, tranParentItem);
                item.gameObject.SetActive(true);
                item.InitData(history.GameSession, history.CreateTime, history.Result ?? new byte[0], history.CashBets ?? new long[0], history.WinCash);
                items.Add(item.gameObject);
            }
        }

        void ClearItems()
        {
            foreach (GameObject item in items)
            {
                Destroy(item);
            }
            items.Clear();
        }

        void CloseHistory()
        {
            tranPopup.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(() => gameObject.SetActive(false));
        }
    }
}
