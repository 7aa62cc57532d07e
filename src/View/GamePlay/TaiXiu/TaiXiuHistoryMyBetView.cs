/*
 * Fills a scroll list with one pooled row per history entry. Rows are placed in array order, and
 * the list is then scrolled to the top. Closing returns every row of that prefab to the pool and
 * hides the popup. ShowDetail reruns InitData if grid has not been found yet.
 */
namespace View.GamePlay.TaiXiu
{
    using System.Collections.Generic;
    using CoUp.View;
    using GameProtocol.BSF;
    using UnityEngine;
    using UnityEngine.UI;
    using Co;

    public class TaiXiuHistoryMyBetView : MonoBehaviour
    {
        /// <summary>
        /// An index into the object pool's startup pools. Spawning and recycling both use it, so
        /// rows go out and come back to the same pool.
        /// </summary>
        private const int PoolItemDetailIndex = 8;

        private Transform tranPopup;
        private UIButton btnClose;
        public Transform grid;
        private ScrollRect scrollRect;
        void Awake()
        {
            InitData();
        }
        private void InitData()
        {
            tranPopup = transform.Find("Popup");
            btnClose = tranPopup.Find("background/btnClose").GetComponent<UIButton>();

            grid = transform.Find("Popup/background/ScrollView/Viewport/Content");
            scrollRect = transform.Find("Popup/background/ScrollView").GetComponent<ScrollRect>();
            //Event

            btnClose.onClick.AddListener(BtnCloseClick);
        }

        public void ShowDetail(BSFHistoryByUser[] bSFHistoryByUser, Dictionary<byte, string> dictionary)
        {
            // Covers ShowDetail being called before Awake has run, while the child lookups are
            // still unset.
            if (grid == null)
            {
                InitData();
            }
            Debug.Log("bSFHistoryByUser: " + bSFHistoryByUser.Length);
            for (int i = 0; i < bSFHistoryByUser.Length; i++)
            {
                GameObject go = ObjectPool.Spawn(ObjectPool.instance.startupPools[PoolItemDetailIndex].prefab, grid, Vector3.zero, Quaternion.identity);
                // Sibling index i keeps rows in array order under the content transform.
                go.transform.SetSiblingIndex(i);
                go.GetComponent<ItemTaiXiuHistoryMyBet>().ShowDetail(bSFHistoryByUser[i].GameSession, bSFHistoryByUser[i].WinCash, bSFHistoryByUser[i].CashBets, bSFHistoryByUser[i].Dices, dictionary);
            }
            // (0, 1) is the top end of a vertical scroll, so the newest list always opens at its
            // first row.
            scrollRect.normalizedPosition = Vector2.up;
        }

        void BtnCloseClick()
        {
            // Every spawned row of the prefab is returned to the pool, so the next ShowDetail
            // starts from an empty list.
            ObjectPool.RecycleAll(ObjectPool.instance.startupPools[PoolItemDetailIndex].prefab);
            gameObject.SetActive(false);
        }

    }
}
