/*
 * Drives a two-tab panel for Epic cards: a gift-code exchange form and a list of the player's own
 * cards. Start fills two maps, one from category id to tab button and one from tab button to its
 * container. It then wires each tab button both to the visual selection in OnCategoryClicked and
 * to a data request on ChargingBoxViewScript.Instance. ShowActiveCates shows the given tabs and
 * selects the first known one, which triggers that tab's request. ShowListExchangeGC later fills
 * the dropdown and price labels from the denominations, and submitting reads the chosen amount
 * back from the dropdown caption, checks the local balance and asks for confirmation before
 * sending.
 */
using System;
using System.Collections.Generic;
using CoUp.View;
using UnityEngine;
using UnityEngine.UI;
using BrareVo.Home.View;
using epic.common;
using AssetBundles;
using Utilites;
using GameProtocol.COU;

namespace BrareVo.Home.ChargingBox
{
    public class EpicCardsView : MonoBehaviour
    {
        [Header("Button Tabs")]
        [SerializeField] UIButton BtnExchangeGiftCode;
        [SerializeField] UIButton btnMyCards;
        [Header("Tabs Containers")]
        [SerializeField] GameObject goExchangeGiftCode;
        [SerializeField] GameObject goMycards;
        [Header("Exchange Telcom")]
        [SerializeField] UIButton BtnExchangeHistory2;
        /// <summary>
        /// One label per denomination slot; ShowListExchangeGC shows as many as there are
        /// denominations and hides the rest.
        /// </summary>
        [SerializeField] Text[] listKidOfExChangeGC;
        [Header("FORM EXCHANGE")]
        [SerializeField] Dropdown dropdownExChangeGiftCode;
        [SerializeField] UIButton btnSubmitExchangeGiftCode;
        public Sprite sprCateActive;
        public Sprite sprCateInactive;
        /// <summary>
        /// Category id (HOME_CATE cast to byte) to tab button; ShowActiveCates only reacts to ids
        /// present here.
        /// </summary>
        Dictionary<Byte, UIButton> DicMappingCateId = new Dictionary<byte, UIButton>();
        /// <summary>
        /// Tab button to the container it shows; its keys are the full set of tabs that
        /// OnCategoryClicked toggles.
        /// </summary>
        Dictionary<UIButton, GameObject> listCates = new Dictionary<UIButton, GameObject>();

        void Start()
        {
            // The maps are filled here, so a ShowActiveCates call made before Start finds no
            // matching category and does nothing.
            InitLogicData();
            AddButtonListeners();
        }

        private void InitLogicData()
        {
            DicMappingCateId = new Dictionary<byte, UIButton>();
            listCates = new Dictionary<UIButton, GameObject>();

            DicMappingCateId.Add((Byte)HOME_CATE.GIFT_CODE, BtnExchangeGiftCode);
            DicMappingCateId.Add((Byte)HOME_CATE.MY_CARDS, btnMyCards);

            listCates.Add(BtnExchangeGiftCode, goExchangeGiftCode);
            listCates.Add(btnMyCards, goMycards);

            foreach (var btn in listCates.Keys)
            {
                // Each lambda gets its own copy of the button, so every tab reports itself.
                var button = btn;
                // This listener comes in addition to the request listener from AddButtonListeners,
                // so one tab click both switches the visuals and sends the data request.
                btn.onClick.AddListener(() =>
                {
                    OnCategoryClicked(button);
                });
            }
        }

        private void AddButtonListeners()
        {
            // Each reference may be empty in the scene; a missing one just skips that listener.
            if (BtnExchangeGiftCode)
            {
                BtnExchangeGiftCode.onClick.AddListener(BtnExchangeGiftCodeClicked);
            }

            if (btnMyCards)
            {
                btnMyCards.onClick.AddListener(BtnMyCardsClicked);
            }

            if (btnSubmitExchangeGiftCode)
            {
                btnSubmitExchangeGiftCode.onClick.AddListener(BtnSubmitExchangeGiftCodeClicked);
            }

            if (BtnExchangeHistory2)
            {
                BtnExchangeHistory2.onClick.AddListener(BtnExchangeHistoryClicked);
            }
        }

        #region Category

        /// <summary>
        /// Makes exactly one tab active. The matching button gets the active sprite, the selected
        /// marker, white label text and a shown container, while every other tab gets the inactive
        /// look and a hidden container. Each tab needs children named imgSelected and Name (with a
        /// Text); otherwise Find returns null and the call throws.
        /// </summary>
        void OnCategoryClicked(UIButton button)
        {
            foreach (var btnTab in listCates.Keys)
            {
                if (btnTab == button)
                {
                    btnTab.GetComponent<UnityEngine.UI.Image>().sprite = sprCateActive;
                    btnTab.transform.Find("imgSelected").gameObject.SetActive(true);
                    btnTab.transform.Find("Name").GetComponent<UnityEngine.UI.Text>().color = new Color32(255, 255, 255, 255);
                    listCates[btnTab].SetActive(true);
                }
                else {
                    btnTab.GetComponent<UnityEngine.UI.Image>().sprite = sprCateInactive;
                    btnTab.transform.Find("imgSelected").gameObject.SetActive(false);
                    btnTab.transform.Find("Name").GetComponent<UnityEngine.UI.Text>().color = new Color32(34, 30, 34, 255);
                    listCates[btnTab].SetActive(false);
                }
                
            }
        }

        /// <summary>
        /// Shows the tabs listed in cates and selects one of them; tabs not listed are left as they
        /// are, not hidden.
        /// </summary>
        public void ShowActiveCates(byte[] cates)
        {
            bool firstObjPriority = true;
            // Only ids in this list may become the initially selected tab.
            byte[] orderList = new byte[]
            {
                (byte) HOME_CATE.GIFT_CODE,
                (byte) HOME_CATE.MY_CARDS
            };
            // Unknown ids are skipped. Moving each shown button to last sibling makes the
            // on-screen order follow cates, so {MY_CARDS, GIFT_CODE} puts My Cards first.
            for (int i = 0; i < cates.Length; i++)
            {
                if (DicMappingCateId.ContainsKey(cates[i]))
                {
                    UIButton btn = DicMappingCateId[cates[i]];
                    btn.gameObject.SetActive(true);
                    btn.transform.SetAsLastSibling();
                    // Only the first id that is also in orderList is selected. For {MY_CARDS,
                    // GIFT_CODE} that is MY_CARDS, so the tab is highlighted and
                    // RequestGetListMyCards is sent once.
                    if (firstObjPriority && Array.IndexOf(orderList, cates[i]) >= 0)
                    {
                        firstObjPriority = false;
                        OnCategoryClicked(btn);
                        switch (cates[i])
                        {
                            case (byte) HOME_CATE.GIFT_CODE:
                                BtnExchangeGiftCodeClicked();
                                break;
                            case (byte) HOME_CATE.MY_CARDS:
                                BtnMyCardsClicked();
                                break;
                        }
                    }
                }
            }
        }

        #endregion

        #region Function

        void BtnExchangeGiftCodeClicked()
        {
            // Without a ChargingBoxViewScript instance the click does nothing.
            if (ChargingBoxViewScript.Instance)
            {
                ChargingBoxViewScript.Instance.RequestGetListExchangeGC();
            }
        }

        void BtnMyCardsClicked()
        {
            if (ChargingBoxViewScript.Instance)
            {
                ChargingBoxViewScript.Instance.RequestGetListMyCards();
            }
        }

        void BtnSubmitExchangeGiftCodeClicked()
        {
            // The amount comes from the caption text written by ShowListExchangeGC, not from the
            // dropdown index. A value that parses to zero or less stops here with an alert.
            long exchangePrice = epic.common.Utils.StringToLong(dropdownExChangeGiftCode.captionText.text);
            if (exchangePrice <= 0)
            {
                AlertDialog.Create("Mệnh giá không hợp lệ.").Show(epic.common.PopupViewScript.Effect.NORMAL);
                return;
            }

            // The balance check uses the locally cached CASH_GOLD, so it reflects only the last
            // value the client stored.
            if (AppConfig.ClientConfig.UserInfo.CASH_GOLD < exchangePrice)
            {
                AlertDialog.Create("Số dư không đủ.").Show(epic.common.PopupViewScript.Effect.NORMAL);
                return;
            }

            ConfirmDialog confirmDialog =
                ConfirmDialog.Create("Bạn có muốn tạo EPIC Card " + epic.common.Utils.formatNumber(exchangePrice) + "?");
            // exchangePrice is captured here, so the request uses the amount named in the confirm
            // message even if the dropdown changes while the dialog is open.
            confirmDialog.SetOnDismissedListener((ConfirmDialog _confirmDialog) =>
            {
                if (_confirmDialog.GetStatus() == ConfirmDialog.Status.CONFIRM)
                {
                    if (ChargingBoxViewScript.Instance)
                    {
                        ChargingBoxViewScript.Instance.RequestExchangeGiftCode(exchangePrice);
                    }
                }
            });
            confirmDialog.Show(epic.common.PopupViewScript.Effect.NORMAL);
        }

        void BtnExchangeHistoryClicked()
        {
            if (HomeScript.Instance)
            {
                HomeScript.Instance.ShowAccountBoxAndOpenHistoryTab();
            }
        }

        #endregion

        /// <summary>
        /// Rebuilds the exchange form from the given denominations. An empty list hides the
        /// dropdown and the submit button and leaves every label hidden.
        /// </summary>
        public void ShowListExchangeGC(long[] listKindOfExChangeGC, float rateExChangeGC)
        {
            if (listKindOfExChangeGC.Length == 0)
            {
                dropdownExChangeGiftCode.gameObject.SetActive(false);
                btnSubmitExchangeGiftCode.gameObject.SetActive(false);
            }
            else
            {
                dropdownExChangeGiftCode.gameObject.SetActive(true);
                btnSubmitExchangeGiftCode.gameObject.SetActive(true);
            }

            // Options are replaced rather than appended, so repeated calls do not pile up entries.
            dropdownExChangeGiftCode.ClearOptions();
            for (int i = 0; i < listKindOfExChangeGC.Length; ++i)
            {
                dropdownExChangeGiftCode.options.Add(new Dropdown.OptionData(epic.common.Utils.formatNumber(listKindOfExChangeGC[i])));
            }
            if (listKindOfExChangeGC.Length > 0)
            {
                // The caption is set explicitly as well as the value, because the submit handler
                // reads the caption text.
                dropdownExChangeGiftCode.value = 0;
                dropdownExChangeGiftCode.captionText.text = epic.common.Utils.formatNumber(listKindOfExChangeGC[0]);
            }

            // Label i shows denomination i and its Epic cost, rounded to whole units; with 100000
            // and rate 1.2 the cost is Math.Round(120000.0) = 120000. Labels past the list length
            // are hidden.
            for (int i = 0; i < listKidOfExChangeGC.Length; i++)
            {
                if (i < listKindOfExChangeGC.Length)
                {
                    long currentExchangeGC = listKindOfExChangeGC[i];
                    listKidOfExChangeGC[i].gameObject.SetActive(true);

                    listKidOfExChangeGC[i].text = string.Format(
                        "* Gift Card <color=#006B8E>{0}</color> cần <color=#006B8E>{1} Epic</color>",
                        Utilites.MoneyHelper.FormatRelativelyWithoutUnit(currentExchangeGC),
                        Utilites.MoneyHelper.FormatRelativelyWithoutUnit(
                            (long) Math.Round((currentExchangeGC * rateExChangeGC), 0)));
                }
                else
                {
                    listKidOfExChangeGC[i].gameObject.SetActive(false);
                }
            }
        }

        #region Exchange


        /// <summary>
        /// Checks money, the Epic cost, against the cached balance and then asks for confirmation.
        /// On confirm it sends a cashout with an empty item id, the telco id and the card price, in
        /// the same order as ExchangeTelcomItem.ItemClick supplies them.
        /// </summary>
        private void OnExchangeTelcoItemClicked(string telcoId, int money, int price)
        {
            if (AppConfig.ClientConfig.UserInfo.CASH_GOLD < money)
            {
                AlertDialog.Create("Số dư không đủ.").Show(epic.common.PopupViewScript.Effect.NORMAL);
                return;
            }

            var confirmDialog = ConfirmDialog.Create(string.Format("Bạn muốn đổi {0} Epic lấy Thẻ {1} {2}?",
                MoneyHelper.FormatRelativelyWithoutUnit(money), telcoId,
                MoneyHelper.FormatRelativelyWithoutUnit(price)));
            confirmDialog.SetOnDismissedListener((ConfirmDialog _confirmDialog) =>
            {
                if (_confirmDialog.GetStatus() == ConfirmDialog.Status.CONFIRM)
                {
                    if (ChargingBoxViewScript.Instance)
                    {
                        ChargingBoxViewScript.Instance.RequestExchangeCashout(string.Empty, telcoId, price);
                    }
                }
            });
            confirmDialog.Show(epic.common.PopupViewScript.Effect.NORMAL);
        }


        /// <summary>
        /// Item variant: the request carries only the item id, with an empty telco id and zero
        /// price, while price serves only for the balance check and the message.
        /// </summary>
        private void OnExchangeItemClicked(string itemId, string itemName, long price)
        {
            if (AppConfig.ClientConfig.UserInfo.CASH_GOLD < price)
            {
                AlertDialog.Create("Số dư không đủ.").Show(epic.common.PopupViewScript.Effect.NORMAL);
                return;
            }

            var confirmDialog = ConfirmDialog.Create(string.Format("Bạn muốn đổi {0} Epic lấy {1}?",
                MoneyHelper.FormatAbsoluteWithoutUnit(price), itemName));
            confirmDialog.SetOnDismissedListener((ConfirmDialog _confirmDialog) =>
            {
                if (_confirmDialog.GetStatus() == ConfirmDialog.Status.CONFIRM)
                {
                    if (ChargingBoxViewScript.Instance)
                    {
                        ChargingBoxViewScript.Instance.RequestExchangeCashout(itemId, string.Empty, 0);
                    }
                }
            });
            confirmDialog.Show(epic.common.PopupViewScript.Effect.NORMAL);
        }

        #endregion

    }
}
