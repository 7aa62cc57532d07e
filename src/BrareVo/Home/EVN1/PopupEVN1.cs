/*
 * A sliding popup that can show an image, text or a web view and passes control to the next popup
 * when it closes. Clicking close runs HidePopupEVN1, which hides the web view, slides the popup
 * up, reports index + 1 to OnHidePopupCompleteHandler and then destroys the popup. The
 * CLOSE_FEATURE_POPUP topic is subscribed in Awake and dropped in OnDestroy, and it only slides
 * the popup away.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BrareVo.Home.WebView;
using CoUp.View;
using Base.Utils;
using DG.Tweening;
using UnityEngine.UI;

namespace BrareVo.Home.EVN1
{
    public class PopupEVN1 : MonoBehaviour
    {
        /// <summary>
        /// Index of total popups
        /// </summary>
        public int index;

        public UIButton closeButton;

        [Header("Popup Image")]
            public Image contentImage;
        [Header("Popup Text")]
            public Text contentText;
        [Header("Popup Webview")]
            public PopupWebView popupWeb;

        public GameObject container;

        /// <summary>
        /// Receives the index of the popup that should open next, not the index of this one.
        /// </summary>
        public delegate void OnHidePopupComplete(int index);
        public OnHidePopupComplete OnHidePopupCompleteHandler = null;


        void Awake()
        {
            EventManager.Instance.SubscribeTopic(EventManager.CLOSE_FEATURE_POPUP, OnDestroyPopup);
        }

        void Start()
        {
            closeButton.onClick.AddListener(OnClickClosePopupBtn);
        }

        void OnClickClosePopupBtn()
        {
            StartCoroutine(HidePopupEVN1());
        }

        void OnDestroy()
        {
            EventManager.Instance.UnSubscribeTopic(EventManager.CLOSE_FEATURE_POPUP, OnDestroyPopup);
        }

        void OnDestroyPopup()
        {
            // Hides the web view and slides the popup away; it neither invokes
            // OnHidePopupCompleteHandler nor destroys the object, so no next popup opens.
            if (popupWeb != null)
            {
                popupWeb.HideWebView();
            }
            transform.DOLocalMoveY(576, .3f).WaitForCompletion();
        }

        /// <summary>
        /// The order matters: the handler is called only after the 0.3 s slide to local Y 576
        /// finishes, and destruction waits a further 0.6 s after that. With index 2, the handler
        /// receives 3.
        /// </summary>
        IEnumerator HidePopupEVN1()
        {
            if (popupWeb != null)
            {
                popupWeb.HideWebView();
            }
            // Move popup out of view and wait for complete
            yield return transform.DOLocalMoveY(576, .3f).WaitForCompletion();

            // Invoke events
            if (OnHidePopupCompleteHandler != null)
                OnHidePopupCompleteHandler(index + 1);

            // wait for complete
            yield return new WaitForSeconds(.6f);

            // Destroy popup
            Destroy(gameObject);
        }

        public void SetContentText(string content)
        {
            contentText.text = content;
        }

        /// <summary>
        /// Slides the container to local Y 0 over 0.3 s; the tween is not awaited, so the call
        /// returns at once.
        /// </summary>
        public void MoveContainer()
        {
            container.transform.DOLocalMoveY(0, .3f).WaitForCompletion();
        }
    }
}
