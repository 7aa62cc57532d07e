/*
 * Runs the history tab. Three category buttons switch between the exchange, charging and transfer
 * lists, and each switch asks AccountBoxViewScript.Instance to request that list. The account
 * popup passes each reply to the matching Show method. That method destroys the rows under its
 * holder and spawns one pooled row per record, or shows the shared no-data object when the array
 * is empty. BtnCategories and goCategories are indexed in parallel.
 */
using GameProtocol.ACC;
using GameProtocol.COU;
using GameProtocol.PAY;
using UnityEngine;
using UnityEngine.UI;

namespace BrareVo.Home.AccountBox
{
    public class HistoryViewScript : MonoBehaviour
    {
        [Header("Button Categories")]
        [SerializeField] Transform TabsHolder;
        [SerializeField] private Button[] BtnCategories;

        [Header("Tabs Containers")]
        [SerializeField] private GameObject[] goCategories;

        [Header("Holders")]
        public GameObject goNoData;
        public Transform holderExchanger;
        public Transform holderCharging;
        public Transform holderTransfer;

        [SerializeField] private Sprite spr_active;
        [SerializeField] private Sprite spr_inactive;

        private void Start()
        {
            for (int i = 0; i < BtnCategories.Length; i++)
            {
                // Copies i so each listener keeps its own value; capturing the loop variable
                // itself would make every button pass BtnCategories.Length.
                int index = i;
                BtnCategories[i].onClick.AddListener(() =>
                {
                    BtnCategoriesClicked(index);
                });
            }
        }

        /// <summary>
        /// The clicked category gets the active look and its container, and only that category
        /// sends a request. Index 0 requests exchange, 1 charging and 2 transfer, so the button
        /// order in the inspector decides which list each button loads. goCategories must have at
        /// least as many entries as BtnCategories.
        /// </summary>
        void BtnCategoriesClicked(int index)
        {
            for (int i = 0; i < BtnCategories.Length; i++)
            {
                Image image = BtnCategories[i].GetComponent<Image>();
                Text text = BtnCategories[i].transform.Find("Text").GetComponent<Text>();

                if (index == i)
                {
                    image.sprite = spr_active;
                    text.color = new Color32(255, 255, 255, 255);
                    goCategories[i].SetActive(true);

                    if (index == 0)
                    {
                        BtnExchangeHistoryClicked();
                    }
                    else if (index == 1)
                    {
                        BtnChargingHistoryClicked();
                    }
                    else if (index == 2)
                    {
                        BtnTransferHistoryClicked();
                    }
                }
                else
                {
                    goCategories[i].SetActive(false);
                    image.sprite = spr_inactive;
                    text.color = new Color32(34, 30, 34, 255);
                }
            }
        }

        /// <summary>
        /// Public because the account popup calls it after a charge to refresh the exchange list.
        /// </summary>
        public void BtnExchangeHistoryClicked()
        {
            AccountBoxViewScript.Instance.RequestGetExchangeHistories();
        }

        private void BtnChargingHistoryClicked()
        {
            AccountBoxViewScript.Instance.RequestGetChargingHistories();
        }

        private void BtnTransferHistoryClicked()
        {
            AccountBoxViewScript.Instance.RequestGetTransferHistories();
        }

        /// <summary>
        /// Opening always resets to the exchange category and requests it; closing does nothing
        /// here.
        /// </summary>
        public void OpenTab(bool isOpen)
        {
            if (isOpen)
            {
                BtnCategoriesClicked(0);
            }
        }

        public void ShowExchangeHistories(CashoutHistory[] histories)
        {
            // Unity delays Destroy until later in the frame, so removing children inside this loop
            // does not disturb the iteration.
            if (holderExchanger.childCount > 0)
            {
                foreach (Transform child in holderExchanger)
                {
                    Destroy(child.gameObject);
                }
            }

            // goNoData is shared by all three lists, so the list drawn last decides whether it is
            // visible.
            if (histories.Length > 0)
            {
                goNoData.SetActive(false);
                for (int i = 0; i < histories.Length; i++)
                {
                    CashoutHistory data = histories[i];
                    // The prefab is picked by its position in the pool's startup list, so each
                    // list depends on the pool's configured order. The scale and position are then
                    // reset so the row sits at the holder's origin at unit scale.
                    GameObject itemPrefab = Co.ObjectPool.Spawn(Co.ObjectPool.instance.startupPools[2].prefab, holderExchanger, Vector3.zero, Quaternion.identity);
                    itemPrefab.transform.localScale = Vector3.one;
                    itemPrefab.transform.localPosition = Vector3.zero;
                    HistoryItemScript item = itemPrefab.GetComponent<HistoryItemScript>();
                    // Row numbers start at 1, so the first record is shown as 1.
                    item.UpdateExchangeInfor(i + 1, data.ItemId, data.NumberCard, data.Seri, data.TimeCashout, data.Price, data.Status);
                }
            }
            else
            {
                goNoData.SetActive(true);
            }
        }

        public void ShowTransferHistories(GiveCashHistory[] histories)
        {
            if (holderTransfer.childCount > 0)
            {
                foreach (Transform child in holderTransfer)
                {
                    Destroy(child.gameObject);
                }
            }

            if (histories.Length > 0)
            {
                goNoData.SetActive(false);
                for (int i = 0; i < histories.Length; i++)
                {
                    GiveCashHistory data = histories[i];
                    // Transfer rows use a different startup pool entry from the exchange rows.
                    GameObject itemPrefab = Co.ObjectPool.Spawn(Co.ObjectPool.instance.startupPools[11].prefab, holderTransfer, Vector3.zero, Quaternion.identity);
                    itemPrefab.transform.localScale = Vector3.one;
                    itemPrefab.transform.localPosition = Vector3.zero;
                    HistoryItemScript item = itemPrefab.GetComponent<HistoryItemScript>();
                    // Transfer rows show the transaction id instead of a running row number.
                    item.UpdateTransferInfor(data.CreateTime, data.Transaction, data.Amount, data.CurrentCash, data.Receiver);
                }
            }
            else
            {
                goNoData.SetActive(true);
            }
        }

        public void ShowChargingHistories(ChargingHistory[] histories)
        {
            if (holderCharging.childCount > 0)
            {
                foreach (Transform child in holderCharging)
                {
                    Destroy(child.gameObject);
                }
            }

            if (histories.Length > 0)
            {
                goNoData.SetActive(false);
                for (int i = 0; i < histories.Length; i++)
                {
                    ChargingHistory data = histories[i];
                    GameObject itemPrefab = Co.ObjectPool.Spawn(Co.ObjectPool.instance.startupPools[10].prefab, holderCharging, Vector3.zero, Quaternion.identity);
                    itemPrefab.transform.localScale = Vector3.one;
                    itemPrefab.transform.localPosition = Vector3.zero;
                    HistoryItemScript item = itemPrefab.GetComponent<HistoryItemScript>();
                    // Charging rows are numbered from 1, the same as the exchange rows.
                    item.UpdateChargingInfor(i + 1, data.CreateTime, data.Amount, data.CurrentCash, data.Telco, data.NumberCard);
                }
            }
            else
            {
                goNoData.SetActive(true);
            }
        }
    }
}
