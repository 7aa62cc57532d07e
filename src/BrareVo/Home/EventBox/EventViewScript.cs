using System.Collections;
using System.Collections.Generic;
using Base.Utils;
using CoreBase;
using CoUp.View;
using GameProtocol.EVN;
using UnityEngine;
using UnityEngine.UI;

namespace BrareVo.Home.EventBox
{
    /// <summary>
    /// Events box of the lobby: EVN0 lists the running events, one tab each (only those the
    /// server marks IsShow); choosing a tab shows its image and text. The box is a scene object
    /// that stays hidden until the events button opens it.
    /// </summary>
    public class EventViewScript : PopupScript
    {
        public static EventViewScript Instance { get; set; }

        [SerializeField]
        private GameObject container;
        [SerializeField]
        private UIButton btnClose;
        [SerializeField]
        private Transform tabParent;
        [SerializeField]
        private GameObject tabPrefab;
        [SerializeField]
        private Image imgEvent;
        [SerializeField]
        private Text txtEventInfo;

        protected override Interface.IController CreateController()
        {
            return new BrareVo.Home.Controller.EventController(this);
        }

        protected override void InitGameScriptInAwake()
        {
            base.InitGameScriptInAwake();
            if (Instance == null)
            {
                Instance = this;
            }
            RegisterUpdateEvent(DisplayListEvent);
            RegisterUpdateEvent(ShowErrorDialog);
            btnClose.onClick.AddListener(BtnCloseClicked);
            EventManager.Instance.SubscribeTopic(EventManager.CLOSE_FEATURE_POPUP, BtnCloseClicked);
            tabPrefab.SetActive(false);
            container.SetActive(false);
        }

        protected override void DestroyGameScript()
        {
            base.DestroyGameScript();
            if (Instance == this)
            {
                Instance = null;
            }
            EventManager.Instance.UnSubscribeTopic(EventManager.CLOSE_FEATURE_POPUP, BtnCloseClicked);
        }

        /// <summary>
        /// Opens the box and asks the server for the current events.
        /// </summary>
        public void OnClickButtonEvent()
        {
            container.SetActive(true);
            StartCoroutine(RequestGetEventLobby());
        }

        /// <summary>
        /// Sends EVN0; the answer (list or error) is shown when it comes.
        /// </summary>
        public IEnumerator RequestGetEventLobby()
        {
            Controller.OnHandleUIEvent("Request_GetListEventEVN0");
            yield break;
        }

        private void BtnCloseClicked()
        {
            container.SetActive(false);
        }

        /// <summary>
        /// param[0] is the EventDetail[] of EVN0; without it the list is emptied.
        /// </summary>
        private void DisplayListEvent(params object[] param)
        {
            foreach (Transform child in tabParent)
            {
                Destroy(child.gameObject);
            }
            List<EventDetail> shown = new List<EventDetail>();
            foreach (EventDetail detail in param.Length > 0 ? (EventDetail[])param[0] : new EventDetail[0])
            {
                if (detail.IsShow)
                {
                    shown.Add(detail);
                }
            }
            foreach (EventDetail detail in shown)
            {
                GameObject tab = Instantiate(tabPrefab, tabParent, false);
                tab.name = "Event_" + detail.EventId;
                tab.SetActive(true);
                tab.GetComponentInChildren<Text>().text = detail.Title;
                Transform iconNew = tab.transform.Find("IconNew");
                if (iconNew != null)
                {
                    iconNew.gameObject.SetActive(detail.IsNew);
                }
                tab.GetComponent<Button>().onClick.AddListener(() => ShowEvent(detail));
            }
            txtEventInfo.text = string.Empty;
            imgEvent.gameObject.SetActive(false);
            if (shown.Count > 0)
            {
                ShowEvent(shown[0]);
            }
        }

        private void ShowEvent(EventDetail detail)
        {
            txtEventInfo.text = detail.EventInfo;
            imgEvent.gameObject.SetActive(false);
            if (!string.IsNullOrEmpty(detail.UrlImage))
            {
                StartCoroutine(ImageLoader.LoadImageFromURLOrCache(detail.UrlImage, imgEvent, sprite =>
                {
                    if (imgEvent != null && sprite != null)
                    {
                        imgEvent.gameObject.SetActive(true);
                    }
                }));
            }
        }

        /// <summary>
        /// An EVN0 error empties the list and shows its text in the box.
        /// </summary>
        private void ShowErrorDialog(params object[] param)
        {
            DisplayListEvent();
            txtEventInfo.text = (string)param[0] ?? string.Empty;
        }
    }
}
