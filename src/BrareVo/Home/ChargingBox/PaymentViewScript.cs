/*
 * Drives the payment tabs of the charging box: each tab button switches to its own container and
 * asks ChargingBoxViewScript for that tab's data, and the public Show methods fill the containers
 * with telco card prices, SMS packages, IAP products or a captcha image. Start builds two maps,
 * server category code to tab button and tab button to container, which ShowActiveCates and
 * OnCategoryClicked both read. The card and giftcode forms check their fields here and forward
 * only complete input to ChargingBoxViewScript. SMS package clicks open the SmsSelectTelcoScript
 * popup with the cached SMS data, and IAP product clicks go to IAPManager.
 */
using System;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using epic.common;
using BrareVo.Home.IAP;
using CoUp.View;
using Co;

namespace BrareVo.Home.ChargingBox
{
	public class PaymentViewScript : MonoBehaviour
	{
		[Header("Sub Popup")]
		public SmsSelectTelcoScript _popupSelectTelco;

		[Header("Button Tabs")][SerializeField]
		private Transform TabsHolder;
		[SerializeField]
		private UIButton BtnPaymentTelcom;
		[SerializeField]
		private UIButton BtnSMS;
		[SerializeField]
		private UIButton BtnIAPGoogle;
		[SerializeField]
		private UIButton BtnIAPApple;
		[SerializeField]
		private UIButton BtnGiftCode;

		[Header("Tabs Containers")][SerializeField]
		private GameObject goPaymentTelcom;
		[SerializeField]
		private GameObject goSMS;
		[SerializeField]
		private GameObject goIAPGoogle;
		[SerializeField]
		private GameObject goIAPApple;
		[SerializeField]
		private GameObject goGiftCode;

		[Header("Payment Container")][SerializeField]
		private Text[] listKindOfCharging;
		[SerializeField]
		private InputField inputCardNum;
		[SerializeField]
		private InputField inputCardSerial;
		[SerializeField]
		private UIButton btnSubmitTelcom;
		[SerializeField]
		private Transform tfListTelcom;
		[SerializeField]
		private Dropdown dropdownChargingPrice;
		public Sprite sprCateActive;
		public Sprite sprCateInactive;
        
		[Header("Giftcode Container")][SerializeField]
		private InputField inputGiftcode;
		[SerializeField]
		private InputField inputCaptcha;
		[SerializeField]
		private Image imgCaptcha;
		[SerializeField]
		private UIButton btnGetCaptcha;
		[SerializeField]
		private UIButton btnSubmitGiftcode;
		[SerializeField]
		private UIButton btnGoToFanpage;

		[Header("Sms Container")][SerializeField]
		private Transform smsPackageHolder;

		[Header("IAP Container")][SerializeField]
		private Transform iapGoogleHolder;
		[SerializeField]
		private Transform iapAppleHolder;


		private GameProtocol.PAY.TelcoDetail[] cacheListTelcom;
		/// <summary>
		/// Set by ShowListSmsPackage and read when a package item is clicked, both to find the
		/// package by id and to pass all SMS details on to the telco popup.
		/// </summary>
		private GameProtocol.PAY.SmsPackage[] cacheSmsPackages;
		private GameProtocol.PAY.SmsDetail[] cacheSmsDetail;
		/// <summary>
		/// Telco used for card charging. ShowListChargingTelcom sets it to the first matching
		/// telco, a telco button click changes it, and BtnSubmitTelcomClicked sends it. It stays
		/// empty when no listed telco matches a child of tfListTelcom.
		/// </summary>
		private string chargingTelcoId;

		#region INIT

		/// <summary>
		/// InitLogicData runs first, so each tab button's OnCategoryClicked listener is added
		/// before the request listener that AddButtonListeners adds to the same button.
		/// </summary>
		private void Start()
		{
			InitLogicData();
			AddButtonListeners();
		}

		private void InitLogicData()
		{
			// Replaces the field-initialised dictionaries. listCates is keyed by the buttons
			// themselves, so all five tab buttons must be assigned and distinct, or Add throws on
			// a null or duplicate key.
			this.DicMappingCateId = new System.Collections.Generic.Dictionary<byte, UIButton>();
			this.DicMappingCateId.Add((byte)GameProtocol.PAY.CategoryPayment.PAYMENT_BANK_TELCO, this.BtnPaymentTelcom);
			this.DicMappingCateId.Add((byte)GameProtocol.PAY.CategoryPayment.PAYMENT_SMS, this.BtnSMS);
			this.DicMappingCateId.Add((byte)GameProtocol.PAY.CategoryPayment.PAYMENT_GIFTCODE, this.BtnGiftCode);
			this.DicMappingCateId.Add((byte)GameProtocol.PAY.CategoryPayment.PAYMENT_IAP_GOOGLE, this.BtnIAPGoogle);
			this.DicMappingCateId.Add((byte)GameProtocol.PAY.CategoryPayment.PAYMENT_IAP_APPLE, this.BtnIAPApple);

			this.listCates = new System.Collections.Generic.Dictionary<UIButton, GameObject>();
			this.listCates.Add(this.BtnPaymentTelcom, this.goPaymentTelcom);
			this.listCates.Add(this.BtnSMS, this.goSMS);
			this.listCates.Add(this.BtnGiftCode, this.goGiftCode);
			this.listCates.Add(this.BtnIAPGoogle, this.goIAPGoogle);
			this.listCates.Add(this.BtnIAPApple, this.goIAPApple);

			// The foreach variable is fresh on each iteration, so every listener passes its own
			// button.
			foreach (UIButton button in this.listCates.Keys)
			{
				button.onClick.AddListener(() => {
					this.OnCategoryClicked(button);
				});
			}
		}

		private System.Collections.Generic.Dictionary<byte, UIButton> DicMappingCateId = new System.Collections.Generic.Dictionary<byte, UIButton>();
		private System.Collections.Generic.Dictionary<UIButton, GameObject> listCates = new System.Collections.Generic.Dictionary<UIButton, GameObject>();

		private void AddButtonListeners()
		{
			if (BtnPaymentTelcom)
			{
				BtnPaymentTelcom.onClick.AddListener(BtnPaymentTelcomClicked);
			}
			if (BtnSMS)
			{
				BtnSMS.onClick.AddListener(BtnSMSClicked);
			}
			if (BtnGiftCode)
			{
				BtnGiftCode.onClick.AddListener(BtnGiftCodeClicked);
			}
			if (BtnIAPGoogle)
			{
				BtnIAPGoogle.onClick.AddListener(BtnIAPGoogleClicked);
			}
			if (BtnIAPApple)
			{
				BtnIAPApple.onClick.AddListener(BtnIAPAppleClicked);
			}

			if (btnSubmitTelcom)
			{
				btnSubmitTelcom.onClick.AddListener(BtnSubmitTelcomClicked);
			}
			if (btnGetCaptcha)
			{
				btnGetCaptcha.onClick.AddListener(BtnGetCaptchaClicked);
			}
			if (btnSubmitGiftcode)
			{
				btnSubmitGiftcode.onClick.AddListener(BtnSubmitGiftcodeClicked);
			}
			if (btnGoToFanpage)
			{
				btnGoToFanpage.onClick.AddListener(BtnGotoFanpageClicked);
			}
		}

		#endregion

		#region LOGIC

		/// <summary>
		/// Marks exactly one tab as selected. The clicked button gets the active sprite, its
		/// imgSelected marker and a white label, and its container is shown; every other button is
		/// dimmed and its container hidden. Each button needs children named imgSelected and Name,
		/// because Find returns null otherwise.
		/// </summary>
		private void OnCategoryClicked(UIButton button)
		{
			foreach (UIButton item in this.listCates.Keys)
			{
				if (item == button)
				{
					item.GetComponent<Image>().sprite = this.sprCateActive;
					item.transform.Find("imgSelected").gameObject.SetActive(true);
					item.transform.Find("Name").GetComponent<Text>().color = new Color32(255, 255, 255, 255);

					listCates[item].SetActive(true);
				} else
				{
					item.GetComponent<Image>().sprite = this.sprCateInactive;
					item.transform.Find("imgSelected").gameObject.SetActive(false);
					item.transform.Find("Name").GetComponent<Text>().color = new Color32(34, 30, 34, 255);


					listCates[item].SetActive(false);
				}
			}
		}

		/// <summary>
		/// Shows the tab buttons for the category codes the server sends, in that order: each known
		/// code's button is activated and moved to the end of its parent, so the last code ends up
		/// last. Unknown codes are skipped, and buttons whose codes are not listed are left as they
		/// were. Only the first code selects its tab and requests its data, so if cates[0] is
		/// unknown, no tab is selected.
		/// </summary>
		public void ShowActiveCates(byte[] cates)
		{
			for (int i = 0; i < cates.Length; i++)
			{
				if (DicMappingCateId.ContainsKey(cates[i]))
				{
					UIButton item = DicMappingCateId[cates[i]];
					item.gameObject.SetActive(true);
					item.transform.SetAsLastSibling();

					if (i == 0)
					{
						OnCategoryClicked(item);
						switch (cates[i])
						{
						case (byte)GameProtocol.PAY.CategoryPayment.PAYMENT_BANK_TELCO:
							{
								BtnPaymentTelcomClicked();
								break;
							}
						case (byte)GameProtocol.PAY.CategoryPayment.PAYMENT_SMS:
							{
								BtnSMSClicked();
								break;
							}
						case (byte)GameProtocol.PAY.CategoryPayment.PAYMENT_GIFTCODE:
							{
								BtnGiftCodeClicked();
								break;
							}
						case (byte)GameProtocol.PAY.CategoryPayment.PAYMENT_IAP_GOOGLE:
							{
								BtnIAPGoogleClicked();
								break;
							}
						case (byte)GameProtocol.PAY.CategoryPayment.PAYMENT_IAP_APPLE:
							{
								BtnIAPAppleClicked();
								break;
							}
						}

					}

				}

			}
			// Sets the tab holder's y and z to 0 and keeps its x.
			TabsHolder.localPosition = new Vector3(TabsHolder.localPosition.x, 0, 0);
		}

		/// <summary>
		/// Fills the card form. Children of tfListTelcom are matched to listTelcom by name,
		/// ignoring case; matching children are shown and the rest hidden. The first match becomes
		/// the selected telco, with no overlay and its prices in the dropdown, while later matches
		/// get the overlay that marks them as unselected.
		/// </summary>
		public void ShowListChargingTelcom(GameProtocol.PAY.TelcoDetail[] listTelcom, long[] listKindOfChargingMoney, float rate)
		{
			// Rebuilds the price dropdown from one telco's card values. The caption is set by hand
			// because BtnSubmitTelcomClicked reads the price back from captionText. An empty array
			// leaves no options and the caption unchanged.
			Action<int[]> updateCardPrices = delegate(int[] cardPrices)
			{
				dropdownChargingPrice.ClearOptions();

				if (cardPrices.Length == 0)
				{
					return;
				}
                
				for (int i = 0; i < cardPrices.Length; i++)
				{
					dropdownChargingPrice.options.Add(new Dropdown.OptionData(epic.common.Utils.formatNumber(cardPrices[i])));
				}
				dropdownChargingPrice.value = 0;
				dropdownChargingPrice.captionText.text = epic.common.Utils.formatNumber(cardPrices[0]);
			};


			string firstTelcoId = string.Empty;
			foreach (Transform tf in tfListTelcom)
			{
				GameProtocol.PAY.TelcoDetail tel = listTelcom.Where(t => t.TelcoId.ToLower() == tf.name.ToLower()).FirstOrDefault();
				if (tel != null)
				{
					if (firstTelcoId == string.Empty)
					{
						firstTelcoId = tel.TelcoId;

						tf.Find("Overlay").gameObject.SetActive(false);
						updateCardPrices(tel.Items);

					} else
					{
						tf.Find("Overlay").gameObject.SetActive(true);
					}
					tf.gameObject.SetActive(true);

					Button btn = tf.GetComponent<Button>();
					btn.onClick.RemoveAllListeners();
					// Clicking a telco clears its own overlay and sets the overlay on every other
					// visible telco, matched by object name. It then makes that telco the charging
					// telco and reloads the prices.
					btn.onClick.AddListener(() => {
						foreach (Transform item in tfListTelcom)
						{
							if (item.gameObject.activeSelf)
							{
								item.Find("Overlay").gameObject.SetActive(item.name != tf.name);
							}
						}

						chargingTelcoId = tel.TelcoId;
						updateCardPrices(tel.Items);
					});
				} else
				{
					tf.gameObject.SetActive(false);
				}
			}
			chargingTelcoId = firstTelcoId;

			// With no telcos from the server, the card inputs and the submit button are hidden.
			if (listTelcom.Length > 0)
			{
				dropdownChargingPrice.gameObject.SetActive(true);
				inputCardNum.gameObject.SetActive(true);
				inputCardSerial.gameObject.SetActive(true);
				btnSubmitTelcom.gameObject.SetActive(true);
				dropdownChargingPrice.gameObject.SetActive(true);
			} else
			{
				dropdownChargingPrice.gameObject.SetActive(false);
				inputCardNum.gameObject.SetActive(false);
				inputCardSerial.gameObject.SetActive(false);
				btnSubmitTelcom.gameObject.SetActive(false);
			}


			// Each label shows one card amount and what it converts to. Labels beyond the number
			// of amounts are hidden. Example: an amount of 100000 with a rate of 1.2 shows 120000
			// Epic, rounded to a whole number, and Math.Round sends exact halves to the even
			// number.
			for (int i = 0; i < listKindOfCharging.Length; i++)
			{
				if (i < listKindOfChargingMoney.Length)
				{
					long chargingAmount = listKindOfChargingMoney[i];
					listKindOfCharging[i].gameObject.SetActive(true);
					listKindOfCharging[i].text = String.Format("* Thẻ <color=#006B8E>{0}</color> = <color=#006B8E>{1} Epic</color>",
						Utilites.MoneyHelper.FormatRelativelyWithoutUnit(chargingAmount),
						Utilites.MoneyHelper.FormatAbsoluteWithoutUnit((long)Math.Round(chargingAmount * rate, 0)));
				} else
				{
					listKindOfCharging[i].gameObject.SetActive(false);
				}
			}
		}

		public void ShowCaptchaImage(string captchaUrl)
		{
			// The coroutine runs on this component, so it stops if this object is deactivated
			// before the image loads.
			StartCoroutine(ImageLoader.LoadCapcha(imgCaptcha, captchaUrl));
		}

		public void ShowListSmsPackage(GameProtocol.PAY.SmsPackage[] SmsPackages, GameProtocol.PAY.SmsDetail[] SmsDetail)
		{
			this.cacheSmsPackages = SmsPackages;
			this.cacheSmsDetail = SmsDetail;

			// Destroy takes effect at the end of the frame, so the old items still exist while the
			// new ones are spawned.
			if (smsPackageHolder.childCount > 0)
			{
				foreach (Transform item in smsPackageHolder)
				{
					Destroy(item.gameObject);
				}
			}
			for (int i = 0; i < SmsPackages.Length; i++)
			{
				// Pool entry 3 supplies the package item prefab for all three lists. Position and
				// scale are reset after the item is spawned under the holder.
				GameObject itemObj = Co.ObjectPool.Spawn(Co.ObjectPool.instance.startupPools[3].prefab, smsPackageHolder, 
					Vector3.zero, Quaternion.identity);
				itemObj.transform.localPosition = Vector3.zero;
				itemObj.transform.localScale = Vector3.one;

				GameProtocol.PAY.SmsPackage item = SmsPackages[i];
				ChargingPackageItemScript scp = itemObj.GetComponent<ChargingPackageItemScript>();
				scp.UpdateInfor(item.PakageId, item.Price, item.Cash);
				// On click, the item reports its package id, which OnSmsPackageItemClicked looks
				// up in cacheSmsPackages.
				scp.ItemClickHandler = OnSmsPackageItemClicked;
			}
		}

		/// <summary>
		/// Rebuilds the Google list in the same way as ShowListSmsPackage, then passes the products
		/// to IAPManager if it exists.
		/// </summary>
		public void ShowListIapGoogle(GameProtocol.PAY.Product[] listIap)
		{
			if (iapGoogleHolder.childCount > 0)
			{
				foreach (Transform item in iapGoogleHolder)
				{
					Destroy(item.gameObject);
				}
			}
			for (int i = 0; i < listIap.Length; i++)
			{
				GameObject itemObj = Co.ObjectPool.Spawn(Co.ObjectPool.instance.startupPools[3].prefab, iapGoogleHolder, 
					Vector3.zero, Quaternion.identity);
				itemObj.transform.localPosition = Vector3.zero;
				itemObj.transform.localScale = Vector3.one;

				GameProtocol.PAY.Product item = listIap[i];
				ChargingPackageItemScript scp = itemObj.GetComponent<ChargingPackageItemScript>();
				scp.UpdateInfor(item.PakageId, item.Price, item.Cash);
				scp.ItemClickHandler = OnIapProductItemClicked;
			}

			if (IAPManager.Instance)
			{
				IAPManager.Instance.InitPurchasePackage(listIap);
			}
		}

		/// <summary>
		/// Apple counterpart of ShowListIapGoogle; both pass their list to the same
		/// IAPManager.InitPurchasePackage.
		/// </summary>
		public void ShowListIapApple(GameProtocol.PAY.Product[] listIap)
		{
			if (iapAppleHolder.childCount > 0)
			{
				foreach (Transform item in iapAppleHolder)
				{
					Destroy(item.gameObject);
				}
			}
			for (int i = 0; i < listIap.Length; i++)
			{
				GameObject itemObj = Co.ObjectPool.Spawn(Co.ObjectPool.instance.startupPools[3].prefab, iapAppleHolder, 
					Vector3.zero, Quaternion.identity);
				itemObj.transform.localPosition = Vector3.zero;
				itemObj.transform.localScale = Vector3.one;

				GameProtocol.PAY.Product item = listIap[i];
				ChargingPackageItemScript scp = itemObj.GetComponent<ChargingPackageItemScript>();
				scp.UpdateInfor(item.PakageId, item.Price, item.Cash);
				scp.ItemClickHandler = OnIapProductItemClicked;
			}

			if (IAPManager.Instance)
			{
				IAPManager.Instance.InitPurchasePackage(listIap);
			}
		}

		#region Button Event

		/// <summary>
		/// Each tab handler asks ChargingBoxViewScript for that tab's data and does nothing if that
		/// singleton is absent.
		/// </summary>
		private void BtnPaymentTelcomClicked()
		{
			if (ChargingBoxViewScript.Instance)
			{
				ChargingBoxViewScript.Instance.RequestGetListTelcomPayment();
			}
		}

		private void BtnSMSClicked()
		{
			if (ChargingBoxViewScript.Instance)
			{
				ChargingBoxViewScript.Instance.RequestGetListSMSPackage();
			}
		}

		/// <summary>
		/// The giftcode tab needs no list, only a fresh captcha.
		/// </summary>
		private void BtnGiftCodeClicked()
		{
			BtnGetCaptchaClicked();
		}

		private void BtnIAPGoogleClicked()
		{
			if (ChargingBoxViewScript.Instance)
			{
				ChargingBoxViewScript.Instance.RequestGetListIAPPackage(ChargingBoxViewScript.PayDefine.GOOGLE);
			}
		}

		private void BtnIAPAppleClicked()
		{
			if (ChargingBoxViewScript.Instance)
			{
				ChargingBoxViewScript.Instance.RequestGetListIAPPackage(ChargingBoxViewScript.PayDefine.APPLE);
			}
		}

		/// <summary>
		/// The checks run in order and stop at the first problem: card number, then serial, then a
		/// positive price parsed from the dropdown caption. The request is sent only when all three
		/// pass, and the message then stays empty, so no alert is shown.
		/// </summary>
		private void BtnSubmitTelcomClicked()
		{
			string telcoId = chargingTelcoId;
			string cardNum = inputCardNum.text.Trim();
			string cardSerial = inputCardSerial.text.Trim();
			int chargingPrice = epic.common.Utils.StringToInt(dropdownChargingPrice.captionText.text);

			string message = string.Empty;
            

			if (string.IsNullOrEmpty(cardNum))
			{
				message = "Quý khách chưa nhập Mã thẻ.";
			} else if (string.IsNullOrEmpty(cardSerial))
			{
				message = "Quý khách chưa nhập Số Seri.";
			} else if (chargingPrice <= 0)
			{
				message = "Mệnh giá gửi lên không hợp lệ.";
			} else
			{
				if (ChargingBoxViewScript.Instance)
				{
					ChargingBoxViewScript.Instance.RequestChargingCardTelcom(telcoId, cardNum, cardSerial, chargingPrice);
				}
			}
			if (!string.IsNullOrEmpty(message))
			{
				AlertDialog.Create(message).
					Show(PopupViewScript.Effect.NORMAL);
			}
		}

		/// <summary>
		/// Clears only the typed card fields; the chosen telco and price stay as they are.
		/// </summary>
		public void ResetFormCharging()
		{
			inputCardNum.text = string.Empty;
			inputCardSerial.text = string.Empty;
		}

		private void BtnGetCaptchaClicked()
		{
			if (ChargingBoxViewScript.Instance)
			{
				ChargingBoxViewScript.Instance.RequestRefreshCaptchaClicked();
			}
		}

		/// <summary>
		/// After a request is sent, both fields are cleared and a new captcha is requested for the
		/// next entry. When a field is empty, the fields are kept and only an alert is shown.
		/// </summary>
		private void BtnSubmitGiftcodeClicked()
		{
			string giftcode = inputGiftcode.text.Trim();
			string captcha = inputCaptcha.text.Trim();
			if (string.IsNullOrEmpty(giftcode))
			{
				AlertDialog.Create("Quý khách chưa nhập Giftcode").
					Show(PopupViewScript.Effect.NORMAL);
			} else if (string.IsNullOrEmpty(captcha))
			{
				AlertDialog.Create("Quý khách chưa nhập Captcha").
					Show(PopupViewScript.Effect.NORMAL);
			} else
			{
				if (ChargingBoxViewScript.Instance)
				{
					ChargingBoxViewScript.Instance.RequestChargingGiftcode(giftcode, captcha);
				}
				inputGiftcode.text = string.Empty;
				inputCaptcha.text = string.Empty;
                
				BtnGetCaptchaClicked();
			}
		}

		private void BtnGotoFanpageClicked()
		{
			if (Lobby.View.LobbyButtonManager.Instance)
			{
				Lobby.View.LobbyButtonManager.Instance.BtnFanpageClicked();
			}
		}

		#endregion

		/// <summary>
		/// Ids not found among the packages from the last ShowListSmsPackage call are ignored.
		/// </summary>
		private void OnSmsPackageItemClicked(string itemId)
		{
			GameProtocol.PAY.SmsPackage package = cacheSmsPackages.Where(x => x.PakageId == itemId).FirstOrDefault();
			if (package != null)
			{
				_popupSelectTelco.SetData(package, cacheSmsDetail);
				_popupSelectTelco.ShowPopup(true);
			}
		}

		/// <summary>
		/// Forwards the product id, which the item got from Product.PakageId, to
		/// IAPManager.OnPurchaseClicked.
		/// </summary>
		private void OnIapProductItemClicked(string itemId)
		{
			Debug.LogError("TODO: OnIapProductItemClicked, itemId: " + itemId);

			Debug.Log("IAP GOOGLE ANDROID");
			IAPManager.Instance.OnPurchaseClicked(itemId);
		}

		#endregion
	}
}
