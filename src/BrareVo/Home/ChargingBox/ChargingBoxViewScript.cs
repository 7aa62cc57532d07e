/*
 * Drives the charging popup, a tabbed panel for payment, exchange, agency, agency transfer,
 * transfer and epic-card features that works through a ChargingBoxController. Button clicks and
 * sub-views call the Request methods, which forward named events and their arguments to the
 * controller. Replies come back through the handler methods registered in InitGameScriptInStart,
 * which pass them on to the matching sub-view. The tabs that exist are fixed at start from the
 * ClientConfig feature flags. ShowPopup animates the container in and then opens a tab; animating
 * it out destroys the whole popup, so a later showing needs a new instance.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using GameProtocol;
using GameProtocol.ACC;
using GameProtocol.COU;
using GameProtocol.PAY;

using AppConfig;
using BrareVo.Home.AccountBox;
using AssetBundles;

using CoreBase;

using DG.Tweening;


using epic.common;


namespace BrareVo.Home.ChargingBox
{
	public class ChargingBoxViewScript : PopupScript
	{
		/// <summary>
		/// Claimed by the first popup to wake and cleared again when that popup is destroyed.
		/// </summary>
		public static ChargingBoxViewScript Instance;

		/// <summary>
		/// Payment channel kinds passed to the controller, for example as the argument of
		/// RequestGetListIAPPackage.
		/// </summary>
		public enum PayDefine: byte
		{
			TELCO = 0,
			APPLE = 1,
			GOOGLE = 2,
			SMS = 3,
			GIFT_CODE = 4,
			ITEM = 5,
			EXCHANGE_GC = 6,
			MY_CARDS = 7
		}
		#region Component
		[Header("References")]
		public PaymentViewScript _payment;
		public ExchangeViewScript _exchange;
		public TransferViewScript _transfer;
		public AgencyTransferViewScript _agencyTransfer;
		public AgencyViewScript _agency;
		public ExchangeMyCardsView _myCardView;
		public EpicCardsView _epicCardsView;
		#endregion

		[Header("UI")]
		[SerializeField] GameObject bgHide;
		[SerializeField] Transform container;
		[SerializeField] public Sprite sprTabActive;
		[SerializeField] public Sprite sprTabInactive;

		#region Tabs
		[Header("Tab Buttons")]
		[SerializeField] Button BtnTabPayment;
		[SerializeField] Button BtnExchange;
		[SerializeField] Button BtnTabAgencyTransfer;
		[SerializeField] Button BtnTabAgency;
		[SerializeField] Button BtnTabTransfer;
		[SerializeField] Button BtnTabEpicCards;
		[SerializeField] Button BtnClose;

		[Header("Tab Container")]
		[SerializeField] GameObject goTabPayment;
		[SerializeField] GameObject goTabExchange;
		[SerializeField] GameObject goTabAgencyTransfer;
		[SerializeField] GameObject goTabAgency;
		[SerializeField] GameObject goTabTransfer;
		[SerializeField] GameObject goTabEpicCards;
		/// <summary>
		/// Maps each enabled tab button to its content panel; OnTabClicked styles and shows or
		/// hides only the entries in this map. It is rebuilt in InitLogicData.
		/// </summary>
		Dictionary<Button, GameObject> listTabs = new Dictionary<Button, GameObject>();

		/// <summary>
		/// Duration in seconds of both the show and the hide tweens.
		/// </summary>
		float TIME_SHOW_UP = 0.3f;
		#endregion

		#region Captcha

		/// <summary>
		/// Shared by the Apple and Google billing loops: whichever loop is running keeps resending
		/// its request until BillingResponseHandler sets this to true.
		/// </summary>
		bool isResponseBilling = false;
		/// <summary>
		/// Holds whichever billing loop is running; starting a new loop stops the previous one, so
		/// Apple and Google requests never loop at the same time.
		/// </summary>
		Coroutine coroutineRequestBilling;

		#endregion
		ChargingBoxController controller;
		/// <summary>
		/// Last agency list shown; OnAgencyItemClicked looks up agency names in it.
		/// </summary>
		Distributor[] cacheListAgency;

		#region Core
		/// <summary>
		/// Keeps a typed reference to the controller besides the one returned, because
		/// RequestGetListMyCards calls a controller method directly. _myCardView receives the same
		/// controller.
		/// </summary>
		protected override Interface.IController CreateController()
		{
			controller = new ChargingBoxController (this);
			_myCardView.Init (controller);
			return controller;
		}

		protected override void DestroyGameScript ()
		{
			base.DestroyGameScript ();
			Instance = null;
			// Removes the close-topic subscription added in InitGameScriptInStart, so a destroyed
			// popup no longer receives it.
			Base.Utils.EventManager.Instance.UnSubscribeTopic (Base.Utils.EventManager.CLOSE_FEATURE_POPUP, BtnCloseClicked);
		}

		protected override void InitGameScriptInAwake ()
		{
			base.InitGameScriptInAwake ();

			if (Instance == null) {
				Instance = this;
			}

			// The container starts invisible and collapsed until ShowPopup animates it in.
			container.GetComponent<CanvasGroup> ().alpha = 0;
			container.transform.localScale = Vector3.zero;
		}

		protected override void InitGameScriptInStart ()
		{
			base.InitGameScriptInStart ();

			// Hides the exchange and agency buttons according to their feature flags;
			// InitLogicData and AddButtonListeners check these flags again, so hidden tabs get
			// neither a panel entry nor listeners.
			BtnExchange.gameObject.SetActive (ClientConfig.UserInfo.IS_ACTIVE_EXCHANGE);
			BtnTabAgency.gameObject.SetActive (ClientConfig.UserInfo.IS_ACTIVE_AGENCY);
			BtnTabAgencyTransfer.gameObject.SetActive (ClientConfig.UserInfo.IS_ACTIVE_AGENCY);
			// Must run before AddButtonListeners, whose final loop attaches the tab-switch
			// listener to every key of listTabs.
			InitLogicData ();
			AddButtonListeners ();

			RegisterUpdateEvent (ShowErrorDialog);
			RegisterUpdateEvent (ShowMessageAndUpdatePhone);

			RegisterUpdateEvent (Payment_ShowListCate);
			RegisterUpdateEvent (Payment_UpdateCashAfterCharging);
			RegisterUpdateEvent (Payment_ShowCaptchaImage);
			RegisterUpdateEvent (PaymentSilver_ClearFormAfterCharging);

			RegisterUpdateEvent (Payment_ShowListIapGoogle);
			
			RegisterUpdateEvent (Payment_ShowListIapApple);

			RegisterUpdateEvent (Exchange_ShowListCate);
			RegisterUpdateEvent (Exchange_ShowListExchangeItems);

			RegisterUpdateEvent (Agency_ShowListAgency);
			RegisterUpdateEvent (Sms_ShowListPackages);

			RegisterUpdateEvent (EpicCards_ShowListCate);

			// Ends any Apple or Google billing loop once a billing reply arrives.
			RegisterUpdateEvent (BillingResponseHandler);
			Base.Utils.EventManager.Instance.SubscribeTopic (Base.Utils.EventManager.CLOSE_FEATURE_POPUP, BtnCloseClicked);
		}

		void InitLogicData()
		{
			// Starts from a new map, so nothing carries over from the field initialiser. The
			// payment and transfer tabs are always added; the others are added only when their
			// flag is set.
			listTabs = new Dictionary<Button, GameObject> ();
			listTabs.Add (BtnTabPayment, goTabPayment);
			if (ClientConfig.UserInfo.IS_ACTIVE_EXCHANGE){
				listTabs.Add (BtnExchange, goTabExchange);
			}
			if (ClientConfig.UserInfo.IS_ACTIVE_AGENCY){
				listTabs.Add (BtnTabAgencyTransfer, goTabAgencyTransfer);
			}
			if (ClientConfig.UserInfo.IS_ACTIVE_AGENCY){
				listTabs.Add (BtnTabAgency, goTabAgency);
			}
			listTabs.Add (BtnTabTransfer, goTabTransfer);
			if (ClientConfig.UserInfo.IS_ACTIVE_EPIC_CARDS){
				listTabs.Add (BtnTabEpicCards, goTabEpicCards);
			}
		}

		void AddButtonListeners()
		{
			if (BtnClose) {
				BtnClose.onClick.AddListener(BtnCloseClicked);
			}
			if (BtnTabPayment) {
				BtnTabPayment.onClick.AddListener(BtnTabPaymentClicked);
			}
			if (ClientConfig.UserInfo.IS_ACTIVE_EXCHANGE && BtnExchange) {
				BtnExchange.onClick.AddListener(BtnExchangeClicked);
			}
			if (ClientConfig.UserInfo.IS_ACTIVE_AGENCY && BtnTabAgencyTransfer) {
				BtnTabAgencyTransfer.onClick.AddListener(BtnTabAgencyTransferClicked);
			}
			if (ClientConfig.UserInfo.IS_ACTIVE_AGENCY && BtnTabAgency) {
				BtnTabAgency.onClick.AddListener(BtnTabAgencyClicked);
			}
			if (BtnTabTransfer) {
				BtnTabTransfer.onClick.AddListener(BtnTabTransferClicked);
			}
			if (ClientConfig.UserInfo.IS_ACTIVE_EPIC_CARDS && BtnTabEpicCards) {
				BtnTabEpicCards.onClick.AddListener(BtnEpicCardsClicked);
			}
			// Each tab button gets this second listener after its specific handler, so a click
			// first sends its request and then switches the visible panel.
			foreach (Button _btn in listTabs.Keys) {
				// Copied into a local so each lambda captures its own button rather than the
				// shared loop variable.
				Button button = _btn;
				button.onClick.AddListener(() => {
					OnTabClicked(button);
				});
			}
		}

		/// <summary>
		/// Buttons outside listTabs are left untouched. If the given button is not a key, for
		/// example BtnExchange with exchange disabled, every listed tab is set inactive and all
		/// panels are hidden.
		/// </summary>
		void OnTabClicked(Button button)
		{
			foreach (Button _btn in listTabs.Keys) {
				if (_btn == button) {
					// Expects child objects named Image and Text under each tab button; the active
					// tab gets white text and the inactive ones get the dark colour below.
					_btn.transform.Find("Image").GetComponent<Image> ().sprite = sprTabActive;
					_btn.transform.Find("Text").GetComponent<Text> ().color = new Color32 (255, 255, 255, 255);
					listTabs [_btn].SetActive (true);
				} else {
					_btn.transform.Find("Image").GetComponent<Image> ().sprite = sprTabInactive;
					_btn.transform.Find("Text").GetComponent<Text> ().color = new Color32 (30, 34, 30, 255);
					listTabs [_btn].SetActive (false);
				}

			}
		}

		public void BtnCloseClicked()
		{
			ShowPopup (false);
		}

		/// <summary>
		/// Sends the charging-category request with CHARGING_PAYMENT; the exchange and epic-card
		/// tabs send the same event name with their own ChargingType.
		/// </summary>
		public void BtnTabPaymentClicked()
		{
			Controller.OnHandleUIEvent ("Request_GetCateChargingPAY0", ChargingBoxController.ChargingType.CHARGING_PAYMENT);
		}

		public void BtnExchangeClicked()
		{
			Controller.OnHandleUIEvent ("Request_GetCateChargingPAY0", ChargingBoxController.ChargingType.EXCHANGE);
		}

		/// <summary>
		/// Opens the agency transfer form before asking for the agency list that fills it.
		/// </summary>
		public void BtnTabAgencyTransferClicked()
		{
			_agencyTransfer.OpenTab ();

			Controller.OnHandleUIEvent ("Request_GetListAgencyACC8");
		}

		public void BtnTabAgencyClicked()
		{
			Controller.OnHandleUIEvent ("Request_GetListAgencyACC8");
		}

		public void BtnTabTransferClicked()
		{
		}

		public void BtnEpicCardsClicked()
		{
			Controller.OnHandleUIEvent ("Request_GetCateChargingPAY0", ChargingBoxController.ChargingType.EPIC_CARDS);
		}

		public void ShowPopupAndOpenTransfer()
		{
			// The tab switch waits for the show tween to finish, because ShowPopup runs this
			// callback in place of its default payment tab.
			ShowPopup (true, () => {
				OnTabClicked(BtnTabTransfer);
				BtnTabTransferClicked();
			});
		}

		public void ShowPopupAndOpenAgency()
		{
			ShowPopup(true, () => {
				OnTabClicked(BtnTabAgency);
				BtnTabAgencyClicked();
			});
		}

		public void ShowPopupAndOpenExchange()
		{
			ShowPopup(true, () => {
				OnTabClicked(BtnExchange);
				BtnExchangeClicked();
			});
		}

		public void ShowPopupAndOpenEpicCards()
		{
			ShowPopup (true, () => {
				OnTabClicked(BtnTabEpicCards);
				BtnEpicCardsClicked();
			});
		}

		#endregion

		#region Payment

		public void RequestGetListIAPPackage(PayDefine type)
		{
			Controller.OnHandleUIEvent ("Request_GetListIAPPackagePAY1", type);
		}

		#region Charging Card Telcom
		public void RequestChargingCardTelcom(string telcomBranch, string cardNum, string cardSerial, int cardPrice)
		{
			// Loading stays on until a reply handler such as Payment_UpdateCashAfterCharging or
			// ShowErrorDialog turns it off.
			ShowLoading (true);
			Controller.OnHandleUIEvent ("Request_ChargingCardTelcomPAY2", telcomBranch, cardNum, cardSerial, cardPrice);
		}
		#endregion

		#region Charging Silver Money
		public void RequestChargingSilverMoney(long cash)
		{
			ShowLoading (true);
			Controller.OnHandleUIEvent ("Request_ChargingCardSilverMoneyACC7", cash);
		}
		#endregion

		#region IAP - APPLE
		public void RequestAppleBilling(string packageId, string transactionId, string receipt)
		{
			if (coroutineRequestBilling != null) {
				StopCoroutine (coroutineRequestBilling);
			}
			coroutineRequestBilling = StartCoroutine (IEAppleBilling(packageId, transactionId, receipt));
		}

		/// <summary>
		/// Resends the same Apple receipt every 3 seconds until a billing reply comes in; the first
		/// attempt goes out immediately.
		/// </summary>
		private IEnumerator IEAppleBilling(string packageId, string transactionId, string receipt)
		{
			ShowLoading (true);
			isResponseBilling = false;
			while (!isResponseBilling) {
				Debug.Log ("request apple billing...");
				Controller.OnHandleUIEvent ("Request_AppleBillingPAY3", packageId, transactionId, receipt);
				yield return new WaitForSeconds (3);
			}
		}
		#endregion

		#region IAP - GOOGLE
		public void RequestGoogleBilling(string purchaseData, string signature)
		{
			if (coroutineRequestBilling != null) {
				StopCoroutine (coroutineRequestBilling);
			}
			coroutineRequestBilling = StartCoroutine (IEGoogleBilling(purchaseData, signature));
		}

		/// <summary>
		/// Same resend loop as IEAppleBilling, using the Google purchase data and signature.
		/// </summary>
		private IEnumerator IEGoogleBilling(string purchaseData, string signature)
		{
			isResponseBilling = false;
			while (!isResponseBilling) {
				Debug.Log ("waiting PAY4 Response...");
				Controller.OnHandleUIEvent ("Request_GoogleBillingPAY4", purchaseData, signature);
				yield return new WaitForSeconds (3);
			}
		}
		#endregion

		void BillingResponseHandler(params object[] param)
		{
			// Clears the stored Google purchase data on every billing reply, Apple replies
			// included.
			AppConfig.ClientConfig.PlayerPrefKey.SetIAPGoogleData (null);

			isResponseBilling = true;
			// Stopping the coroutine ends the wait at once, instead of after the loop's next
			// 3-second yield.
			if (coroutineRequestBilling != null) {
				StopCoroutine (coroutineRequestBilling);
			}
			coroutineRequestBilling = null;
		}

		#endregion

		#region Request Get List
		public void RequestGetListTelcomPayment()
		{
			// Empties the telco list with a zero rate first, so old entries are not shown while
			// the reply is pending.
			_payment.ShowListChargingTelcom (new TelcoDetail[0], new long[0], 0);
			Controller.OnHandleUIEvent ("Request_GetListTelcomPAY5", ChargingBoxController.ChargingType.CHARGING_PAYMENT);
		}

		public void RequestGetListTelcomExchange()
		{
			_exchange.ShowListExchangeTelcom (new TelcoDetail[0], new long[0], 0);
			Controller.OnHandleUIEvent ("Request_GetListTelcomPAY5", ChargingBoxController.ChargingType.EXCHANGE);
		}

		public void RequestGetListExchangeGC()
		{
			_epicCardsView.ShowListExchangeGC(new long[0], 0);
			Controller.OnHandleUIEvent ("Request_GetListTelcomPAY5", ChargingBoxController.ChargingType.EXCHANGE_CG);
		}

		/// <summary>
		/// Calls the controller directly instead of going through OnHandleUIEvent.
		/// </summary>
		public void RequestGetListMyCards()
		{
			_myCardView.Reset();
			controller.Request_GetListMyCardCOU4 ();
		}

		public void RequestGetListSMSPackage()
		{
			Controller.OnHandleUIEvent ("Request_GetListSMSPackagePAY6");
		}
		#endregion

		#region Request Transfer
		public void RequestGiveCash(long receiverId, long money, string note, int otp)
		{
			Controller.OnHandleUIEvent ("Request_GiveCashACC5", receiverId, money, note, otp);
		}
		#endregion

		#region Charging Giftcode
		public void RequestChargingGiftcode(string giftcode, string captcha)
		{
			Controller.OnHandleUIEvent ("Request_ChargingGiftcodeACC9", giftcode, captcha);
		}

		public void RequestRefreshCaptchaClicked()
		{
			Controller.OnHandleUIEvent ("Request_GetCaptchaATH6");
		}

		public void RequestGetOtpClicked()
		{
			Controller.OnHandleUIEvent ("Request_GetOtpACC6", string.Empty);
		}
		#endregion

		#region Exchange
		public void RequestGetListExchangeItem()
		{
			Controller.OnHandleUIEvent ("Request_GetListExchangeItemCOU0");
		}

		public void RequestExchangeCashout(string itemId, string telcoId, int money)
		{
			Controller.OnHandleUIEvent ("Request_ExchangeCashoutCOU1", itemId, telcoId, money);
		}

		public void RequestExchangeGiftCode(long money)
		{
			Controller.OnHandleUIEvent ("Request_ExchangeGiftCodeCOU3", money);
		}
		#endregion

		/// <summary>
		/// Showing resets the container to 1.5 scale and zero alpha, then tweens it to full size
		/// and opacity over TIME_SHOW_UP. When the scale tween ends, it runs OnShowPopupDone once,
		/// or opens the payment tab if no callback was given. Hiding tweens back out, then resets
		/// to the payment tab and destroys the popup's game object.
		/// </summary>
		public void ShowPopup(bool isShow, UnityAction OnShowPopupDone = null)
		{
			if (isShow) {
				bgHide.gameObject.SetActive(true);
				container.transform.localScale = new Vector3(1.5f, 1.5f, 0);
				container.GetComponent<CanvasGroup>().alpha = 0f;
				container.GetComponent<CanvasGroup>().DOFade(1, TIME_SHOW_UP);
				container.transform.DOScale(Vector3.one, TIME_SHOW_UP).OnComplete(() => {
					
					if(OnShowPopupDone!=null){
						OnShowPopupDone.Invoke();
						OnShowPopupDone = null;
					}else{
						OnTabClicked(BtnTabPayment);
						BtnTabPaymentClicked();
					}
				});
			} else {
				container.GetComponent<CanvasGroup>().DOFade(0, TIME_SHOW_UP);
				container.transform.DOScale(new Vector3(1.5f, 1.5f, 1f), TIME_SHOW_UP).OnComplete(()=>{
					container.transform.localScale = Vector3.zero;
					bgHide.gameObject.SetActive(false);
					OnTabClicked(BtnTabPayment);
					Destroy(this.gameObject);
				});

				// Sent right away rather than after the hide tween, so the controller data is
				// cleared while the popup is still fading.
				Controller.OnHandleUIEvent ("ClearControllerData");
			}
		}

		void ShowLoading(bool isShow)
		{
			Static.Instance.ShowLoading (isShow);
		}

		#region HANDLER
		void ShowErrorDialog(params object[] param)
		{
			// param[0] must be a string; an empty or null message only turns off loading.
			string errMsg = (string)param [0];

			ShowLoading (false);
			if (!string.IsNullOrEmpty(errMsg)) {
				AlertDialog.Create (errMsg).Show(PopupViewScript.Effect.NORMAL);
			}
		}	

		/// <summary>
		/// On confirm, switches to the account box's secure tab.
		/// </summary>
		void ShowMessageAndUpdatePhone(params object[] param)
		{
			ShowLoading (false);
			string errMsg = (string)param [0];

			ConfirmDialog confirmDialog = ConfirmDialog.Create (errMsg);
			confirmDialog.SetOnDismissedListener ((ConfirmDialog _confirmDialog) => {
				if(_confirmDialog.GetStatus() == ConfirmDialog.Status.CONFIRM){
					BrareVo.Home.View.HomeScript.Instance.ShowAccountBoxAndOpenSecureTab();
				}
			});
			confirmDialog.Show (PopupViewScript.Effect.NORMAL);
		}

		void Payment_ShowListCate(params object[] param)
		{
			byte[] listKid = (byte[])param [0];
			_payment.ShowActiveCates (listKid);
		}

		public void Exchange_ShowListExchangeTelcom(TelcoDetail[] listTelcom, long[] listKidOfCharging, float rateCharging)
		{
			_exchange.ShowListExchangeTelcom (listTelcom, listKidOfCharging, rateCharging);
		}

		public void Payment_ShowListChargingTelcom(TelcoDetail[] listTelcom, long[] listKidOfCharging, float rateCharging)
		{
			_payment.ShowListChargingTelcom (listTelcom, listKidOfCharging, rateCharging);
		}

		void Exchange_ShowListExchangeItems(params object[] param)
		{
			// Casts the whole params array, so the controller must pass an ItemCashout[] as the
			// argument array itself rather than as one element.
			ItemCashout[] listData = (ItemCashout[])param;

			_exchange.ShowListExchangeIems (listData);
		}

		public void Exchange_ShowListExChangeGC(long[] listKidOfExChangeCG, float rateCashout)
		{
			_epicCardsView.ShowListExchangeGC(listKidOfExChangeCG, rateCashout);
		}

		void Payment_UpdateCashAfterCharging(params object[] param)
		{
			ShowLoading (false);
			// Expects a long and then a string. The home money and the account profile tab are
			// refreshed whether or not an error message came.
			long money = (long)param [0];
			string errMsg = (string)param [1];

			if (!string.IsNullOrEmpty(errMsg)) {
				AlertDialog.Create (errMsg).Show(PopupViewScript.Effect.NORMAL);

			}
			if(Home.View.HomeScript.Instance){
				Home.View.HomeScript.Instance.UpdateUserMoney (-1);
			}
			if(AccountBoxViewScript.Instance){
				AccountBoxViewScript.Instance.BtnTabProfileClicked ();
			}
		}

		void PaymentSilver_ClearFormAfterCharging(params object[] param)
		{
			goTabPayment.GetComponentInChildren<PaymentSilverScript> ().ClearForm ();
		}

		void Payment_ShowCaptchaImage(params object[] param)
		{
			string base64Data = (string)param [0];

			_payment.ShowCaptchaImage (base64Data);
		}

		void Payment_ShowListIapGoogle(params object[] param)
		{
			// As with the exchange items, the params array itself must be a Product[].
			Product[] listProduct = (Product[])param;

			_payment.ShowListIapGoogle (listProduct);
		}

		void Payment_ShowListIapApple(params object[] param)
		{
			Product[] listProduct = (Product[])param;

			_payment.ShowListIapApple (listProduct);
		}

		void Exchange_ShowListCate(params object[] param)
		{
			byte[] listKid = (byte[])param [0];
			_exchange.ShowActiveCates (listKid);
		}

		void EpicCards_ShowListCate(params object[] param)
		{
			byte[] listKid = (byte[])param [0];
			_epicCardsView.ShowActiveCates (listKid);
		}

		void Agency_ShowListAgency(params object[] param)
		{
			// The params array itself must be a Distributor[] for this cast to succeed.
			Distributor[] listAgency = (Distributor[])param;

			// Redraws only when nothing is cached or the count has changed; a new list of the same
			// length keeps the old one shown and cached. For example, a cached list of 5 followed
			// by a reply of 5 different agencies leaves both views and cacheListAgency unchanged.
			if (cacheListAgency == null || cacheListAgency.Length != listAgency.Length ) {
				cacheListAgency = listAgency;
				
				_agency.ShowListAgency (listAgency);
				_agencyTransfer.ShowListAgency (listAgency);
			}
		}

		void Sms_ShowListPackages(params object[] param)
		{
			// Unlike the array handlers above, this one reads two arrays as separate elements:
			// packages first, then details.
			SmsPackage[] smsPackages = (SmsPackage[])param [0];
			SmsDetail[] smsDetails = (SmsDetail[])param [1];

			_payment.ShowListSmsPackage (smsPackages, smsDetails);
		}
		public void OnAgencyItemClicked(long id, byte level)
		{
			// Takes the name from cacheListAgency, so it depends on Agency_ShowListAgency having
			// run and on the id being in the cached list.
			string name = cacheListAgency.Where (x => x.Id == id).FirstOrDefault ().Name;
			_agencyTransfer.OnSuggestAgencyItemClicked (id, level, name);
		}

		public void OnAgencyFullItemClicked(long id, byte level)
		{
			// Fills the transfer form with the chosen agency, then switches to the agency transfer
			// tab and refreshes the agency list.
			OnAgencyItemClicked (id, level);
			OnTabClicked (BtnTabAgencyTransfer);
			BtnTabAgencyTransferClicked ();
		}

		#endregion
	}
}
