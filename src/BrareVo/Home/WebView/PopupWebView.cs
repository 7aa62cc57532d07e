/*
 * Hosts a child UniWebView that shows urlWeb; the close button destroys the whole popup object.
 */
using UnityEngine;
using CoUp.View;
using Base;

namespace BrareVo.Home.WebView
{
    public class PopupWebView : MonoBehaviour
    {
        public UIButton btnClose = null;
        private UniWebView webView = null;
        public string urlWeb = null;

        void Awake()
        {
            if (btnClose != null)
            {
                btnClose.onClick.AddListener(OnClickCloseBtn);
            }
        }

        void OnClickCloseBtn()
        {
            Destroy(gameObject);
        }

        public void ShowWebView()
        {
            try
            {
                // The web view is looked up among the children on each call. Nothing loads when it
                // is missing or when urlWeb is null or empty, and any exception is caught so the
                // call simply returns.
                webView = GetComponentInChildren<UniWebView>();
                if (webView != null && !string.IsNullOrEmpty(urlWeb))
                {
                    webView.Load(urlWeb);
                    webView.Show();
                }
            }
            catch
            { }
        }

        public void HideWebView()
        {
            if (webView != null)
            {
                webView.Hide();
            }
        }
    }
}
