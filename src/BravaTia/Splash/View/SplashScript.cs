/*
 * Runs the splash screen. On start it hides the mini-game button, shows the loading overlay, and
 * then does one of two things: if PlayerPrefs holds no language it shows the language chooser,
 * otherwise it initialises the stored language. Each language button highlights itself and records
 * its lowercased name, and the confirm button stores that code and asks SplashController for
 * configuration. OnConnectedUDT1 filters the language list against the server's list.
 * OnConnectedUDT0 offers a store update when the server version is newer, then starts the asset
 * bundle coroutine for the login scene. OnLoginSuccess starts the same loader for the home scene.
 */
using UnityEngine;
using CoreBase;
using System;
using AssetBundles;
using GameProtocol.UDT;
using System.Linq;
using UnityEngine.UI;
using AppConfig;
using epic.common;
using BravaTia.Splash.Controller;

namespace BravaTia.Splash.View
{
    public class SplashScript : ScreenScript
    {
        [SerializeField]
        GameObject goLoading;

        [SerializeField]
        GameObject goChooseLanguage;

        [SerializeField]
        Transform tfListLanguages;

        [SerializeField]
        Button btnConfirmLanguage;

        /// <summary>
        /// Holds the first screen that wakes; later screens leave it as it is, and
        /// DestroyGameScript sets it back to null.
        /// </summary>
        public static SplashScript Instance;

        SplashController controller;

        /// <summary>
        /// Language code used until a language button is clicked. Init writes it to ClientConfig
        /// before any choice is made, and the confirm button writes whatever value it holds at that
        /// moment.
        /// </summary>
        string languageSelected = "vi";

        protected override Interface.IController CreateController()
        {
            // Kept in a field because BtnConfirmLanguageClicked calls the controller through it.
            controller = new SplashController(this);
            return controller;
        }

        /// <summary>
        /// awake
        /// </summary>
        protected override void InitGameScriptInAwake()
        {
            base.InitGameScriptInAwake();
            if (Instance == null)
            {
                Instance = this;
            }
        }

        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();
            // Unity objects convert to false once destroyed, so a destroyed mini-game button is
            // skipped as well as a missing one.
            if (BrareVo.Home.ButtonMiniGameScript.Instance)
            {
                BrareVo.Home.ButtonMiniGameScript.Instance.btnButton.gameObject.SetActive(false);
            }
            // The overlay stays up until one of OnConnectedUDT0, OnConnectedUDT1,
            // OnConnectedSuccess or OnLoginSuccess hides it.
            Static.Instance.ShowLoading(true);
            Init();
        }

        protected override void DestroyGameScript()
        {
            base.DestroyGameScript();
            Instance = null;
        }

        /// <summary>
        /// Compares numerically when both strings parse as System.Version, so "1.10" against "1.9"
        /// gives a positive result. A single number such as "2" does not parse, because Version
        /// needs at least major.minor.
        /// </summary>
        static int CompareVersions(string a, string b)
        {
            Version va, vb;
            if (Version.TryParse(a, out va) && Version.TryParse(b, out vb))
                return va.CompareTo(vb);
            // If either string does not parse, the fallback is an ordinary string comparison,
            // which orders character by character rather than by numeric value.
            return a.CompareTo(b);
        }

        void Init()
        {
            ClientConfig.Language.LANGUAGE_CODE = languageSelected;
            // A missing key reads back as an empty string. On a first launch the chooser therefore
            // opens with its list hidden until OnConnectedUDT1 fills it in, while a stored
            // language goes straight to the loading view.
            if (PlayerPrefs.GetString(ClientConfig.PlayerPrefKey.LANGUAGE) == string.Empty)
            {
                tfListLanguages.gameObject.SetActive(false);
                goChooseLanguage.SetActive(true);
                goLoading.SetActive(false);
            }
            else
            {
                ClientConfig.Language.InitLanguage();
                goChooseLanguage.SetActive(false);
                goLoading.SetActive(true);
            }

            foreach (Transform tf in tfListLanguages)
            {
                var _tf = tf;
                // Every child of tfListLanguages must carry both a Button and an Image, or
                // GetComponent returns null and this line or the highlight code throws.
                _tf.GetComponent<Button>().onClick.AddListener(() =>
                {
                    // Clearing every highlight before setting one keeps exactly one language
                    // marked at a time.
                    foreach (Transform tfHighlight in tfListLanguages)
                    {
                        tfHighlight.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
                    }
                    tf.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0.5422222f);
                    // Child names serve as language codes, so a child named "EN" selects "en".
                    languageSelected = _tf.name.ToLower();
                });
            }

            AddButtonListener();
        }

        void AddButtonListener()
        {
            btnConfirmLanguage.onClick.AddListener(BtnConfirmLanguageClicked);
        }

        public void OnConnectedUDT1(UDT1_Response response)
        {
            Debug.Log("OnConnectedUDT1");
            epic.common.Static.Instance.ShowLoading(false);
            // When the error code is non-zero, an alert shows the server message and the language
            // list stays hidden.
            if (response.ErrorCode != 0)
            {
                ShowAlertDialog(response.ErrorMsg);
                return;
            }

            var hasSelected = true;
            foreach (Transform tf in tfListLanguages)
            {
                // A child named "EN" stays visible only if response.Languages contains "en".
                tf.gameObject.SetActive(response.Languages.Contains(tf.name.ToLower()));
                // The first child in hierarchy order receives the highlight and every other child
                // is cleared.
                if (hasSelected)
                {
                    tf.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0.5422222f);
                    hasSelected = false;
                } else
                {
                    tf.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
                }
            }
            tfListLanguages.gameObject.SetActive(true);
        }

        /// <summary>
        /// Versions compare numerically by component, e.g. "1.2.10" ranks above "1.2.9". A null or empty latest
        /// version skips the prompt and loads straight away.
        /// </summary>
        public void OnConnectedUDT0(string latestVersion, string bundleUrl)
        {
            Debug.LogError("----------OnConnectedUDT0");
            Static.Instance.ShowLoading(false);
            // The popup takes two callbacks: the first opens the store, the second loads data for
            // the current version. A version equal to or older than the installed one loads with
            // no prompt.
            if (!string.IsNullOrEmpty(latestVersion) && CompareVersions(latestVersion, ClientConfig.SoftWare.VERSION) > 0)
            {
                global::View.DialogEx.DialogExViewScript.Instance.ShowFullPopup(
                    string.Format("Bạn có muốn tải bản cập nhật mới nhất {0}?", latestVersion),
                    () =>
                    {
                        Application.OpenURL("market://details?id=" + Application.identifier);
                    },
                    () =>
                    {
                        LoadGameDataByVersion(bundleUrl);
                    }
                );
            }
            else
                LoadGameDataByVersion(bundleUrl);
        }

        void OnConnectedSuccess(params object[] param)
        {
            Static.Instance.ShowLoading(false);

            // The caller must pass at least two strings: the newest version first, then the bundle
            // URL. A shorter array throws IndexOutOfRangeException, and a non-string element
            // throws InvalidCastException.
            string newestVersion = (string)param[0];
            string currentVersionBundleUrl = (string)param[1];
            Debug.LogError("----------OnConnectedSuccess currentVersionBundleUrl: " + currentVersionBundleUrl);
            if (!string.IsNullOrEmpty(newestVersion) && CompareVersions(newestVersion, ClientConfig.SoftWare.VERSION) > 0)
            {
                global::View.DialogEx.DialogExViewScript.Instance.ShowFullPopup(
                    string.Format("Bạn có muốn tải bản cập nhật mới nhất {0}?", newestVersion),
                    () =>
                    {
                        Application.OpenURL("market://details?id=" + Application.identifier);
                    },
                    () =>
                    {
                        LoadGameDataByVersion(currentVersionBundleUrl);
                    }
                );
            }
            else
                LoadGameDataByVersion(currentVersionBundleUrl);
        }

        void LoadGameDataByVersion(string bundle_url)
        {
            // The target scene has to be set before InitBundle starts. The coroutine runs on this
            // component, so it stops if this screen is disabled or destroyed.
            LoadAssetBundle.instance.SetBundleInitData(TagAssetBundle.Tag_Scene.TAG_SCENE_LOGIN, TagAssetBundle.SceneName.LOGIN_SCENE, bundle_url);
            StartCoroutine(LoadAssetBundle.instance.InitBundle());
        }

        public void OnLoginSuccess()
        {
            Debug.LogError("-------------OnLoginSuccess");
            Static.Instance.ShowLoading(false);

            // The home bundle URL comes from the data dispatcher's HOME extras, defaulting to null
            // when the key is absent.
            string bundle_url = (string)Utilities.Custom.DataDispatcher.Instance().GetExtra(GameConfig.KeyDatadispatcher.HOME, GameConfig.KeyDatadispatcher.BUNDLE_URL, null);
            LoadAssetBundle.instance.SetBundleInitData(TagAssetBundle.Tag_Scene.TAG_SCENE_HOME, TagAssetBundle.SceneName.HOME_SCENE, bundle_url);
            StartCoroutine(LoadAssetBundle.instance.InitBundle());
        }

        public void ShowAlertDialog(string msg)
        {
            AlertDialog alert = AlertDialog.Create(msg);
            alert.Show();
        }

        void BtnConfirmLanguageClicked()
        {
            // This stores the highlighted choice, or "vi" if nothing was clicked, before
            // configuration is requested.
            ClientConfig.Language.LANGUAGE_CODE = languageSelected;
            goChooseLanguage.SetActive(false);
            goLoading.SetActive(true);

            controller.RequestConfigsUDT0();
        }
    }
}
