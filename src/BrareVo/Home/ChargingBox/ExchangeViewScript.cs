/*
 * Drives an exchange panel with two tabs, one for cashing out into telco cards and one for cashing
 * out into items. ShowActiveCates decides which tab buttons appear and opens the first one, and
 * opening a tab asks ChargingBoxViewScript for that tab's list. The replies come back through
 * ShowListExchangeTelcom and ShowListExchangeIems, which build the rows. Buying either kind checks
 * the user's CASH_GOLD, asks for confirmation, and only on CONFIRM sends RequestExchangeCashout.
 * The two dictionaries are filled in Start, so ShowActiveCates shows no tab if it runs before
 * Start.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using CoUp.View;
using epic.common;
using GameProtocol.COU;
using UnityEngine.Events;
using UnityEngine.UI;
using GameProtocol.PAY;
using Utilites;

namespace BrareVo.Home.ChargingBox
{
	public class ExchangeViewScript : MonoBehaviour 
	{
	
		public Sprite sprCateActive;
		public Sprite sprCateInactive;

		[Header("Button Tabs")]
		[SerializeField]
		private UIButton BtnExchangeTelcom;
		[SerializeField]
		private UIButton BtnExchangeItem;
		
		[Header("Tabs Containers")]
		[SerializeField]
		private GameObject goExchangeTelcom;
		[SerializeField]
		private GameObject goExchangeItem;
		
		[Header("Exchange Telcom")]
		[SerializeField]
		private UIButton BtnExchangeHistory;
		[SerializeField]
		private Text[] listKidOfCashout;
		[SerializeField]
		private Transform exchangeTelcomHolder;

		[Header("Exchange Item")]
		[SerializeField]
		private Transform exchangeItemHolder;

		[Header("FORM EXCHANGE")]
		//telco items holder
		[SerializeField]
		private Transform tfListTelcoExchange;

		//Logic data
		private Dictionary<byte, UIButton> DicMappingCateId = new Dictionary<byte, UIButton>();
		/// <summary>
		/// Maps each tab button to its content container; OnCategoryClicked walks these keys so
		/// that exactly one container is visible.
		/// </summary>
		private Dictionary<UIButton, GameObject> listCates = new Dictionary<UIButton, GameObject>();
		
		private void Start()
		{
			InitLogicData();
			AddButtonListeners();

			// Every telco box starts hidden; ShowListExchangeTelcom later shows only the boxes
			// that match a received telco.
			for(int i = 0; i < tfListTelcoExchange.childCount; i++)
			{
				Transform telcoBox = tfListTelcoExchange.GetChild(i);
				telcoBox.gameObject.SetActive(false);
			}
		}

		private void InitLogicData()
		{
			DicMappingCateId = new Dictionary<byte, UIButton> ();
			DicMappingCateId.Add ((byte)eCategoryId.EXCHANGE_MONEY, BtnExchangeTelcom);
			DicMappingCateId.Add ((byte)eCategoryId.EXCHANGE_ITEM, BtnExchangeItem);

			listCates = new Dictionary<UIButton, GameObject>();
			listCates.Add(BtnExchangeTelcom, goExchangeTelcom);
			listCates.Add(BtnExchangeItem, goExchangeItem);

			// Each tab button gets a listener that switches the highlighted tab, while
			// AddButtonListeners adds a second listener on the same buttons that requests the
			// tab's data.
			foreach(UIButton button in listCates.Keys)
			{
				button.onClick.AddListener(
					delegate
					{
						OnCategoryClicked(button);
					});
			}
		}

		private void AddButtonListeners()
		{
			if (BtnExchangeTelcom)
			{
				BtnExchangeTelcom.onClick.AddListener(BtnExchangeTelcomClicked);
			}
		
			if (BtnExchangeItem)
			{
				BtnExchangeItem.onClick.AddListener(BtnExchangeItemClicked);
			}
		
			if (BtnExchangeHistory)
			{
				BtnExchangeHistory.onClick.AddListener(BtnExchangeHistoryClicked);
			}
		}

		/// <summary>
		/// Gives the clicked button the active sprite, shows its imgSelected child, turns its Name
		/// text white and shows its container, and sets every other tab to the inactive look with
		/// its container hidden. Each tab button needs children named imgSelected and Name.
		/// </summary>
		private void OnCategoryClicked(UIButton button)
		{
			foreach(UIButton _button in listCates.Keys)
			{
				if(_button == button)
				{
					_button.GetComponent<Image> ().sprite = sprCateActive;
					_button.transform.Find ("imgSelected").gameObject.SetActive (true);
					_button.transform.Find ("Name").GetComponent<Text> ().color = new Color32 (255, 255, 255, 255);
					listCates [_button].SetActive (true);
				}
				else
				{
					_button.GetComponent<Image> ().sprite = sprCateInactive;
					_button.transform.Find ("imgSelected").gameObject.SetActive (false);
					_button.transform.Find ("Name").GetComponent<Text>().color = new Color32(34, 30, 34, 255);
					listCates [_button].SetActive (false);
				}
			}
		}

		/// <summary>
		/// Shows the tab button for each recognized id and moves it to the end of its siblings, so
		/// the tabs follow the array's order. Unknown ids are skipped, and buttons for ids not in
		/// the array are left as they were. Only index 0 selects a tab and requests its data, so
		/// {EXCHANGE_ITEM, EXCHANGE_MONEY} opens the item tab, and an unknown first id opens no
		/// tab.
		/// </summary>
		public void ShowActiveCates(byte[] cates)
		{
			for (int i = 0; i < cates.Length; i++)
			{
				if(DicMappingCateId.ContainsKey(cates[i]))
				{
					UIButton button = DicMappingCateId[cates[i]];
					button.gameObject.SetActive(true);
					button.transform.SetAsLastSibling();

					if(i == 0)
					{
						//Logic can luc show tab nao
						OnCategoryClicked(button);
						switch(cates[i])
						{
						case (byte)eCategoryId.EXCHANGE_MONEY:
							BtnExchangeTelcomClicked();
							break;
						case (byte)eCategoryId.EXCHANGE_ITEM:
							BtnExchangeItemClicked();
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Requests the telco list; nothing happens while ChargingBoxViewScript has no instance.
		/// </summary>
		private void BtnExchangeTelcomClicked()
		{
			if(ChargingBoxViewScript.Instance)
			{
				ChargingBoxViewScript.Instance.RequestGetListTelcomExchange();
			}
		}

		private void BtnExchangeItemClicked()
		{
			if(ChargingBoxViewScript.Instance)
			{
				ChargingBoxViewScript.Instance.RequestGetListExchangeItem();
			}
		}

		/// <summary>
		/// Opens the account box on its history tab through HomeScript.
		/// </summary>
		private void BtnExchangeHistoryClicked()
		{
			if(Home.View.HomeScript.Instance)
			{
				Home.View.HomeScript.Instance.ShowAccountBoxAndOpenHistoryTab();
			}
		}

		/// <summary>
		/// Fills each child box whose name equals a TelcoName, ignoring case, and uses the first
		/// matching telco. Boxes with no match are hidden. Each box needs children named Dropdown
		/// and BtnExchange.
		/// </summary>
		public void ShowListExchangeTelcom(TelcoDetail[] listTelcom, long[] listKindOfCashout, float rateCashout)
		{
			for(int i = 0; i < tfListTelcoExchange.childCount; i++)
			{
				Transform tf = tfListTelcoExchange.GetChild(i);
				TelcoDetail[] telcoDetails = listTelcom.Where(td => td.TelcoName.ToLower() == tf.name.ToLower()).ToArray();
				if(telcoDetails.Length > 0)
				{
					TelcoDetail telcoDetail = telcoDetails[0];

					Dropdown dd = tf.Find("Dropdown").GetComponent<Dropdown>();
					dd.ClearOptions();
					//Do cho vao nay
					for(int j = 0; j < telcoDetail.Items.Length; j++)
					{
						// Options follow the order of telcoDetail.Items, so dd.value indexes
						// straight into that array.
						dd.options.Add(new Dropdown.OptionData(epic.common.Utils.formatNumber(telcoDetail.Items[j])));
					}

					dd.value = 0;
					// The caption is set by hand to the first value so that it agrees with
					// dd.value = 0.
					dd.captionText.text = epic.common.Utils.formatNumber(telcoDetail.Items[0]);
					tf.gameObject.SetActive(true);

					//BtnExchange
					Button BtnTelcoExchange = tf.Find("BtnExchange").GetComponent<Button>();
					// Clearing first stops repeated calls from stacking click handlers on the same
					// button.
					BtnTelcoExchange.onClick.RemoveAllListeners();
					BtnTelcoExchange.onClick.AddListener(delegate 
					{
						// Read when the button is clicked, so the card value selected at that
						// moment is used.
						int price = telcoDetail.Items[dd.value];
						// The Epic cost is the card value times rateCashout, rounded by
						// Convert.ToInt64; for example, 100000 at a rate of 1.2 costs 120000.
						long epicCost = Convert.ToInt64(price*rateCashout);
						// The balance is checked against the converted Epic cost, not against the
						// card value.
						if(AppConfig.ClientConfig.UserInfo.CASH_GOLD < epicCost){
							AlertDialog alertDialog = AlertDialog.Create("Số dư không đủ.");
							alertDialog.Show(PopupViewScript.Effect.NORMAL);
						}else{
							ConfirmDialog cdialog = ConfirmDialog.Create(string.Format("Bạn muốn đổi {0} Epic lấy Thẻ {1} {2}?"
							                                                           , epic.common.Utils.formatNumber(epicCost)
							                                                           , telcoDetail.TelcoName
							                                                           , epic.common.Utils.formatNumber(price)));
							cdialog.SetOnDismissedListener(delegate (ConfirmDialog _confirmDialog){
								if(_confirmDialog.GetStatus() == ConfirmDialog.Status.CONFIRM){
									if(ChargingBoxViewScript.Instance)
									{
										// Telco cash-out sends an empty item id with the telco id
										// and card value; the item path sends the item id with an
										// empty telco id.
										ChargingBoxViewScript.Instance.RequestExchangeCashout(string.Empty, telcoDetail.TelcoId, price);
									}
								}
							});
							cdialog.Show(PopupViewScript.Effect.NORMAL);
						}
					});
				}
				else
				{
					tf.gameObject.SetActive(false);
				}
			}

			// Shows one hint label per cash-out kind, up to the number of labels, and hides the
			// extra labels. Each label pairs a card value with its Epic cost rounded to whole
			// units, so 50000 at 1.2 is shown next to 60000.
			for(int i = 0; i < listKidOfCashout.Length; i++)
			{
				if(i < listKindOfCashout.Length)
				{
					long kindCashout = listKindOfCashout[i];
					listKidOfCashout[i].gameObject.SetActive(true);
					listKidOfCashout[i].text = string.Format("* Thẻ <color=#006B8E>{0}</color> cần <color=#006B8E>{1} Epic</color>",
					                                         Utilites.MoneyHelper.FormatRelativelyWithoutUnit(kindCashout),
					                                         Utilites.MoneyHelper.FormatRelativelyWithoutUnit((long)Math.Round(kindCashout*rateCashout, 0)));
				}
				else
				{
					listKidOfCashout[i].gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Rebuilds the item list. It destroys the rows already under exchangeItemHolder, then
		/// spawns one pooled row per ItemCashout, resets its local position and scale, fills it and
		/// wires it to OnExchangeItemClicked.
		/// </summary>
		public void ShowListExchangeIems(ItemCashout[] listExchangeItem)
		{
			//Remove all exchange items
			if(exchangeItemHolder.childCount > 0)
			{
				foreach(Transform eit in exchangeItemHolder)
				{
					Destroy(eit.gameObject);
				}
			}

			for(int i = 0; i < listExchangeItem.Length; i++)
			{
				ItemCashout itemCashout = listExchangeItem[i];
				GameObject itemObject = Co.ObjectPool.Spawn(Co.ObjectPool.instance.startupPools[5].prefab, exchangeItemHolder, Vector3.zero, Quaternion.identity);
				itemObject.transform.localPosition = Vector3.zero;
				itemObject.transform.localScale = Vector3.one;

				ExchangeItem exchangeItem = itemObject.GetComponent<ExchangeItem>();
				exchangeItem.UpdateItemInfor(itemCashout.ItemId, itemCashout.ItemName, itemCashout.Price);
				// The handler is assigned rather than added, so a reused pooled row keeps only
				// this handler.
				exchangeItem.ItemClickHandler = new ExchangeItem.ItemClick(OnExchangeItemClicked);
			}
		}

		private void OnExchangeTelcoItemClicked(string telcoId, int money, int price)
		{
			if(AppConfig.ClientConfig.UserInfo.CASH_GOLD < money){
				epic.common.AlertDialog alertDialog = epic.common.AlertDialog.Create("Số dư không đủ.");
				alertDialog.Show(epic.common.PopupViewScript.Effect.NORMAL);
			}else{
				epic.common.ConfirmDialog cdialog = epic.common.ConfirmDialog.Create(string.Format("Bạn muốn đổi {0} Epic lấy Thẻ {1} {2}?"
				                                                                                   , Utilites.MoneyHelper.FormatRelativelyWithoutUnit(money)
				                                                                                   , telcoId
				                                                                                   , Utilites.MoneyHelper.FormatRelativelyWithoutUnit(price)));
				cdialog.SetOnDismissedListener(delegate (epic.common.ConfirmDialog _confirmDialog){
					if(_confirmDialog.GetStatus() == epic.common.ConfirmDialog.Status.CONFIRM){
						if(ChargingBoxViewScript.Instance)
						{
							ChargingBoxViewScript.Instance.RequestExchangeCashout(string.Empty, telcoId, price);
						}
					}
				});
				cdialog.Show(epic.common.PopupViewScript.Effect.NORMAL);
			}
				
		}

		/// <summary>
		/// Shows an alert when CASH_GOLD is below price. Otherwise it asks for confirmation and,
		/// only on CONFIRM, requests the cash-out by item id with an empty telco id and a zero
		/// price.
		/// </summary>
		private void OnExchangeItemClicked(string itemId, string itemName, long price)
		{
			if(AppConfig.ClientConfig.UserInfo.CASH_GOLD < price){
				epic.common.AlertDialog alertDialog = epic.common.AlertDialog.Create("Số dư không đủ.");
				alertDialog.Show(epic.common.PopupViewScript.Effect.NORMAL);
			}else{
				epic.common.ConfirmDialog cdialog = epic.common.ConfirmDialog.Create(string.Format("Bạn muốn đổi {0} Epic lấy {1}?"
				                                                                                   , Utilites.MoneyHelper.FormatAbsoluteWithoutUnit(price)
				                                                                                   , itemName));
				cdialog.SetOnDismissedListener(delegate (epic.common.ConfirmDialog _confirmDialog){
					if(_confirmDialog.GetStatus() == epic.common.ConfirmDialog.Status.CONFIRM){
						if(ChargingBoxViewScript.Instance)
						{
							ChargingBoxViewScript.Instance.RequestExchangeCashout(itemId, string.Empty, 0);
						}
					}
				});
				cdialog.Show(epic.common.PopupViewScript.Effect.NORMAL);
			}
			
		}
	}
}
