/*
 * Runs the home lobby screen: it fills the header with the player's name, ID, cash and badges,
 * shows or hides the game icons from the game list the server returns, animates jackpot values,
 * scrolls broadcast messages, and shows a queue of event popups one after another. Requests go out
 * as string events through the controller built in CreateController. Responses come back through
 * the handlers registered in InitGameScriptInAwake, which receive plain object arrays. Awake must
 * run before Start: Start builds the icon lookup that DisplayListGame reads, and the game list is
 * polled for as long as the home scene stays active. Clicking a game either loads its scene
 * straight away or first reconnects the network to that game's own server.
 */
using DG.Tweening;
using GameProtocol;
using System;
using System.Collections;
using System.Collections.Generic;
using AppConfig;
using AssetBundles;
using Base.Utils;
using Broadcast;
using Co;
using CoreBase;
using epic;
using epic.common;
using epic.home;
using epic.popup;
using GameProtocol.ATH;
using GameProtocol.EVN;
using Interface;
using BrareVo.Home.AccountBox;
using BrareVo.Home.ChargingBox;
using BrareVo.Home.Controller;
using BrareVo.Home.EVN1;
using BrareVo.Home.EventBox;
using BrareVo.Home.GiftCode;
using BrareVo.Home.Inbox;
using BrareVo.Home.IAP;
using BrareVo.Home.TopHu;
using BrareVo.Home.Wheel;
using Network;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Utilities.Custom;
using View.GamePlay.Slot;
using GameConfig = GameProtocol.ATH.GameConfig;

namespace BrareVo.Home.View
{
    /// <summary>
    /// Screen script for the lobby. It also implements Messenger so the broadcast receiver can send
    /// it APP-level cash and badge notices through HandleMessage.
    /// </summary>
    public class HomeScript : ScreenScript, Messenger
    {
        #region Enum
        /// <summary>
        /// The integer value of each entry is used as an index into the object pool's startupPools
        /// array, so the order must match the order of the pools. For example, JackpotGame is index
        /// 1.
        /// </summary>
        public enum PrefabMapping
        {
            GameItem, JackpotGame, ExchangeHistoryItem, ChargingItem, ExchangeTelcomItem, ExchangeItem, AgencySuggestItem,
            AgencyFullItem, LeftInboxItem, InboxHeaderTab, ChargingHistoryItem, TransferHistoryItem, TopHuItem
        };
        #endregion


        #region Game Object Singleton


        /// <summary>
        /// Static handle to the live lobby. Awake sets it only when it is empty, and
        /// DestroyGameScript clears it again, so other scripts must check it for null before use.
        /// </summary>
        public static HomeScript Instance;
        #endregion

        #region Reference
        [Header("References")]
        public ChangeNickNameScript _changeNickname;

        /// <summary>
        /// Children of these containers are game icons whose names end in a separator plus a
        /// five-character version suffix. Start reads those names to decide which icons are
        /// registered in dicListGame.
        /// </summary>
        [Header("UI"), SerializeField]
        private Transform[] tfGamesLarger;

        [SerializeField]
        private Transform[] tfGamesNormal;

        [SerializeField]
        private GameObject panelMSG2;

        //================= popup event1 ===============
        [SerializeField] private GameObject popupEVN1Parent;
        [SerializeField] private GameObject popupEVN1Img;
        [SerializeField] private GameObject popupEVN1Text;
        [SerializeField] private GameObject popupEVN1Web;

        /// <summary>
        /// Grayscale material loaded in Awake and put on the icons of games the server marks as
        /// inactive.
        /// </summary>
        private Material gameImgMaterial;
        #endregion


        #region Header UserInfor

        [Header("Header User infor")]
        [SerializeField]
        private Image imgAvatar;

        [SerializeField]
        private Text txtUsername;

        [SerializeField]
        private Text txtUserId;

        [SerializeField]
        private Text textUserCash;

        [SerializeField]
        private Text textSafesCash;

        /// <summary>
        /// Holds the avatar sprite once it has loaded, or the one set through UpdateAvatar, so that
        /// other scripts can reuse it.
        /// </summary>
        [HideInInspector]
        public Sprite SPRITE_USER_AVATAR;

        #endregion

        #region Badger

        [Header("Badger"), SerializeField]
        private Image imgBadgerGiftCode;

        [SerializeField]
        private Image imgBadgerMail;

        [SerializeField]
        private Image imgBadgeFriends;

        [SerializeField]
        private Image imgBadgeChat;

        [SerializeField]
        private Image imgBadgeWheel;

        [SerializeField]
        private Image imgBadgeChatAdmin;

        #endregion

        #region Buttons Header
        //Buttons Header
        [Header("Top"), SerializeField]
        private Button btnBack;

        [SerializeField]
        private Button btnProfile;

        [SerializeField]
        private Button btnAddCoin;

        [SerializeField]
        private Button btnFanpage;

        [SerializeField]
        private Button btnPhoneSupport;

        [SerializeField]
        private Button btnMenu;

        [SerializeField]
        private Button btnGiftCard;

        [SerializeField]
        private Button btnGiftbox;

        [SerializeField]
        private Button btnLuckyWheel;

        [SerializeField]
        private PopupSettings popupSettings;

        [SerializeField]
        private PopupVip popupVip;

        [SerializeField]
        private GameObject goWarningUpdateInfo;

        #endregion

        #region Button Bottom

        //Buttons Bottom
        [Header("Bottom"), SerializeField]
        private Button btnVip;

        [SerializeField]
        private Button btnChatAdmin;

        [SerializeField]
        private Button btnInbox;

        [SerializeField]
        private Button btnExchange;

        [SerializeField]
        private GameObject iconGameBottom;

        [SerializeField]
        private Button btnWhoTrust;

        [SerializeField]
        private Button btnFriends;

        [SerializeField]
        private Button btnEvents;

        [SerializeField]
        private Button btnEpicShopper;
        #endregion region

        #region Game Server Info

        /// <summary>
        /// Last jackpot value shown for each key, where the key is GameID followed by the blind
        /// value. It is used as the starting point of the next count-up animation.
        /// </summary>
        private Dictionary<string, long> dicGameJackpot = new Dictionary<string, long>();
        /// <summary>
        /// Pooled jackpot display objects, using the same GameID plus blind keys as dicGameJackpot.
        /// Each key is spawned only once and then reused on every refresh.
        /// </summary>
        private Dictionary<string, GameObject> dicJackpotGO = new Dictionary<string, GameObject>();
        /// <summary>
        /// Event popups from the latest EVN1 response, keyed by their position in that response.
        /// OnShowNextPopupEVN1 reads it to show the next popup in the chain.
        /// </summary>
        private Dictionary<int, Popup> dicPopEVN1 = new Dictionary<int, Popup>();
        private Dictionary<string, GameObject> dicGame = new Dictionary<string, GameObject>();

        /// <summary>
        /// Game configs keyed by game ID. This class does not fill it; DisplayListGame writes to
        /// ButtonMiniGameScript.DicGameConfig instead.
        /// </summary>
        public Dictionary<string, GameConfig> dicGameConfig = new Dictionary<string, GameConfig>();

        private float TIME_SHOW_UP = 0.2f;

        #endregion

        /// <summary>
        /// Handle to the single polling loop for the game list. RequestGetListGame stops any
        /// earlier loop before starting a new one, so only one loop runs at a time.
        /// </summary>
        private Coroutine coroutineGetListGame;

        /// <summary>
        /// Maps an upper-case game key, taken from an icon's name, to that icon's GameObject. It is
        /// filled once in Start and then looked up by DisplayListGame.
        /// </summary>
        private Dictionary<string, GameObject> dicListGame = new Dictionary<string, GameObject>();
        /// <summary>
        /// Latest set of broadcast lines. PlayForwardAction rebuilds the scrolling text from it on
        /// every pass of the tween.
        /// </summary>
        private string[] broadCards;
        /// <summary>
        /// True until the first broadcast arrives. Only that first arrival builds the text and
        /// starts the scroll; later arrivals just replace broadCards.
        /// </summary>
        private bool isFirstBroadCard = true;

        /// <summary>
        /// Lower-case IDs of the games that need a reconnect to their own game server before play.
        /// OnClickGameIcon and Start both compare the current ID against this list after
        /// lower-casing it.
        /// </summary>
        private List<string> listGameSwitchServer = new List<string>() { "SLOT3".ToLower(), "SLOT5".ToLower(), "DOG_RACING".ToLower(), "TAI_XIU".ToLower(), "TOM_CUA_CA".ToLower(), "RACING_DOG".ToLower() };

        #region LOAD SCENE

        /// <summary>
        /// The HomeController receives this screen, and Controller.OnHandleUIEvent forwards the
        /// request strings used throughout the class to it.
        /// </summary>
        protected override IController CreateController()
        {
            return new HomeController(this);
        }

        /// <summary>
        /// Registers the response handlers, loads the grayscale material and subscribes to APP
        /// broadcasts. Each handler takes an object array, and its expected contents are described
        /// at the handler.
        /// </summary>
        protected override void InitGameScriptInAwake()
        {
            base.InitGameScriptInAwake();

            // A second HomeScript that wakes while one is already live leaves Instance pointing at
            // the first.
            if (Instance == null)
            {
                Instance = this;
            }

            RegisterUpdateEvent(RequestGetSceneData);
            RegisterUpdateEvent(OnLoginOnOtherDeviceATH0);
            RegisterUpdateEvent(ShowErrorDialog);
            RegisterUpdateEvent(OnConnectedSuccess);
            RegisterUpdateEvent(OnLoginSuccess);
            RegisterUpdateEvent(DisplayListGame);
            RegisterUpdateEvent(OnGetBroadCastMSG2);
            RegisterUpdateEvent(DisplayPopupEVN1);
            RegisterUpdateEvent(UpdateCashAfterReceive);
            RegisterUpdateEvent(GoToGameScene);

            // Resources.Load returns null if the asset is missing, and the "as" cast also gives
            // null, so inactive icons would then get a null material.
            gameImgMaterial = Resources.Load("Material/matGrayScale") as Material;
            BroadcastReceiver.Instance.AddMessenger(MessageCode.APP, this);
        }
        /// <summary>
        /// Start runs after Awake, so the handlers are already registered when the requests sent
        /// here are answered.
        /// </summary>
        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();

            // Must run before the button visibility lines below. DynamicEnableButton in it sets
            // the gift-card button from the exchange flag, and the line after it overrides that
            // with IS_ACTIVE_EPIC_CARDS.
            CheckStartOpenPopupFeatures();

            // Coming back from a game that switched servers: GAMESERVER_HOST is set and
            // CURRENT_GAME_ID is one of listGameSwitchServer. In that case the current ID is
            // cleared and the network is restarted with an empty address and port 0. Scene data is
            // then requested through OnConnectedSuccess rather than here.
            if (!string.IsNullOrEmpty(ServerConfig.GAMESERVER_HOST) && listGameSwitchServer.Contains(AppConfig.GameConfig.GameID.CURRENT_GAME_ID.ToLower()))
            {
                AppConfig.GameConfig.GameID.CURRENT_GAME_ID = string.Empty;
                StartCoroutine(IEConnectToGameServer(string.Empty, string.Empty, 0));
            }
            else
            {
                // The EVN1 event popups are only requested on a normal entry, not after a server
                // switch.
                RequestGetPopupEVN1();
            }

            UpdateBadge();

            goWarningUpdateInfo.SetActive(!ClientConfig.UserInfo.IS_INFO_COMPLETED);
            btnEpicShopper.gameObject.SetActive(ClientConfig.UserInfo.IS_ACTIVE_EXCHANGE);
            btnGiftCard.gameObject.SetActive(ClientConfig.UserInfo.IS_ACTIVE_EPIC_CARDS);
            AddButtonsListener();


            // Large icons are registered only when their last five characters equal the client
            // VERSION; the others stay hidden. For example, with a five-character VERSION "v1234",
            // a child named "SLOT3_v1234" is registered under the key "SLOT3". Names must be at
            // least six characters long, and two icons with the same key make Add throw.
            foreach (Transform child in tfGamesLarger)
            {
                var temp = child.name.Substring(child.name.Length - 5, 5);
                if (temp == ClientConfig.SoftWare.VERSION)
                {
                    // Removes the version suffix and its one-character separator: 6 characters in
                    // all.
                    string _key = child.name.Substring(0, child.name.Length - 6);
                    child.gameObject.SetActive(false);
                    // Each registered icon must have children named ComingSoon and IconEvent;
                    // otherwise Find returns null and this line throws.
                    child.Find("ComingSoon").gameObject.SetActive(false);
                    child.Find("IconEvent").gameObject.SetActive(false);
                    dicListGame.Add(_key, child.gameObject);
                }
                else
                {
                    child.gameObject.SetActive(false);
                }
            }

            // The reverse rule from the loop above: normal icons are registered only when their
            // suffix does not match VERSION. For a given key, then, the large or the normal
            // variant is used depending on the version.
            foreach (Transform child in tfGamesNormal)
            {
                var temp = child.name.Substring(child.name.Length - 5, 5);
                if (temp == ClientConfig.SoftWare.VERSION)
                {
                    child.gameObject.SetActive(false);
                }
                else
                {
                    string _key = child.name.Substring(0, child.name.Length - 6);
                    child.gameObject.SetActive(false);
                    child.Find("ComingSoon").gameObject.SetActive(false);
                    child.Find("IconEvent").gameObject.SetActive(false);
                    dicListGame.Add(_key, child.gameObject);
                }
            }

            // IAP packages are initialised only when a product list has been set in ClientConfig.
            if (ClientConfig.iapProducts != null)
            {
                Debug.Log("Init IAP in Home");
                IAPManager.Instance.InitPurchasePackage(ClientConfig.iapProducts);
            }
        }

        /// <summary>
        /// Clears the singleton, stops the polling loop and unsubscribes from broadcasts, so no
        /// callbacks reach a destroyed screen.
        /// </summary>
        protected override void DestroyGameScript()
        {
            base.DestroyGameScript();
            Instance = null;

            if (coroutineGetListGame != null)
            {
                StopCoroutine(coroutineGetListGame);
            }
            coroutineGetListGame = null;

            BroadcastReceiver.Instance.RemoveMessenger(MessageCode.APP, this);
        }

        #endregion

        #region SCENE CONTROL


        /// <summary>
        /// Sets up the header and the entry popups. If the player has no display name, the nickname
        /// popup is shown instead of every other entry popup.
        /// </summary>
        void CheckStartOpenPopupFeatures()
        {
            ShowLoading(false);
            UpdateHeaderUserInfor();
            ModifyLayoutButton(true);
            DynamicEnableButton(ClientConfig.UserInfo.IS_ACTIVE_EXCHANGE);

            if (ButtonMiniGameScript.Instance)
            {
                ButtonMiniGameScript.Instance.btnButton.gameObject.SetActive(true);
            }
            if (String.IsNullOrEmpty(ClientConfig.UserInfo.DISPLAY_NAME))
            {
                _changeNickname.gameObject.SetActive(true);
                _changeNickname.ShowPopup(true);
            }
            else
            {
                // The feature popups are shown only while IS_APP_FIRST_RUN is false, and the flag
                // is then set to true. Returning to the lobby later in the same run therefore
                // skips them.
                if (!ClientConfig.RuntimeVariables.IS_APP_FIRST_RUN)
                {
                    if (FourSpiritsView.Instance)
                    {
                        FourSpiritsView.Instance.Show(true);
                    }
                    if (BrareVo.TrenDuoi.TrenDuoiScript.Instance)
                    {
                        BrareVo.TrenDuoi.TrenDuoiScript.Instance.Show(true);
                    }
                    // The spin wheel opens only when the player has at least one spin. The Welvato
                    // popup opens only when that feature is active, using an image and a URL read
                    // from the HOME data dispatcher.
                    if (SpinWheelInitializer.Instance && ClientConfig.UserInfo.TOTAL_SPIN > 0)
                    {
                        SpinWheelInitializer.Instance.ShowPopup();
                    }
                    if (WelvaToInitializer.Instance && ClientConfig.UserInfo.IS_ACTIVE_WELVATO)
                    {
                        WelvaToInitializer.Instance.ShowPopup((string)DataDispatcher.Instance().GetExtra(AppConfig.GameConfig.KeyDatadispatcher.HOME, AppConfig.GameConfig.KeyDatadispatcher.BRAVATIA_IMG), (string)DataDispatcher.Instance().GetExtra(AppConfig.GameConfig.KeyDatadispatcher.HOME, AppConfig.GameConfig.KeyDatadispatcher.BRAVATIA_URL));
                    }
                    ClientConfig.RuntimeVariables.IS_APP_FIRST_RUN = true;
                }
            }
        }

        /// <summary>
        /// Handler for the scene-data response, and also called directly after a connection
        /// succeeds. It refreshes the exchange buttons and restarts the game-list polling.
        /// </summary>
        private void RequestGetSceneData(params object[] param)
        {
            DynamicEnableButton(ClientConfig.UserInfo.IS_ACTIVE_EXCHANGE);
            RequestGetListGame();
        }

        /// <summary>
        /// Restarting instead of stacking loops keeps exactly one loop sending
        /// Request_GetListGameATH8.
        /// </summary>
        public void RequestGetListGame()
        {
            if (coroutineGetListGame != null)
            {
                StopCoroutine(coroutineGetListGame);
            }

            coroutineGetListGame = StartCoroutine(EnumGetListGame());
        }
        public void RequestGetListEvent()
        {
            if(EventViewScript.Instance != null)
            {
                StartCoroutine(EventViewScript.Instance.RequestGetEventLobby());
            }
        }
        /// <summary>
        /// Sends the game-list request right away and then again every ATH8_UPDATE_JACKPOT_TIME
        /// seconds. The loop ends by itself once the active scene is no longer the home scene.
        /// </summary>
        private IEnumerator EnumGetListGame()
        {
            while (SceneManager.GetActiveScene().name.Equals(TagAssetBundle.SceneName.HOME_SCENE))
            {
                Controller.OnHandleUIEvent("Request_GetListGameATH8");
                yield return new WaitForSeconds(ServerConfig.ATH8_UPDATE_JACKPOT_TIME);
            }
        }

        #endregion


        #region UPDATE UI

        private void ShowLoading(bool isShow)
        {
            Static.Instance.ShowLoading(isShow, 30f);
        }

        /// <summary>
        /// Starts the avatar download, fills the name and ID, and then animates the cash. The ID
        /// shows, for example, as "ID: 12345".
        /// </summary>
        public void UpdateHeaderUserInfor()
        {
            if (imgAvatar != null)
            {
                StartCoroutine(LoadAvatar(imgAvatar, ClientConfig.UserInfo.AVATAR));
            }

            // Names longer than 6 characters are cut to 6 followed by "..": "Player123" becomes
            // "Player..". A null DISPLAY_NAME shows as empty.
            string displayName = ClientConfig.UserInfo.DISPLAY_NAME ?? string.Empty;
            txtUsername.text = displayName.Length <= 6 ? displayName
                 : displayName.Substring(0, 6) + "..";
            txtUserId.text = string.Format("ID: {0}", ClientConfig.UserInfo.USER_ID);

            UpdateUserMoney();
        }

        /// <summary>
        /// Waits on ImageLoader.HTTPLoadImage for the header avatar. When it finishes, it copies
        /// the sprite that ended up on imgAvatar into SPRITE_USER_AVATAR.
        /// </summary>
        IEnumerator LoadAvatar(Image img, string avatarUrl)
        {
            yield return StartCoroutine(ImageLoader.HTTPLoadImage(imgAvatar, ClientConfig.UserInfo.AVATAR,
                (sprite) => {
                    if (imgAvatar != null)
                    {
                        SPRITE_USER_AVATAR = imgAvatar.sprite;
                    }
                }));
        }

        /// <summary>
        /// Animates the gold cash label from its current text to the target value over one second.
        /// It also writes the safe balance right away in abbreviated form, passing 2 to
        /// abbreviateNumber.
        /// </summary>
        public void UpdateUserMoney(long cash = -1)
        {
            // -1 means "use the stored CASH_GOLD", so a real value of -1 cannot be passed in.
            if (cash == -1)
            {
                cash = ClientConfig.UserInfo.CASH_GOLD;
            }
            long startValue = 0;
            try
            {
                // The start value is read back from the label text. If that text cannot be parsed,
                // for example on first display, the count starts from 0.
                startValue = Utils.StringToLong(textUserCash.text);
            }
            catch (Exception e)
            {
                startValue = 0;
            }

            // A DOTween counter tweens the local startValue. OnUpdate shows each step, and
            // OnComplete writes the exact target. For example, going from 1,000 to 5,000, the
            // label counts up to 5,000 in one second.
            DOTween.To(() => startValue, x => startValue = x, cash, 1f)
                .OnUpdate(() =>
                {
                    textUserCash.text = Utils.formatNumber(startValue);

                }).OnComplete(() => textUserCash.text = Utils.formatNumber(cash));
            textSafesCash.text = Utils.abbreviateNumber(ClientConfig.UserInfo.CASH_SAFE, 2);
        }

        /// <summary>
        /// Sets the header avatar directly and keeps the sprite in SPRITE_USER_AVATAR for reuse.
        /// </summary>
        public void UpdateAvatar(Sprite spriteAvt)
        {
            SPRITE_USER_AVATAR = spriteAvt;
            imgAvatar.sprite = SPRITE_USER_AVATAR;
        }

        public void UpdateBadgerInbox()
        {
            imgBadgerMail.gameObject.SetActive(ClientConfig.UserInfo.MAIL_BADGER_NUMBER > 0);
        }

        /// <summary>
        /// Handler for a login on another device; param[0] is the message to show. It clears the
        /// user data, loads the login scene, closes every feature popup and then shows the alert.
        /// </summary>
        void OnLoginOnOtherDeviceATH0(params object[] param)
        {
            Static.Instance.ShowLoading(true, 30f);
            ClientConfig.UserInfo.ClearUserInfo();

            LoadAssetBundle.LoadScene(TagAssetBundle.Tag_Scene.TAG_SCENE_LOGIN, TagAssetBundle.SceneName.LOGIN_SCENE, () => Static.Instance.ShowLoading(false, 30f), 0.2f);
            EventManager.Instance.RaiseEventInTopic(EventManager.CLOSE_FEATURE_POPUP);

            AlertDialog.Create((string)param[0]).Show(PopupViewScript.Effect.NORMAL);
        }

        /// <summary>
        /// Handler for broadcast lines; the parameters must be a string array, or the cast throws.
        /// Removing the listener before adding it keeps exactly one PlayForwardAction subscription
        /// however many broadcasts arrive.
        /// </summary>
        void OnGetBroadCastMSG2(params object[] param)
        {
            if (param != null && param.Length > 0)
            {
                broadCards = (string[])param;
                DOTweenLocation tween = panelMSG2.GetComponentInChildren<DOTweenLocation>();
                tween.onPlayForwardAction -= PlayForwardAction;
                tween.onPlayForwardAction += PlayForwardAction;
                // Only the first broadcast builds the text and starts the scroll. Later ones only
                // swap broadCards, which take effect on the next pass.
                if (isFirstBroadCard)
                {
                    isFirstBroadCard = false;
                    panelMSG2.GetComponentInChildren<Text>().text = string.Empty;
                    foreach (string p in param)
                    {

                        Text t = panelMSG2.GetComponentInChildren<Text>();
                        t.text += p + "       ";
                    }

                    StartCoroutine(DisplayBroadCastText());
                }
            }
        }

        /// <summary>
        /// Sets up and starts one pass of the marquee. The text starts half its width plus 350
        /// units to the right and ends the same distance to the left.
        /// </summary>
        IEnumerator DisplayBroadCastText()
        {
            // The half-second wait lets the text layout update, so that rect.width reflects the
            // new text.
            yield return new WaitForSeconds(0.5f);
            RectTransform rt = panelMSG2.transform.GetChild(0).GetComponent<RectTransform>();

            float textWith = rt.rect.width;
            float textHeight = rt.rect.height;
            panelMSG2.GetComponentInChildren<DOTweenLocation>().FromLocation = new Vector2(textWith / 2f + 350, 0);
            panelMSG2.GetComponentInChildren<DOTweenLocation>().ToLocation = new Vector2(-textWith / 2f - 350, 0);
            // Duration equals half the travel distance divided by 50, which is a steady 100 units
            // per second. For example, a width of 700 gives a travel from 700 to -700 over 14
            // seconds.
            panelMSG2.GetComponentInChildren<DOTweenLocation>().Duration = (textWith / 2f + 350) / 50;
            panelMSG2.GetComponentInChildren<DOTweenLocation>().PlayForward();
        }

        /// <summary>
        /// Handler for the EVN1 response, with one Popup per parameter. It keeps them all by index
        /// and shows only the first; the later ones are shown one at a time through the hide
        /// handlers.
        /// </summary>
        private void DisplayPopupEVN1(object[] parameters)
        {
            dicPopEVN1.Clear();
            for (int i = 0; i < parameters.Length; i++)
            {
                Popup popup = (Popup)parameters[i];
                dicPopEVN1.Add(i, popup);
                if (i == 0)
                {
                    DisplayFirstPopupEVN1(popup, i);
                }
            }
        }

        /// <summary>
        /// Creates the popup object for the given PopupType and hooks its hide event to
        /// OnShowNextPopupEVN1. Any type other than 0, 1 or 2 shows nothing and hooks nothing,
        /// which ends the chain.
        /// </summary>
        private void DisplayFirstPopupEVN1(Popup popup, int index)
        {
            switch (popup.PopupType)
            {
                // Type 0 is an image popup. The image is downloaded by LoadPopupEVN1Img, and
                // clicking it opens PopupInfo as a URL.
                case 0:
                    {
                        GameObject goEventImage = Instantiate(popupEVN1Img, popupEVN1Parent.transform, false);
                        StartCoroutine(LoadPopupEVN1Img(popup.UrlImage, goEventImage));
                        goEventImage.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => OnEVN1ImageClick(popup.PopupInfo));
                        goEventImage.GetComponent<PopupEVN1>().index = index;
                        goEventImage.GetComponent<PopupEVN1>().OnHidePopupCompleteHandler += OnShowNextPopupEVN1;
                    }
                    break;
                // Type 2 is a text popup, with PopupInfo as its content, slid to y = 0 over 0.3
                // seconds.
                case 2:
                    {
                        GameObject goContentText = Instantiate(popupEVN1Text, popupEVN1Parent.transform, false);
                        goContentText.GetComponent<PopupEVN1>().SetContentText(popup.PopupInfo);
                        goContentText.transform.DOLocalMoveY(0, 0.3f).WaitForCompletion();
                        goContentText.GetComponent<PopupEVN1>().index = index;
                        goContentText.GetComponent<PopupEVN1>().OnHidePopupCompleteHandler += OnShowNextPopupEVN1;
                    }
                    break;
                // Type 1 is a web view popup loading PopupInfo as its URL.
                case 1:
                    {
                        Debug.Log("--------------- DisplayFirstPopupEVN1: ----------------- : " + ClientConfig.HardWare.GetSDKLevel());
                        // Below SDK level 21 nothing is created and no hide handler is attached,
                        // so later popups in the chain are not shown.
                        if (ClientConfig.HardWare.GetSDKLevel() >= 21)
                        {
                            GameObject goPopupWebView = Instantiate(popupEVN1Web, popupEVN1Parent.transform, false);
                            goPopupWebView.GetComponent<Home.WebView.PopupWebView>().urlWeb = popup.PopupInfo;
                            goPopupWebView.GetComponent<Home.WebView.PopupWebView>().ShowWebView();
                            goPopupWebView.GetComponent<PopupEVN1>().index = index;
                            goPopupWebView.GetComponent<PopupEVN1>().OnHidePopupCompleteHandler += OnShowNextPopupEVN1;

                            goPopupWebView.GetComponent<PopupEVN1>().MoveContainer();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Called from a popup's hide event with an index. That index is used directly as the
        /// dictionary key, and an index at or beyond Count ends the chain.
        /// </summary>
        private void OnShowNextPopupEVN1(int v)
        {
            if (v < dicPopEVN1.Count)
            {
                DisplayFirstPopupEVN1(dicPopEVN1[v], v);
            }
        }

        /// <summary>
        /// Opens the URL in a new browser window through JavaScript. Empty or null URLs are
        /// ignored.
        /// </summary>
        private void OnEVN1ImageClick(string urlInfo)
        {
            if (!String.IsNullOrEmpty(urlInfo))
            {
                // Backslashes are escaped first, so the backslashes added for single quotes are
                // not doubled. Line breaks are removed so the whole URL stays inside the
                // single-quoted JavaScript string.
                string safeUrl = urlInfo.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", string.Empty).Replace("\n", string.Empty);
                Application.ExternalEval("window.open('" + safeUrl + "','_blank')");
            }
        }

        private IEnumerator LoadPopupEVN1Img(string url, GameObject go)
        {
            if (!String.IsNullOrEmpty(url))
            {
                WWW www = new WWW(url);
                yield return www;
                if (String.IsNullOrEmpty(www.error))
                {
                    if (go.GetComponent<PopupEVN1>().contentImage != null)
                    {
                        go.SetActive(true);
                        // The sprite covers the whole texture, with its pivot at the bottom-left
                        // corner.
                        go.GetComponent<PopupEVN1>().contentImage.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), Vector2.zero);

                        Color tmp = go.GetComponent<PopupEVN1>().contentImage.color;
                        tmp.a = 1f;
                        go.GetComponent<PopupEVN1>().contentImage.color = tmp;

                        // A short pause after the image is set, then a 0.3-second slide to local y
                        // = 0, which the coroutine waits for.
                        yield return new WaitForSeconds(0.2f);

                        yield return go.transform.DOLocalMoveY(0, 0.3f).WaitForCompletion();
                    }
                }
                else
                {
                    Debug.LogError("Load Image event url: " + url + ", ERROR:: " + www.error);
                }
            }
            yield return null;
        }

        /// <summary>
        /// Runs on each onPlayForwardAction of the marquee tween. It rebuilds the text from the
        /// latest broadCards and starts another pass, so the scroll keeps looping.
        /// </summary>
        void PlayForwardAction()
        {
            RectTransform rt = panelMSG2.GetComponentInChildren<RectTransform>();
            panelMSG2.GetComponentInChildren<Text>().text = string.Empty;
            foreach (string p in broadCards)
            {

                Text t = panelMSG2.GetComponentInChildren<Text>();
                t.text += p + "      ";
            }
            StartCoroutine(DisplayBroadCastText());
        }

        /// <summary>
        /// Handler for server errors; param[0] is the message. It always hides the loading overlay,
        /// and shows an alert only when the message is not empty.
        /// </summary>
        void ShowErrorDialog(params object[] param)
        {
            ShowLoading(false);
            String msg = (String)param[0];
            if (!String.IsNullOrEmpty(msg))
            {
                AlertDialog.Create(msg).Show(PopupViewScript.Effect.NORMAL);
            }
        }

        /// <summary>
        /// After any successful connection, including a game-server switch, scene data is requested
        /// again.
        /// </summary>
        void OnConnectedSuccess(params object[] param)
        {
            ShowLoading(false);
            RequestGetSceneData();
        }

        #endregion

        #region UIEVENT

        private void RequestGetPopupEVN1()
        {
            Controller.OnHandleUIEvent("Request_EVN1");
        }

        /// <summary>
        /// Handler for the game-list response; param[0] is the GameConfig array. It runs on every
        /// poll: it rebuilds the mini-game config map, refreshes TopHu, and updates each matching
        /// lobby icon and its jackpots.
        /// </summary>
        private void DisplayListGame(params object[] param)
        {
            try
            {
                if (param != null)
                {
                    // A new dictionary on each poll. A repeated GameID makes Add throw, and the
                    // catch below then skips every config after it.
                    ButtonMiniGameScript.DicGameConfig = new Dictionary<string, GameConfig>();
                    var _gameConfigs = (GameConfig[])param[0];
                    BrareVo.Home.TopHu.TopHuInitializer.GameConfigs = _gameConfigs;
                    BrareVo.Home.TopHu.TopHuInitializer.Instance.ShowPopup();
                    for (var i = 0; i < _gameConfigs.Length; i++)
                    {
                        var gameConfig = _gameConfigs[i];
                        ButtonMiniGameScript.DicGameConfig.Add(gameConfig.GameID, gameConfig);
                        // Icons are only switched on here, when IsShow is true and the trimmed,
                        // upper-cased ID has a registered icon. A game reported later with IsShow
                        // false keeps its earlier state.
                        if (gameConfig.IsShow && dicListGame.ContainsKey(gameConfig.GameID.ToUpper().Trim()))
                        {
                            GameObject _game = dicListGame[gameConfig.GameID.ToUpper().Trim()];
                            _game.SetActive(true);

                            // Clearing the listeners first keeps a single click handler per icon
                            // across polls. The closure captures this iteration's gameConfig.
                            _game.GetComponent<CoUp.View.UIButton>().onClick.RemoveAllListeners();
                            _game.GetComponent<CoUp.View.UIButton>().onClick.AddListener(() =>
                            { OnClickGameIcon(gameConfig.GameID, gameConfig.Address, gameConfig.Port, gameConfig.Active); });


                            // Inactive games show child 1 of the icon and get the grayscale
                            // material, but they stay clickable; OnClickGameIcon ignores the
                            // click.
                            if (!gameConfig.Active)
                            {
                                if (_game.transform.GetChild(1) != null)
                                {
                                    _game.transform.GetChild(1).gameObject.SetActive(true);
                                }
                                _game.GetComponent<Image>().material = gameImgMaterial;
                            }

                            Transform goIconEvent = _game.transform.Find("IconEvent");
                            if (goIconEvent != null)
                            {
                                goIconEvent.gameObject.SetActive(gameConfig.IsEvent);
                            }

                            // Jackpots are drawn only for active games. Child 0 of the icon is the
                            // parent for the jackpot objects, and Blinds must have at least as
                            // many entries as Jackpots.
                            if (gameConfig.Active && gameConfig.Jackpots != null && gameConfig.Jackpots.Length > 0)
                            {
                                Transform jackpotTF = _game.transform.GetChild(0);
                                for (int j = 0; j < gameConfig.Jackpots.Length; j++)
                                {
                                    GameObject jackpotGO = null;
                                    if (!dicJackpotGO.ContainsKey(gameConfig.GameID + gameConfig.Blinds[j]))
                                    {
                                        jackpotGO = Co.ObjectPool.Spawn(Co.ObjectPool.instance.startupPools[(int)PrefabMapping.JackpotGame].prefab, jackpotTF, Vector3.zero, Quaternion.identity);
                                        dicJackpotGO.Add(gameConfig.GameID + gameConfig.Blinds[j], jackpotGO);
                                    }
                                    else
                                    {
                                        jackpotGO = dicJackpotGO[gameConfig.GameID + gameConfig.Blinds[j]];
                                    }

                                    // On a key's first appearance, the count animates up from 80
                                    // percent of the value, using integer math: 1,000,000 starts
                                    // at 800,000. After that, it animates from the previously
                                    // stored value to the new one, and the stored value is then
                                    // updated.
                                    if (!dicGameJackpot.ContainsKey(gameConfig.GameID + gameConfig.Blinds[j]))
                                    {
                                        dicGameJackpot.Add(gameConfig.GameID + gameConfig.Blinds[j], gameConfig.Jackpots[j]);

                                        jackpotGO.GetComponentInChildren<EffectText>().START_VALUE = (gameConfig.Jackpots[j] * 4) / 5;
                                        jackpotGO.GetComponentInChildren<EffectText>().END_VALUE = gameConfig.Jackpots[j];
                                        jackpotGO.GetComponentInChildren<EffectText>().Effect();
                                    }
                                    else
                                    {
                                        jackpotGO.GetComponentInChildren<EffectText>().START_VALUE =
                                            dicGameJackpot[gameConfig.GameID + gameConfig.Blinds[j]];
                                        jackpotGO.GetComponentInChildren<EffectText>().END_VALUE = gameConfig.Jackpots[j];
                                        jackpotGO.GetComponentInChildren<EffectText>().Effect();

                                        dicGameJackpot[gameConfig.GameID + gameConfig.Blinds[j]] = gameConfig.Jackpots[j];
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception ends this update without a message. Icons and jackpots handled
                // before the failure keep their changes.
                return;
            }
        }






        /// <summary>
        /// Handler for cash received. It refreshes the header and, if the account box is open, its
        /// gold and silver figures.
        /// </summary>
        private void UpdateCashAfterReceive(params object[] param)
        {
            UpdateUserMoney();
            if (AccountBoxViewScript.Instance)
            {
                AccountBoxViewScript.Instance.Profile_UpdateProfileMoney(ClientConfig.UserInfo.CASH_GOLD, ClientConfig.UserInfo.CASH_SILVER);
            }
        }

        /// <summary>
        /// Closes the charging box before opening the account box on a given tab, so the two popups
        /// are not open at the same time. The methods below follow the same pattern in the other
        /// direction.
        /// </summary>
        public void ShowAccountBoxAndOpenHistoryTab()
        {
            if (AccountBoxInitializer.Instance)
            {
                if (ChargingBoxInitializer.Instance)
                {
                    ChargingBoxInitializer.Instance.ShowPopup(false);
                }
                AccountBoxInitializer.Instance.ShowPopupAndOpenHistoryTab();
            }
        }

        public void ShowAccountBoxAndOpenSecureTab()
        {
            if (AccountBoxInitializer.Instance)
            {
                if (ChargingBoxInitializer.Instance)
                {
                    ChargingBoxInitializer.Instance.ShowPopup(false);
                }
                AccountBoxInitializer.Instance.ShowPopupAndOpenSecureTab();
            }
        }

        public void ShowChargingBoxAndOpenExchangeTab()
        {
            if (ChargingBoxInitializer.Instance)
            {
                if (AccountBoxInitializer.Instance)
                {
                    AccountBoxInitializer.Instance.ShowPopup(false);
                }
                ChargingBoxInitializer.Instance.ShowPopupAndOpenExchange();
            }
        }

        #endregion

        #region CONNECTED

        /// <summary>
        /// Shows the loading overlay while reconnecting; the overlay is hidden again when
        /// reconnecting ends.
        /// </summary>
        protected override void OpenReconnecting(params object[] param)
        {
            base.OpenReconnecting(param);
            ShowLoading(true);
        }

        protected override void HideReconnecting(params object[] parameters)
        {
            base.HideReconnecting(parameters);
            ShowLoading(false);
        }

        /// <summary>
        /// When the retry popup appears, the overlay is hidden and the network is started again
        /// right away.
        /// </summary>
        protected override void OpenRetryPopup(params object[] parameters)
        {
            base.OpenRetryPopup(parameters);
            ShowLoading(false);
            Network.Network.StartNetwork();
        }

        #endregion

        #region ACTION BUTTONS

        /// <summary>
        /// Asks for confirmation first. Only a CONFIRM result leads to logout; any other dismissal
        /// does nothing.
        /// </summary>
        public void RequestLogoutClicked()
        {
            ConfirmDialog _confirmDialog = ConfirmDialog.Create("Bạn có muốn đăng xuất tài khoản?");
            _confirmDialog.SetOnDismissedListener(_confirmDialog1 =>
            {
                if (_confirmDialog1.GetStatus() == ConfirmDialog.Status.CONFIRM)
                {
                    ClearInforAndLogout();
                }
            });

            _confirmDialog.Show(PopupViewScript.Effect.NORMAL);

        }

        /// <summary>
        /// Closes the feature popups and clears the local user data before sending
        /// Request_LogoutATH2, then loads the login scene with the overlay shown until it is done.
        /// </summary>
        public void ClearInforAndLogout()
        {
            EventManager.Instance.RaiseEventInTopic(EventManager.CLOSE_FEATURE_POPUP);

            ClientConfig.UserInfo.ClearUserInfo();
            Controller.OnHandleUIEvent("Request_LogoutATH2");

            Static.Instance.ShowLoading(true, 30f);
            LoadAssetBundle.LoadScene(TagAssetBundle.Tag_Scene.TAG_SCENE_LOGIN, TagAssetBundle.SceneName.LOGIN_SCENE, () => Static.Instance.ShowLoading(false, 30f), 0.2f);
        }

        public void RequestRefreshCaptchaClicked()
        {
            Controller.OnHandleUIEvent("Request_GetCaptchaATH6");
        }

        /// <summary>
        /// Destroys every child of the given object. Destroy takes effect at the end of the frame,
        /// so the children are still there until then.
        /// </summary>
        private void DestroyChildInObject(GameObject headerTabParent)
        {
            foreach (Transform child in headerTabParent.transform)
            {
                Destroy(child.gameObject);
            }
        }

        /// <summary>
        /// Clicks on inactive games are ignored. Games in listGameSwitchServer only trigger a
        /// reconnect to their own server here and do not call GoToGameScene; other games open their
        /// scene or popup right away.
        /// </summary>
        void OnClickGameIcon(string gameId, string gameAddress, int port, bool isActive)
        {
            if (isActive)
            {
                if (listGameSwitchServer.Contains(gameId.ToLower()))
                {
                    StartCoroutine(IEConnectToGameServer(gameId, gameAddress, port));
                }
                else
                {
                    GoToGameScene(gameId);
                }
            }
        }

        /// <summary>
        /// Called with a game ID as param[0], either directly or as a registered handler; the ID is
        /// upper-cased before matching. Scene games set CURRENT_GAME_ID, which Start checks on
        /// return to the lobby. Mini-games open through ButtonMiniGameScript. Several IDs and any
        /// unknown ID do nothing.
        /// </summary>
        void GoToGameScene(params object[] param)
        {
            var gameId = ((string)param[0]).ToUpper();
            Debug.LogError("GoToGameScene: " + gameId);
            switch (gameId)
            {
                // This case calls TrenDuoiScript.Instance without a null check, unlike the
                // ButtonMiniGameScript cases.
                case "MINI_TAIXIU":
                    AppConfig.GameConfig.GameID.CURRENT_GAME_ID = "MINI_TAIXIU";
                    BrareVo.TrenDuoi.TrenDuoiScript.Instance.Show(true);
                    break;
                case "SLOT3":
                    AppConfig.GameConfig.GameID.CURRENT_GAME_ID = "SLOT3";
                    ShowLoading(true);
                    LoadAssetBundle.LoadScene(TagAssetBundle.Tag_Scene.TAG_SCENE_ANGRYBIRD, TagAssetBundle.SceneName.ANGRYBIRD_SCENE, () => ShowLoading(false), 0.2f);
                    break;
                case "SLOT5":
                    AppConfig.GameConfig.GameID.CURRENT_GAME_ID = "SLOT5";
                    ShowLoading(true);
                    LoadAssetBundle.LoadScene(TagAssetBundle.Tag_Scene.TAG_SCENE_POKEMONLOBBY, TagAssetBundle.SceneName.POKEMONLOBBY_SCENE, () => ShowLoading(false), 0.2f);
                    break;
                case "CAO_THAP":
                    if (ButtonMiniGameScript.Instance)
                    {
                        ButtonMiniGameScript.Instance.BtnCaoThapClicked();
                    }
                    break;
                case "COCK_FIGHTING":
                    break;
                case "DARK_CHESS":
                    break;
                case "DOG_RACING":
                    AppConfig.GameConfig.GameID.CURRENT_GAME_ID = "DOG_RACING";
                    ShowLoading(true);
                    LoadAssetBundle.LoadScene(TagAssetBundle.Tag_Scene.TAG_SCENE_DUACHO, TagAssetBundle.SceneName.DOG_RACING_SCENE, () => ShowLoading(false), 0.2f);
                    break;
                case "FOOTBALL":
                    break;
                case "HORSE_RACING":
                    break;
                case "MINI_POKER":
                    if (ButtonMiniGameScript.Instance)
                    {
                        ButtonMiniGameScript.Instance.BtnMiniPokerClicked();
                    }
                    break;
                case "SHOOT_FISH":
                    break;
                case "TAI_XIU":
                    AppConfig.GameConfig.GameID.CURRENT_GAME_ID = "TAI_XIU";
                    ShowLoading(true);
                    LoadAssetBundle.LoadScene(TagAssetBundle.Tag_Scene.TAG_SCENE_TAIXIU, TagAssetBundle.SceneName.TAI_XIU_SCENE, () => ShowLoading(false), 0.2f);
                    break;
                case "XOSO":
                    break;
                case "TOM_CUA_CA":
                    AppConfig.GameConfig.GameID.CURRENT_GAME_ID = "TOM_CUA_CA";
                    ShowLoading(true);
                    LoadAssetBundle.LoadScene(TagAssetBundle.Tag_Scene.TAG_SCENE_TOMCUACA, TagAssetBundle.SceneName.TOMCUACA_SCENE, () => ShowLoading(false), 0.2f);
                    break;
                case "RACING_DOG":
                    AppConfig.GameConfig.GameID.CURRENT_GAME_ID = "RACING_DOG";
                    ShowLoading(true);
                    LoadAssetBundle.LoadScene(TagAssetBundle.Tag_Scene.TAG_SCENE_GREYHOUNDRACING, TagAssetBundle.SceneName.GREYHOUNDRACING_SCENE, () => ShowLoading(false), 0.2f);
                    break;
                case "LONG_PHUNG":
                    if (ButtonMiniGameScript.Instance)
                    {
                        ButtonMiniGameScript.Instance.BtnFourSpiritsClicked();
                    }
                    break;
                default:
                    break;

            }



        }
        public void OpenSettingPanel()
        {
            popupSettings.Show(PopupViewScript.Effect.NORMAL);
        }
        /// <summary>
        /// Points PhotonClient at the game server, then stops the network and starts it again one
        /// frame later. The overlay shown here is hidden by OnConnectedSuccess or by the retry
        /// popup.
        /// </summary>
        IEnumerator IEConnectToGameServer(string gameId, string gameAddress, int port)
        {
            ShowLoading(true);
            PhotonClient.Instance.SetGameServerAddress(gameAddress, port);
            Network.Network.StopNetwork();
            yield return new WaitForEndOfFrame();
            Network.Network.StartNetwork();
        }
        #endregion

        #region HEADER BUTTON


        /// <summary>
        /// Wires every header and bottom button once, from Start. Running it again would add
        /// duplicate listeners.
        /// </summary>
        private void AddButtonsListener()
        {
            btnBack.onClick.AddListener(BtnLogoutClicked);
            btnProfile.onClick.AddListener(BtnProfileClicked);
            btnAddCoin.onClick.AddListener(BtnAddCoinClicked);
            btnGiftbox.onClick.AddListener(BtnGiftcodeClicked);
            btnVip.onClick.AddListener(BtnVipClicked);
            btnFanpage.onClick.AddListener(BtnFanpageClicked);
            btnPhoneSupport.onClick.AddListener(BtnPhoneSupportClicked);
            btnMenu.onClick.AddListener(BtnMenuClicked);
            btnInbox.onClick.AddListener(BtnInboxClicked);
            btnChatAdmin.onClick.AddListener(BtnChatAdminClicked);
            btnWhoTrust.onClick.AddListener(BtnWhoTrustClicked);
            btnFriends.onClick.AddListener(BtnFriendsClicked);
            btnEvents.onClick.AddListener(BtnEventClicked);
            btnLuckyWheel.onClick.AddListener(BtnLuckyWheelClicked);
            btnGiftCard.onClick.AddListener(BtnGiftCardClicked);
            btnEpicShopper.onClick.AddListener(BtnEpicShopperClicked);
            btnExchange.onClick.AddListener(BtnExchangeClicked);
        }

        /// <summary>
        /// The back button goes through the singleton to the logout confirmation.
        /// </summary>
        void BtnLogoutClicked()
        {
            if (Instance)
            {
                Instance.RequestLogoutClicked();
            }
        }

        private void BtnAddCoinClicked()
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
                ChargingBoxInitializer.Instance.ShowPopupAndOpenAgency();
            }
        }

        public void BtnExchangeClicked()
        {
            if (ChargingBoxInitializer.Instance)
            {
                ChargingBoxInitializer.Instance.ShowPopupAndOpenExchange();
            }
        }

        /// <summary>
        /// The fanpage URL comes from the HOME data dispatcher. A blank or all-whitespace value
        /// opens nothing.
        /// </summary>
        public void BtnFanpageClicked()
        {
            string urlFanpage = (string)DataDispatcher.Instance().GetExtra(AppConfig.GameConfig.KeyDatadispatcher.HOME, AppConfig.GameConfig.KeyDatadispatcher.FANPAGE_URL);
            if (urlFanpage.Trim().Length == 0)
            {
                return;
            }
            Application.OpenURL(urlFanpage);
        }

        private void BtnPhoneSupportClicked()
        {
            string hotline = (string)DataDispatcher.Instance().GetExtra(AppConfig.GameConfig.KeyDatadispatcher.HOME, AppConfig.GameConfig.KeyDatadispatcher.HOTLINE);
            Application.OpenURL(string.Format("tel://{0}", hotline));
        }
        private void BtnMenuClicked()
        {
            OpenSettingPanel();
        }
        private void BtnVipClicked()
        {
            popupVip.Show(PopupViewScript.Effect.NORMAL);
        }

        /// <summary>
        /// Opening the inbox resets the mail badge count to zero and hides its badge before the
        /// popup is shown.
        /// </summary>
        private void BtnInboxClicked()
        {
            ClientConfig.UserInfo.MAIL_BADGER_NUMBER = 0;
            imgBadgerMail.gameObject.SetActive(false);
            if (InboxInitializer.Instance != null)
            {
                InboxInitializer.Instance.ShowPopup();
            }
        }

        private void BtnEventClicked()
        {
            if (EventViewScript.Instance != null)
            {
                EventViewScript.Instance.OnClickButtonEvent();
            }
        }

        private void BtnProfileClicked()
        {
            if (AccountBoxInitializer.Instance)
            {
                AccountBoxInitializer.Instance.ShowPopup(true);
            }
        }
        private void BtnGiftcodeClicked()
        {
            if (GiftCodePopupInitializer.Instance)
            {
                GiftCodePopupInitializer.Instance.ShowPopup(true);
            }
        }
        private void BtnChatAdminClicked()
        {
            ChatAdminDialog.Create();
        }
        private void BtnWhoTrustClicked()
        {
            PopupWhoTrustScript.Create();
        }
        private void BtnFriendsClicked()
        {
            PopupFriendsScript.Create();
        }

        private void BtnLuckyWheelClicked()
        {
            if (SpinWheelInitializer.Instance)
            {
                SpinWheelInitializer.Instance.ShowPopup();
            }
        }
        private void BtnGiftCardClicked()
        {
            if (ChargingBoxInitializer.Instance)
            {
                ChargingBoxInitializer.Instance.ShowPopupAndOpenEpicCards();
            }
        }
        private void BtnEpicShopperClicked()
        {
            if (ChargingBoxInitializer.Instance)
            {
                ChargingBoxInitializer.Instance.ShowPopupAndOpenExchange();
            }
        }
        #endregion

        public void ModifyLayoutButton(bool is_logged_in)
        {
        }

        /// <summary>
        /// Shows or hides both the shop and gift-card buttons according to the exchange flag.
        /// </summary>
        public void DynamicEnableButton(bool show_exchange)
        {
            btnEpicShopper.gameObject.SetActive(show_exchange);
            btnGiftCard.gameObject.SetActive(show_exchange);
        }

        /// <summary>
        /// Receives APP-code broadcasts. CashChanged refreshes the header cash. UpdateBadge with a
        /// null message refreshes every badge; with the int 1 it only refreshes the profile
        /// warning. Other codes, types and values are ignored.
        /// </summary>
        public void HandleMessage(MessageCode Code, MessageType Type, object Msg)
        {
            if (Code == MessageCode.APP && Type == MessageType.CashChanged)
            {
                UpdateUserMoney();
            }
            else if (Code == MessageCode.APP && Type == MessageType.UpdateBadge)
            {
                if (Msg == null)
                {
                    UpdateBadge();
                }
                else if (Msg is int && ((int)Msg) == 1)
                {
                    goWarningUpdateInfo.SetActive(!ClientConfig.UserInfo.IS_INFO_COMPLETED);
                }
            }
        }

        /// <summary>
        /// Each badge is visible only when its count is above zero. For the gift code, friends and
        /// chat badges, the number is written into the Text on child 0 of the badge; the mail,
        /// wheel and admin-chat badges show no number.
        /// </summary>
        public void UpdateBadge()
        {
            imgBadgerGiftCode.gameObject.SetActive(ClientConfig.UserInfo.GIFTCODE_BADGER_NUMBER > 0);
            imgBadgerGiftCode.transform.GetChild(0).GetComponent<Text>().text = "" + ClientConfig.UserInfo.GIFTCODE_BADGER_NUMBER;

            imgBadgerMail.gameObject.SetActive(ClientConfig.UserInfo.MAIL_BADGER_NUMBER > 0);

            imgBadgeFriends.gameObject.SetActive(ClientConfig.UserInfo.FRIENDS_BADGE_NUMBER > 0);
            imgBadgeFriends.transform.GetChild(0).GetComponent<Text>().text = "" + ClientConfig.UserInfo.FRIENDS_BADGE_NUMBER;

            imgBadgeChat.gameObject.SetActive(ClientConfig.UserInfo.CHAT_BADGE_NUMBER > 0);
            imgBadgeChat.transform.GetChild(0).GetComponent<Text>().text = "" + ClientConfig.UserInfo.CHAT_BADGE_NUMBER;
            imgBadgeWheel.gameObject.SetActive(ClientConfig.UserInfo.TOTAL_SPIN > 0);

            imgBadgeChatAdmin.gameObject.SetActive(ClientConfig.UserInfo.CHAT_ADMIN_BADGE_NUMBER > 0);
        }
    }
}
