/*
 * Shows the policy page in a child UniWebView, inside a container that scales open and shut over
 * 0.2 seconds. Opening loads the address stored in DataDispatcher under the HOME and POLICY keys
 * once the grow tween ends. Closing shrinks the container and then hides the web view.
 */
using UnityEngine;
using CoUp.View;
using DG.Tweening;

namespace BrareVo.Lobby.Policy
{
    public class PopupPolicy : MonoBehaviour
    {
        public GameObject container;
        public UIButton btnClose;
        UniWebView webView;

        void Awake()
        {
            btnClose.onClick.AddListener(OnClosePolicyPoup);
        }

        void OnDestroy()
        {
            // Removes OnClosePolicyPoup from the CLOSE_FEATURE_POPUP topic, so the event manager
            // holds no handler for a destroyed popup.
            Base.Utils.EventManager.Instance.UnSubscribeTopic(Base.Utils.EventManager.CLOSE_FEATURE_POPUP, OnClosePolicyPoup);
        }

        void OnClosePolicyPoup()
        {
            ShowPopup(false);
        }

        public void ShowPopup(bool isShow)
        {
            if (isShow)
            {
                container.transform.DOScale(Vector3.one, 0.2f).OnComplete(() =>
                {
                    webView = GetComponentInChildren<UniWebView>();
                    if (webView != null)
                    {
                        string url = (string)global::Utilities.Custom.DataDispatcher.Instance().GetExtra(AppConfig.GameConfig.KeyDatadispatcher.HOME, AppConfig.GameConfig.KeyDatadispatcher.POLICY);
                        // With no stored address, the web view stays as it was and nothing new is
                        // shown.
                        if (!string.IsNullOrEmpty(url))
                        {
                            webView.Load(url);
                            webView.Show();
                        }
                    }
                });
            }
            else
            {
                container.transform.DOScale(Vector3.zero, 0.2f).OnComplete(() =>
                {
                    // webView is set only by an earlier opening; before that, closing just shrinks
                    // the container.
                    if (webView != null)
                    {
                        webView.Hide();
                    }
                });
            }
        }
    }
}
