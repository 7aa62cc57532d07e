/*
 * Runs the account popup: it forwards user actions to the controller as named UI events and draws
 * the replies into the profile, secure, safebox, history and VIP tabs. In Start it builds the tab
 * map, attaches button listeners and registers the reply handlers. A tab click swaps the sprite
 * and text colour and shows that tab's container. Most reply handlers first hide the loading
 * overlay. ShowPopup animates the container in and then opens a tab; hiding animates it out,
 * clears controller data and destroys the object.
 */
using System.Collections.Generic;
using Base.Utils;
using Broadcast;
using CoreBase;
using DG.Tweening;
using epic.common;
using epic.popup;
using GameProtocol;
using GameProtocol.ACC;
using GameProtocol.COU;
using GameProtocol.PAY;
using BrareVo.Home.Wheel;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BrareVo.Home.AccountBox
{
    public class AccountBoxViewScript : PopupScript
    {
        /// <summary>
        /// Static handle that child views such as the history list and history rows use to reach
        /// this popup. Awake sets it only when it is empty, and DestroyGameScript always clears it.
        /// </summary>
        public static AccountBoxViewScript Instance;

        [Header("References")]
        public ProfileViewScript _profile;
        public SecureViewScript _secure;
        public SafeboxViewScript _safebox;
        public HistoryViewScript _history;

        [Header("Sub Popup")]
        public ChangeAvatarScript _changeAvatar;
        public ChangePasswordScript _changePassword;
        [SerializeField] public epic.popup.PopupUpdateInfo popupUpdateInfo;

        [Header("UI")]
        [SerializeField] private GameObject bgHide;
        [SerializeField] private Transform container;
        [SerializeField] public Sprite sprTabActive;
        [SerializeField] public Sprite sprTabInactive;

        [Header("Tab Buttons")]
        [SerializeField] List<Button> listTabButtons;
        [SerializeField] private Button BtnTabProfile;
        [SerializeField] private Button BtnTabSecure;
        [SerializeField] private Button BtnTabSafebox;
        [SerializeField] private Button BtnTabHistory;
        [SerializeField] private Button BtnClose;
        [SerializeField] private Button BtnUpdateInfo;

        [Header("Tab Container")]
        [SerializeField] private List<GameObject> listTabObject;
        [SerializeField] private GameObject goTabProfile;
        [SerializeField] private GameObject goTabVIP;
        [SerializeField] private GameObject goTabSecure;
        [SerializeField] private GameObject goTabSafebox;
        [SerializeField] private GameObject goTabHistory;

        /// <summary>
        /// Kept with its concrete type so BtnUpdateInfoClicked can pass it to the update-info
        /// popup; the base class exposes the same object as Controller.
        /// </summary>
        private AccountBoxController controller;
        /// <summary>
        /// Maps each tab button to the container it shows, and OnTabClicked walks it to leave one
        /// tab active. InitLogicData rebuilds it in Start, so this initial instance is replaced.
        /// </summary>
        private Dictionary<Button, GameObject> listTabs = new Dictionary<Button, GameObject>();
        /// <summary>
        /// Latest profile reply, cached by Profile_ShowUserInfor. It stays null until the first
        /// reply arrives, and until then the update-info button does nothing.
        /// </summary>
        private GameProtocol.ACC.ACC0_Response lastAcc0Response;

        /// <summary>
        /// Duration in seconds of both the fade tween and the scale tween, for showing and for
        /// hiding.
        /// </summary>
        private float TIME_SHOW_UP = 0.3f;

        #region Unity Methods
        /// <summary>
        /// Stores the controller in the typed field as well as returning it to the base class. The
        /// controller receives this view so it can call back into it.
        /// </summary>
        protected override Interface.IController CreateController()
        {
            controller = new AccountBoxController(this);
            return controller;
        }

        /// <summary>
        /// Unsubscribes the close-feature topic so a destroyed popup is no longer called through
        /// that broadcast.
        /// </summary>
        protected override void DestroyGameScript()
        {
            base.DestroyGameScript();
            Instance = null;
            EventManager.Instance.UnSubscribeTopic(EventManager.CLOSE_FEATURE_POPUP, this.BtnCloseClicked);
        }

        protected override void InitGameScriptInAwake()
        {
            base.InitGameScriptInAwake();

            if (Instance == null)
            {
                Instance = this;
            }
           // Any CLOSE_FEATURE_POPUP broadcast closes the popup the same way the close button
           // does.
           EventManager.Instance.SubscribeTopic(EventManager.CLOSE_FEATURE_POPUP, this.BtnCloseClicked);
            // Starts invisible and at zero scale, so nothing shows until ShowPopup runs its
            // tweens.
            container.GetComponent<CanvasGroup>().alpha = 0f;
            container.transform.localScale = Vector3.zero;
        }

        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();
            // The same config flag is checked again in InitLogicData and AddButtonListeners. When
            // it is off, the history button is hidden, has no listener and is not in the tab map.
            BtnTabHistory.gameObject.SetActive(AppConfig.ClientConfig.UserInfo.IS_SHOW_HIS_EXCHANGE);

            // Must run before AddButtonListeners, whose final loop attaches the tab-switch lambda
            // to every key of listTabs.
            InitLogicData();
            AddButtonListeners();

            // Each handler unpacks a params object array with hard casts, so the caller must pass
            // values in the positions and types that the handler casts to.
            RegisterUpdateEvent(ShowErrorDialog);
            RegisterUpdateEvent(ShowMessageAndUpdatePhone);
            RegisterUpdateEvent(Secure_UpdatePhone);
            RegisterUpdateEvent(Safebox_UpdateInfor);
            RegisterUpdateEvent(History_ShowExchangeHistories);
            RegisterUpdateEvent(History_ShowTransferHistories);
            RegisterUpdateEvent(History_ShowChargingHistories);
            RegisterUpdateEvent(Home_UpdateUserInfor);
            RegisterUpdateEvent(Home_UpdateUserMoney);
            RegisterUpdateEvent(OnUpdateNicknameSuccess);
            RegisterUpdateEvent(History_UpdateCashAfterCharging);
            RegisterUpdateEvent(Vip_ShowVipDetails);
        }

        private void InitLogicData()
        {
            // goTabVIP is not a value here, so switching tabs never hides or shows the VIP
            // container.
            listTabs = new Dictionary<Button, GameObject>();
            listTabs.Add(BtnTabProfile, goTabProfile);
            listTabs.Add(BtnTabSecure, goTabSecure);
            listTabs.Add(BtnTabSafebox, goTabSafebox);
            if (AppConfig.ClientConfig.UserInfo.IS_SHOW_HIS_EXCHANGE)
            {
                listTabs.Add(BtnTabHistory, goTabHistory);
            }
        }

        /// <summary>
        /// Each tab button ends up with two listeners: its own click method, which loads data or
        /// opens the tab, and the tab-switch lambda added in the final loop.
        /// </summary>
        private void AddButtonListeners()
        {
            if (BtnClose)
            {
                BtnClose.onClick.AddListener(this.BtnCloseClicked);
            } 

            if (BtnTabProfile)
            {
                BtnTabProfile.onClick.AddListener(this.BtnTabProfileClicked);
            }

            if (BtnTabSecure)
            {
                BtnTabSecure.onClick.AddListener(this.BtnTabSecureClicked);
            }

            if (BtnTabSafebox)
            {
                BtnTabSafebox.onClick.AddListener(this.BtnTabSafeboxClicked);
            }

            if (AppConfig.ClientConfig.UserInfo.IS_SHOW_HIS_EXCHANGE)
            {
                if (BtnTabHistory) 
                {
                    BtnTabHistory.onClick.AddListener(this.BtnTabHistoryClicked);
                }
            }

            if (BtnUpdateInfo) {
                BtnUpdateInfo.onClick.AddListener(this.BtnUpdateInfoClicked);
            }

            foreach (Button button in listTabs.Keys)
            {
                // Since C# 5 a foreach variable is fresh in each iteration, so each lambda passes
                // its own button.
                button.onClick.AddListener(() =>
                {
                    OnTabClicked(button);
                });
            }
        }

        /// <summary>
        /// The clicked button gets the active sprite, white text and its container shown; every
        /// other key gets the inactive sprite, dark text and its container hidden. Each button must
        /// have children named Image and Text. A button that is not a key, such as the history
        /// button when history is off, leaves every tab inactive.
        /// </summary>
        private void OnTabClicked(Button button)
        {
            foreach (Button _button in listTabs.Keys)
            {
                if (_button == button)
                {
                    _button.transform.Find("Image").GetComponent<Image>().sprite = sprTabActive;
                    _button.transform.Find("Text").GetComponent<Text>().color = new Color32(255, 255, 255, 255);
                    listTabs[_button].SetActive(true);
                }
                else
                {
                    _button.transform.Find("Image").GetComponent<Image>().sprite = sprTabInactive;
                    _button.transform.Find("Text").GetComponent<Text>().color = new Color32(30, 34, 30, 255);
                    listTabs[_button].SetActive(false);
                }
            }
        }
        #endregion

        #region Requests
        /// <summary>
        /// Each request method sends its arguments to the controller under a string key. The key
        /// and the order of the arguments must match the controller's handler for that key.
        /// </summary>
        public void RequestChangeInfor(string nickname, string oldPass, string newPass, string phonenumber, string avatarUrl, int otp)
        {
            this.Controller.OnHandleUIEvent("Request_ChangeInforACC1", nickname, oldPass, newPass, phonenumber, avatarUrl, otp);
        }

        public void RequestSubmitDeposit(long cash)
        {
            this.Controller.OnHandleUIEvent("Request_SubmitDepositACC3", cash);
        }

        public void RequestSubmitWithdraw(long cash, int otp)
        {
            this.Controller.OnHandleUIEvent("Request_SubmitWithdrawACC4", cash, otp);
        }

        public void RequestGetOTP(string phonenumber)
        {
            this.Controller.OnHandleUIEvent("Request_GetOtpACC6", phonenumber);
        }

        public void RequestGetExchangeHistories()
        {
            this.Controller.OnHandleUIEvent("Request_GetExchageHistoryCOU2");
        }

        public void RequestGetChargingHistories()
        {
            this.Controller.OnHandleUIEvent("Request_GetChargingHistoryPAY20");
        }

        public void RequestGetTransferHistories()
        {
            this.Controller.OnHandleUIEvent("Request_GetTransferHistoryACC50");
        }

        public void RequestChargingCardTelcom(string telcomBranch, string cardNum, string cardSerial, int cardPrice)
        {
            // The overlay is switched on before the request is sent; most reply handlers below
            // switch it off again.
            ShowLoading(true);
            this.Controller.OnHandleUIEvent("Request_ChargingCardTelcomPAY2", telcomBranch, cardNum, cardSerial, cardPrice);
        }
        #endregion

        #region Show Component Methods
        /// <summary>
        /// param[0] must be a string or null. A null or empty message only hides the overlay and
        /// shows no dialog.
        /// </summary>
        private void ShowErrorDialog(params object[] param)
        {
            string error = (string)param[0];
            ShowLoading(false);
            if (!string.IsNullOrEmpty(error))
            {
                AlertDialog.Create(error).Show();
            }
        }

        private void ShowMessageAndUpdatePhone(params object[] param)
        {
            ShowLoading(false);
            // If the user confirms the dialog, the view switches to the secure tab. Dismissing it
            // any other way leaves the current tab as it is.
            ConfirmDialog dialog = ConfirmDialog.Create((string)param[0]);
            dialog.SetOnDismissedListener((ConfirmDialog _confirmDialog) =>
            {
                if (_confirmDialog.GetStatus() == ConfirmDialog.Status.CONFIRM)
                {
                    OnTabClicked(BtnTabSecure);
                }
            });
            dialog.Show();
        }

        // Tab Thông tin
        public void Profile_ShowUserInfor(ACC0_Response response)
        {
            lastAcc0Response = response;
            ShowLoading(false);
            // Closes the change-password sub popup each time fresh profile data arrives.
            _changePassword.ShowPopup(false);
            _profile.UpdateProfileWithACC0(response);
        }

        private void Home_UpdateUserInfor(params object[] param)
        {
            ShowLoading(false);
            // Refreshes the home header from its own state; param is not read.
            BrareVo.Home.View.HomeScript.Instance.UpdateHeaderUserInfor();
        }

        private void Home_UpdateUserMoney(params object[] param)
        {
            // Announces the change through a broadcast instead of calling the home screen
            // directly, so every receiver of CashChanged can refresh.
            BroadcastReceiver.Instance.BroadcastMessage(MessageCode.APP, MessageType.CashChanged, null);
        }

        /// <summary>
        /// Closes the home screen's nickname popup, then shows the four-spirits and TrenDuoi views
        /// and, when spins remain, the spin wheel. Each target is checked for existence before it
        /// is used.
        /// </summary>
        private void OnUpdateNicknameSuccess(params object[] param)
        {
            if (BrareVo.Home.View.HomeScript.Instance)
            {
                BrareVo.Home.View.HomeScript.Instance._changeNickname.ShowPopup(false);
            }

            if (FourSpiritsView.Instance) FourSpiritsView.Instance.Show(true);
            if (BrareVo.TrenDuoi.TrenDuoiScript.Instance) BrareVo.TrenDuoi.TrenDuoiScript.Instance.Show(true);

            if (SpinWheelInitializer.Instance && AppConfig.ClientConfig.UserInfo.TOTAL_SPIN > 0) SpinWheelInitializer.Instance.ShowPopup();
            if(AppConfig.ClientConfig.UserInfo.TOTAL_SPIN > 0 && SpinWheelInitializer.Instance != null) {
                SpinWheelInitializer.Instance.ShowPopup();
            }
        }

        // Tab Đổi thưởng
        private void History_UpdateCashAfterCharging(params object[] param)
        {
            ShowLoading(false);
            // param[0] must be a boxed long, and a boxed int would fail this cast. param[1] must
            // be a string or null.
            long cash = (long)param[0];
            string error = (string)param[1];
            if (!string.IsNullOrEmpty(error))
            {
                AlertDialog.Create(error).Show();
            }

            // The shown balance is refreshed through HomeScript when that screen exists.
            if (BrareVo.Home.View.HomeScript.Instance)
            {
                BrareVo.Home.View.HomeScript.Instance.UpdateUserMoney();
            }

            // Asks for the exchange history again; the reply is drawn through
            // History_ShowExchangeHistories.
            _history.BtnExchangeHistoryClicked();
        }

        // Tab VIP
        private void Vip_ShowVipDetails(params object[] param)
        {
            // VIP level and points are read from the client config. Only the detail list comes
            // from param[0], which must be a VipDetail array.
            VipViewScript vip = goTabVIP.GetComponent<VipViewScript>();
            vip.UpdateVipInfor(AppConfig.ClientConfig.UserInfo.VIP, AppConfig.ClientConfig.UserInfo.VIP_POINT);
            vip.UpdateVipDetails((VipDetail[])param[0]);
        }

        // Tab bảo mật
        private void Secure_UpdatePhone(params object[] param)
        {
            string phone = (string)param[0];
            _secure.UpdatePhoneNumber(phone);
        }

        // Tab Két sắt
        private void Safebox_UpdateInfor(params object[] param)
        {
            // param[0] is a message shown after the safebox reloads; when it is empty, the safebox
            // only reloads.
            string cash = (string)param[0];
            ShowLoading(false);
            _safebox.LoadInfor();
            if (!string.IsNullOrEmpty(cash))
            {
                AlertDialog.Create(cash).Show();
            }
        }

        // Tab Lịch sử
        private void History_ShowExchangeHistories(params object[] param)
        {
            ShowLoading(false);
            // param[0] must be a CashoutHistory array; the history view clears its old rows before
            // adding the new ones.
            CashoutHistory[] histories = (CashoutHistory[])param[0];
            _history.ShowExchangeHistories(histories);
        }

        private void History_ShowTransferHistories(params object[] param)
        {
            ShowLoading(false);
            // param[0] must be a GiveCashHistory array.
            GiveCashHistory[] histories = (GiveCashHistory[])param[0];
            _history.ShowTransferHistories(histories);
        }

        private void History_ShowChargingHistories(params object[] param)
        {
            ShowLoading(false);
            // param[0] must be a ChargingHistory array.
            ChargingHistory[] histories = (ChargingHistory[])param[0];
            _history.ShowChargingHistories(histories);
        }
        #endregion

        #region Other Methods
        /// <summary>
        /// Every overlay toggle in this popup passes through this method with the same second
        /// argument.
        /// </summary>
        public void ShowLoading(bool isShow) {
            Static.Instance.ShowLoading(isShow, 30);
        }

        #endregion

        #region Button On Clicked
        /// <summary>
        /// Hides the popup, which destroys the object after the fade-out, and closes the safebox,
        /// avatar, password and history parts. The CLOSE_FEATURE_POPUP topic also calls this
        /// method.
        /// </summary>
        public void BtnCloseClicked()
        {
            ShowPopup(false);
            _safebox.OpenTab(false);
            _changeAvatar.ShowPopup(false);
            _changePassword.ShowPopup(false);
            _history.OpenTab(false);
        }

        /// <summary>
        /// Sends two requests in a row: first the user info, then the VIP list.
        /// </summary>
        public void BtnTabProfileClicked()
        {
            this.Controller.OnHandleUIEvent("Request_GetUserInforACC0");
            BtnTabVIPClicked();
        }

        private void BtnTabVIPClicked()
        {
            this.Controller.OnHandleUIEvent("Request_GetListVipACC2");
        }

        public void BtnTabSecureClicked()
        {
            // Switches to the tab and fills the phone number from the config. A later
            // Secure_UpdatePhone reply can replace that number.
            OnTabClicked(BtnTabSecure);
            _secure.UpdatePhoneNumber(AppConfig.ClientConfig.UserInfo.PHONE);
        }

        private void BtnTabSafeboxClicked()
        {
            _safebox.OpenTab(true);
        }

        private void BtnTabHistoryClicked()
        {
            // OpenTab(true) selects the first history category, which requests the exchange
            // history; the reply handler hides the overlay.
            ShowLoading(true);
            _history.OpenTab(true);
        }

        public void BtnOpenChangeAvatarClicked()
        {
            _changeAvatar.ShowPopup(true);
        }

        public void BtnOpenChangePasswordClicked()
        {
            _changePassword.ShowPopup(true);
        }

        public void BtnUpdateInfoClicked() {
            // Does nothing until Profile_ShowUserInfor has cached a reply.
            if (lastAcc0Response != null) {
                popupUpdateInfo.Show(controller, lastAcc0Response);
            }
        }
        #endregion

        #region Show Methods

        /// <summary>
        /// To show, the container is reset to 1.5 scale and zero alpha, then faded and scaled to
        /// normal over TIME_SHOW_UP. When the scale tween completes, OnShowPopupDone runs if one
        /// was given; otherwise the profile tab opens and its data is requested. To hide, the tween
        /// runs in reverse; on completion the scale is zeroed, the backdrop hidden, the profile tab
        /// selected and the object destroyed.
        /// </summary>
        public void ShowPopup(bool isShow, UnityAction OnShowPopupDone = null)
        {
            if (isShow)
            {
                this.bgHide.gameObject.SetActive(true);

                container.transform.localScale = new Vector3(1.5f, 1.5f, 0f);
                container.GetComponent<CanvasGroup>().alpha = 0f;
                
                container.GetComponent<CanvasGroup>().DOFade(1, TIME_SHOW_UP);
                container.transform
                    .DOScale(Vector3.one, TIME_SHOW_UP)
                    .OnComplete(() =>
                    {
                        if(OnShowPopupDone != null)
                        {
                            OnShowPopupDone();
                            OnShowPopupDone = null;
                        }
                        else
                        {
                            OnTabClicked(BtnTabProfile);
                            BtnTabProfileClicked();
                        }
                    });
            }
            else
            {
                container.GetComponent<CanvasGroup>().DOFade(0, TIME_SHOW_UP);
                container.transform
                    .DOScale(new Vector3(1.5f, 1.5f, 1f), TIME_SHOW_UP)
                    .OnComplete(() =>
                    {
                        container.transform.localScale = Vector3.zero;
                        this.bgHide.gameObject.SetActive(false);

                        OnTabClicked(BtnTabProfile);

                        Destroy(this.gameObject);
                    });

                // Sent at once, not in OnComplete, so controller data is cleared while the
                // fade-out is still playing.
                this.Controller.OnHandleUIEvent("ClearControllerData");
            }
        }

        /// <summary>
        /// Passing a callback replaces the default profile-tab behaviour, so only the safebox tab
        /// opens once the show tween ends.
        /// </summary>
        public void ShowPopupAndOpenSafebox()
        {
            ShowPopup(true, () =>
            {
                OnTabClicked(BtnTabSafebox);
                BtnTabSafeboxClicked();
            });
        }

        public void ShowPopupAndOpenSecureTab()
        {
            ShowPopup(true, () =>
            {
                OnTabClicked(BtnTabSecure);
                // BtnTabSecureClicked calls OnTabClicked itself, so the tab is switched twice,
                // with the same result.
                BtnTabSecureClicked();
            });
        }

        public void ShowPopupAndOpenHistoryTab()
        {
            ShowPopup(true, () =>
            {
                // When history is disabled, BtnTabHistory is not a key of listTabs, and this call
                // leaves every tab hidden.
                OnTabClicked(BtnTabHistory);
                BtnTabHistoryClicked();
            });
        }
        #endregion

        /// <summary>
        /// Passes both balances straight to the profile tab; nothing in this class calls it.
        /// </summary>
        public void Profile_UpdateProfileMoney(long cash, long cash_silver) {
            _profile.UpdateProfileMoney(cash, cash_silver);
        }
    }
}
