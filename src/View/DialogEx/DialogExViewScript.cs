using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace View.DialogEx
{
    /// <summary>
    /// App-wide dialog: a full popup (title, message, accept / decline / close buttons) and a short
    /// notification toast. The first instance is kept across scene loads; later copies destroy
    /// themselves.
    /// </summary>
    public class DialogExViewScript : MonoBehaviour
    {
        /// <summary>
        /// Layer of the popup: nomarl keeps it where the dialog object sits.
        /// </summary>
        public enum depth
        {
            nomarl = 0
        }

        private const string DefaultTitle = "Thông báo";
        private const string DefaultAccept = "Đồng ý";
        private const string DefaultDecline = "Hủy";
        private const float NotificationTime = 2f;

        [SerializeField] GameObject goFullPopup;
        [SerializeField] Text txtTitle;
        [SerializeField] Text txtMessage;
        [SerializeField] Button btnAccept;
        [SerializeField] Text txtAccept;
        [SerializeField] Button btnDecline;
        [SerializeField] Text txtDecline;
        [SerializeField] Button btnClose;
        [SerializeField] GameObject goNotification;
        [SerializeField] Text txtNotification;

        private Coroutine coroutineNotification;

        public static DialogExViewScript Instance
        {
            get; private set;
        }

        private void Awake()
        {
            if (Instance != null && Instance != this)
            {
                Destroy(gameObject);
                return;
            }
            Instance = this;
            if (transform.parent == null)
            {
                DontDestroyOnLoad(gameObject);
            }
            goFullPopup.SetActive(false);
            goNotification.SetActive(false);
        }

        private void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }

        /// <summary>
        /// Opens the full popup. titleKey is a language-table key (no key: the default title);
        /// empty button texts keep the default ones. Accept and decline close the popup and then
        /// run their callback; the decline button shows only with a callback, the close button
        /// only when showClose, and it just closes.
        /// </summary>
        public void ShowFullPopup(string message, Action onAccept, Action onDecline = null, string titleKey = null, string acceptText = null, string declineText = null, bool showClose = false, depth layer = depth.nomarl)
        {
            txtTitle.text = string.IsNullOrEmpty(titleKey) ? DefaultTitle : Translate(titleKey);
            txtMessage.text = message;
            txtAccept.text = string.IsNullOrEmpty(acceptText) ? DefaultAccept : acceptText;
            txtDecline.text = string.IsNullOrEmpty(declineText) ? DefaultDecline : declineText;

            btnAccept.onClick.RemoveAllListeners();
            btnAccept.onClick.AddListener(() =>
            {
                HideFullPopup();
                if (onAccept != null)
                    onAccept();
            });
            btnDecline.onClick.RemoveAllListeners();
            btnDecline.onClick.AddListener(() =>
            {
                HideFullPopup();
                if (onDecline != null)
                    onDecline();
            });
            btnClose.onClick.RemoveAllListeners();
            btnClose.onClick.AddListener(HideFullPopup);

            btnDecline.gameObject.SetActive(onDecline != null);
            btnClose.gameObject.SetActive(showClose);
            goFullPopup.transform.SetAsLastSibling();
            goFullPopup.SetActive(true);
        }

        /// <summary>
        /// Shows the message in the toast for two seconds (a new one restarts the time).
        /// </summary>
        public void ShowNotification(string message)
        {
            txtNotification.text = message;
            goNotification.SetActive(true);
            if (coroutineNotification != null)
            {
                StopCoroutine(coroutineNotification);
            }
            coroutineNotification = StartCoroutine(HideNotification());
        }

        private IEnumerator HideNotification()
        {
            yield return new WaitForSeconds(NotificationTime);
            goNotification.SetActive(false);
            coroutineNotification = null;
        }

        private void HideFullPopup()
        {
            goFullPopup.SetActive(false);
        }

        private static string Translate(string key)
        {
            string text = LanguageManager.Instance.GetText(key);
            return string.IsNullOrEmpty(text) ? key : text;
        }
    }
}
