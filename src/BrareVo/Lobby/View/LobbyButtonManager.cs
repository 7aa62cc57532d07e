/*
 * Wires the lobby's header and footer buttons to the popups and actions they open, and switches
 * which buttons in two paired slots are visible. Awake stores the first instance in a static field
 * so other code can reach it. Start then attaches a click handler to each assigned button. Most
 * handlers only forward to another screen's static instance after checking that it exists, so a
 * click while that screen is not loaded does nothing. The two layout methods each switch between
 * buttons that share a slot: exchange versus the bottom game icon, and agency versus the account
 * button.
 */
using CoUp.View;
using BrareVo.Home.AccountBox;
using BrareVo.Home.ChargingBox;
using BrareVo.Home.View;
using UnityEngine;
using UnityEngine.UI;

namespace BrareVo.Lobby.View
{
    public class LobbyButtonManager : MonoBehaviour
    {
        /// <summary>
        /// Holds the first instance to run Awake; a later LobbyButtonManager leaves it unchanged
        /// and is not removed.
        /// </summary>
        public static LobbyButtonManager Instance;

        [Header("Header Panel")]
        [SerializeField] private UIButton btnLogout;
        [SerializeField] private UIButton btnProfile;
        [SerializeField] private UIButton btnIAPGold;
        [SerializeField] private UIButton btnIAPSilver;
        [SerializeField] private UIButton btnAgency;
        [SerializeField] private UIButton btnGiftbox;
        [SerializeField] private UIButton btnBravaTia;
        [SerializeField] private UIButton btnFanpage;
        [SerializeField] private UIButton btnPhoneSupport;
        [SerializeField] private UIButton btnMenu;

        [Header("Footer Panel")]
        [SerializeField] private UIButton btnIAP;
        [SerializeField] private UIButton btnInbox;
        [SerializeField] private UIButton btnEvent;
        [SerializeField] private GameObject iconGameBottom;
        [SerializeField] private UIButton btnExchange; 
        [SerializeField] private UIButton btnTopHu;

        [Header("Badger")]
        [SerializeField] private Image imgBadgerGiftCode;
        [SerializeField] private Image imgBadgerMail;

        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
        }

        void Start()
        {
            // Each button is optional: if it is not assigned in the inspector, its listener is
            // skipped instead of failing.
            if (btnLogout)
            {
                btnLogout.onClick.AddListener(BtnLogoutClicked);
            }

            if (btnProfile)
            {
                btnProfile.onClick.AddListener(BtnProfileClicked);
            }

            if (btnIAPGold)
            {
                btnIAPGold.onClick.AddListener(BtnIAPGoldClicked);
            }

            if (btnAgency)
            {
                btnAgency.onClick.AddListener(BtnAgencyClicked);
            }

            if (btnGiftbox)
            {
                btnGiftbox.onClick.AddListener(BtnGiftboxClicked);
            }

            if (btnBravaTia)
            {
                btnBravaTia.onClick.AddListener(BtnBravaTiaClicked);
            }

            if (btnFanpage)
            {
                btnFanpage.onClick.AddListener(BtnFanpageClicked);
            }

            if (btnPhoneSupport)
            {
                btnPhoneSupport.onClick.AddListener(BtnPhoneSupportClicked);
            }

            if (btnMenu)
            {
                btnMenu.onClick.AddListener(BtnMenuClicked);
            }
            // The footer purchase button reuses the header gold handler, so both open the same
            // charging popup.
            if (btnIAP)
            {
                btnIAP.onClick.AddListener(BtnIAPGoldClicked);
            }
            if (btnInbox)
            {
                btnInbox.onClick.AddListener(BtnInboxClicked);
            }

            if (btnEvent)
            {
                btnEvent.onClick.AddListener(BtnEventClicked);
            }
            if (btnExchange)
            {
                btnExchange.onClick.AddListener(BtnExchangeClicked);
            }

            if (btnTopHu)
            {
                btnTopHu.onClick.AddListener(BtnTopHuClicked);
            }

        }
        /// <summary>
        /// Does the same switch as the first half of DynamicEnableButton, but driven by login
        /// state: true shows exchange and hides the game icon, and false does the reverse. Both
        /// serialized fields must be assigned before calling.
        /// </summary>
        public void ModifyLayoutButton(bool is_logged_in)
        {
            btnExchange.gameObject.SetActive(is_logged_in);
            iconGameBottom.SetActive(!is_logged_in);
        }

        /// <summary>
        /// Agency and the VIP button also swap places: showing agency always hides the VIP button.
        /// show_welvato is not read.
        /// </summary>
        public void DynamicEnableButton(bool show_exchange, bool show_agency, bool show_welvato)
        {
            // Exchange and the bottom game icon share a slot, so each call shows exactly one of
            // them; for example, show_exchange false hides exchange and shows the icon.
            btnExchange.gameObject.SetActive(show_exchange);
            iconGameBottom.SetActive(!show_exchange);
            btnAgency.gameObject.SetActive(show_agency);
            btnBravaTia.gameObject.SetActive(!show_agency);
        }
        private void BtnLogoutClicked()
        {
     
            if (HomeScript.Instance)
            {
                HomeScript.Instance.RequestLogoutClicked();
            }
 
        }
        private void BtnIAPGoldClicked()
        {
            
            if (ChargingBoxInitializer.Instance)
            {
                ChargingBoxInitializer.Instance.ShowPopup(true);
            }
            

        }
        private void BtnAgencyClicked()
        {
            if (ChargingBoxInitializer.Instance)
            {
                // Uses a separate entry point on the same charging initializer as the gold button.
                ChargingBoxInitializer.Instance.ShowPopupAndOpenAgency();
            }
        }
        /// <summary>
        /// Public, so it can also be called from outside this component.
        /// </summary>
        public void BtnExchangeClicked()
        {
            if (ChargingBoxInitializer.Instance)
            {
                ChargingBoxInitializer.Instance.ShowPopupAndOpenExchange();
            }
        }
        public void BtnFanpageClicked()
        {
            // The fanpage address is read from the dispatcher's home data and cast to string, so
            // that data must be set before the click; Application.OpenURL then hands the address
            // to the platform.
            string fanpage_url = (string)global::Utilities.Custom.DataDispatcher.Instance().GetExtra(AppConfig.GameConfig.KeyDatadispatcher.HOME, AppConfig.GameConfig.KeyDatadispatcher.FANPAGE_URL);
            Application.OpenURL(fanpage_url);
        }
        private void BtnPhoneSupportClicked()
        {
            string hotline = (string)global::Utilities.Custom.DataDispatcher.Instance().GetExtra(AppConfig.GameConfig.KeyDatadispatcher.HOME, AppConfig.GameConfig.KeyDatadispatcher.HOTLINE);
            Application.OpenURL(string.Format("tel://{0}", hotline));
        }
        private void BtnMenuClicked()
        {
            HomeScript.Instance.OpenSettingPanel();
        }




        /// <summary>
        /// Opens the same account popup as the profile button; DynamicEnableButton hides this
        /// button whenever agency is shown.
        /// </summary>
        private void BtnBravaTiaClicked()
        {
            if(AccountBoxInitializer.Instance)
            {
                AccountBoxInitializer.Instance.ShowPopup(true);
            }
        }




        private void BtnInboxClicked()
        {
            // The unread count is zeroed and the badge hidden before the popup opens, and this
            // happens even when the inbox popup is not available.
            AppConfig.ClientConfig.UserInfo.MAIL_BADGER_NUMBER = 0;
            imgBadgerMail.gameObject.SetActive(false);
            if (BrareVo.Home.Inbox.InboxInitializer.Instance != null)
            {
                BrareVo.Home.Inbox.InboxInitializer.Instance.ShowPopup();
            }
        }

        private void BtnEventClicked()
        {
            // Forwards to the event view's own click handler instead of opening a popup here.
            if (BrareVo.Home.EventBox.EventViewScript.Instance != null)
            {
                BrareVo.Home.EventBox.EventViewScript.Instance.OnClickButtonEvent();
            }
        }

        




        private void BtnProfileClicked()
        {
            if (AccountBoxInitializer.Instance)
            {
                AccountBoxInitializer.Instance.ShowPopup(true);
            }
        }

        private void BtnGiftboxClicked()
        {


            if (BrareVo.Home.GiftCode.GiftCodePopupInitializer.Instance)
            {
                BrareVo.Home.GiftCode.GiftCodePopupInitializer.Instance.ShowPopup(true);

            }
        }

        private void BtnTopHuClicked()
        {
            if (BrareVo.Home.TopHu.TopHuInitializer.Instance != null)
            {
                BrareVo.Home.TopHu.TopHuInitializer.Instance.ShowPopup();
            }
        }
    }
}
