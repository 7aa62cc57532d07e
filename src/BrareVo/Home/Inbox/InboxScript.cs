/*
 * Shows the inbox popup, which has a row of category tabs, a list of announcement titles for the
 * chosen tab, and the content of the chosen title. Opening the popup requests the categories.
 * OnDisplayInboxTab builds the tabs and selects the first one, which requests its announcements.
 * OnDisplayContentLeft then builds the titles and selects the first one, which fills the right
 * panel. Card and game-code announcements have comma-split content, and card ones offer a confirm
 * dialog that sends a card charge. Each request turns the loading indicator on, and each update
 * handler turns it off.
 */
using CoreBase;
using DG.Tweening;
using epic.common;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using CoUp.View;
using Base.Utils;

namespace BrareVo.Home.Inbox
{
    public class InboxScript : PopupScript
    {
        [SerializeField]
        private GameObject bgHide;
        [SerializeField]
        private GameObject container;
        [SerializeField]
        private GameObject headerTabParent;
        [SerializeField]
        private GameObject headerTab;
        [SerializeField]
        private GameObject pnlLeftContent;
        [SerializeField]
        private GameObject pnlLeftContentParent;
        [SerializeField]
        private GameObject pnlRightContent;
        [SerializeField]
        private UIButton btnClose;
        [SerializeField]
        Button btnCopyGiftCode;

        public object TIME_SHOW_UP
        {
            get;
            private set;
        }
        [SerializeField]
        public Sprite sprTabActive;
        [SerializeField]
        public Sprite sprTabInactive;

        /// <summary>
        /// The title row currently highlighted. OnInboxTitleClick clears this row's tint before
        /// tinting the new one, so it must be set before the first title is selected.
        /// </summary>
        private GameObject prevInboxGO;
        /// <summary>
        /// Announcements of the shown category, keyed by AnnouneId. Each OnDisplayContentLeft
        /// rebuilds it, and title clicks read it.
        /// </summary>
        private Dictionary<int, GameProtocol.ANN.Announce> cacheAnnounce = new Dictionary<int, GameProtocol.ANN.Announce>();
        /// <summary>
        /// Tab buttons of the current row. Each tab click walks them to swap the active and
        /// inactive sprites.
        /// </summary>
        private Dictionary<Button, GameObject> buttonDic = new Dictionary<Button, GameObject>();
        

        protected override Interface.IController CreateController()
        {
            return new BrareVo.Home.Controller.InboxController(this);
        }

        protected override void InitGameScriptInAwake()
        {
            base.InitGameScriptInAwake();
            btnClose.onClick.AddListener(BtnCloseClicked);
            // Paired with the unsubscribe in DestroyGameScript, so the topic stops reaching this
            // popup once it is destroyed.
            EventManager.Instance.SubscribeTopic(EventManager.CLOSE_FEATURE_POPUP, BtnCloseClicked);
        }

        private void BtnCloseClicked()
        {
            ShowPopup(false);
        }

        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();
            // These names match the strings the controller passes to View.OnUpdateView.
            RegisterUpdateEvent(ShowErrorDialog);
            RegisterUpdateEvent(OnDisplayInboxTab);
            RegisterUpdateEvent(OnDisplayContentLeft);
            RegisterUpdateEvent(History_UpdateCashAfterCharging);
        }

        protected override void DestroyGameScript()
        {
            base.DestroyGameScript();
            EventManager.Instance.UnSubscribeTopic(EventManager.CLOSE_FEATURE_POPUP, BtnCloseClicked);
        }

        private void ShowErrorDialog(params object[] param)
        {
            ShowLoading(false);
            string msg = (string)param[0];
            AlertDialog.Create(msg).Show();
        }

        private void OnDisplayInboxTab(params object[] param)
        {
            ShowLoading(false);
            // The old tabs are destroyed and the dictionary is replaced, so a new category reply
            // does not stack a second row of tabs.
            DestroyChildInObject(headerTabParent);
            buttonDic = new Dictionary<Button, GameObject>();
            for (int i = 0; i < param.Length; i++)
            {
                GameProtocol.ANN.AnnCate cate = (GameProtocol.ANN.AnnCate)param[i];
                GameObject go = Co.ObjectPool.Spawn(Co.ObjectPool.instance.startupPools[(int)InboxTypePool.TabButton].prefab, headerTabParent.transform, Vector3.zero, Quaternion.identity);
                go.GetComponentInChildren<Text>().text = cate.CateName;
                Button button = go.GetComponent<Button>();
                // The lambda captures this tab's cate and button, because both are declared inside
                // the loop body.
                button.onClick.AddListener(() =>
                {
                    OnInboxTabClick((byte)cate.CateId, button);

                });
                buttonDic.Add(go.GetComponent<Button>(), go);
                // The first tab is shown active and selected at once, which requests its
                // announcements. The other tabs start flipped horizontally.
                if (i == 0)
                {
                    go.GetComponent<Image>().sprite = sprTabActive;
                    OnInboxTabClick(cate.CateId, button);
                }
                else
                {
                    go.GetComponent<UIFlippable>().horizontal = true;
                }
            }
        }

        private void DestroyChildInObject(GameObject headerTabParent)
        {
            // Unity's Destroy takes effect at the end of the frame, so the old children stay under
            // the parent until then, alongside the newly spawned ones.
            foreach (Transform child in headerTabParent.transform)
            {
                Destroy(child.gameObject);
            }
        }

        private void OnDisplayContentLeft(params object[] param)
        {
            ShowLoading(false);
            DestroyChildInObject(pnlLeftContentParent);
            cacheAnnounce = new Dictionary<int, GameProtocol.ANN.Announce>();
            for (int i = 0; i < param.Length; i++)
            {
                GameProtocol.ANN.Announce announce = (GameProtocol.ANN.Announce)param[i];
                // Dictionary.Add throws if two announcements share an AnnouneId.
                cacheAnnounce.Add(announce.AnnouneId, announce);
                GameObject go = Co.ObjectPool.Spawn(Co.ObjectPool.instance.startupPools[(int)InboxTypePool.Title].prefab, pnlLeftContentParent.transform, Vector3.zero, Quaternion.identity);
                // Relies on the title prefab's first Text child being the start time and its
                // second being the title.
                go.GetComponentsInChildren<Text>()[0].text = announce.StartTime;
                go.GetComponentsInChildren<Text>()[1].text = announce.Title;
                go.GetComponent<Button>().onClick.AddListener(() =>
                {
                    OnInboxTitleClick(announce.AnnouneId, go);
                });
                if (i == 0)
                {
                    // prevInboxGO is set to the first row before that row is selected, so the
                    // clear-then-tint step in OnInboxTitleClick has a row to clear.
                    prevInboxGO = go;
                    OnInboxTitleClick(announce.AnnouneId, go);
                }
            }
        }

        public void ShowPopup(bool isShow)
        {
            if (isShow)
            {
                // Opening grows the container from 1.5 scale to 1 while fading it in over 0.2 s.
                // The category request waits for this animation to finish, so categories are
                // fetched anew on every open.
                container.transform.localScale = new Vector3(1.5f, 1.5f, 0);
                container.GetComponent<CanvasGroup>().alpha = 0;
                container.GetComponent<CanvasGroup>().DOFade(1, 0.2f);
                container.transform.DOScale(Vector3.one, 0.2f).OnComplete(() =>
                {
                    bgHide.gameObject.SetActive(true);
                    RequestGetAnnounceCate();
                });
            }
            else
            {
                container.GetComponent<CanvasGroup>().DOFade(0, 0.2f);
                // Closing reverses the animation, then destroys the whole popup. InboxInitializer
                // builds a new one the next time it is shown.
                container.transform.DOScale(new Vector3(1.5f, 1.5f, 1f), 0.2f).OnComplete(() =>
                {
                    container.transform.localScale = Vector3.zero;
                    bgHide.gameObject.SetActive(false);
                    Destroy(gameObject);
                });
            }
        }

        public void RequestGetAnnounceCate()
        {
            ShowLoading(true);
            Controller.OnHandleUIEvent("Request_ANN0");
        }

        private void OnInboxTabClick(byte cateId, Button button)
        {
            foreach (Button btn in buttonDic.Keys)
            {
                if (btn == button)
                {
                    btn.GetComponent<Image>().sprite = sprTabActive;
                }
                else
                {
                    btn.GetComponent<Image>().sprite = sprTabInactive;
                }
            }
            // Odd category ids flip the clicked tab horizontally and even ones do not. For
            // example, cateId 3 gives 3 % 2 = 1, so the tab is flipped.
            if ((int)(cateId % 2) != 0)
            {
                button.GetComponent<UIFlippable>().horizontal = true;
            }
            else
            {
                button.GetComponent<UIFlippable>().horizontal = false;
            }
            // Scrolls the title list back to the top and blanks the content panel before the new
            // category arrives.
            pnlLeftContentParent.GetComponent<RectTransform>().localPosition = Vector3.zero;
            pnlRightContent.GetComponentInChildren<Text>().text = string.Empty;
            ShowLoading(true);
            // cateId is passed as a byte because Request_ANN1 unboxes it as one.
            Controller.OnHandleUIEvent("Request_ANN1", cateId);
        }

        private void OnInboxTitleClick(int annouceID, GameObject go)
        {
            btnCopyGiftCode.gameObject.SetActive(false);
            Debug.Log("cacheAnnounce[annouceID].Type: " + cacheAnnounce[annouceID].Type);
            // BUY_CARD content is split on commas. Fields 1 to 3, as numbered in CARD_ENUM, are
            // the card id, serial and number; field 0 is not read.
            if (cacheAnnounce[annouceID].Type == GameProtocol.ANN.AnnType.BUY_CARD)
            {
                //   content of user change to card buy 
                prevInboxGO.GetComponent<Image>().color = new Color(0, 0, 0, 0);
                go.GetComponent<Image>().color = new Color(0, 0, 0, 0.7f);
                prevInboxGO = go;
                string[] splits = cacheAnnounce[annouceID].Content.Split(',');
                string cardId = null;
                string cardNum = null;
                string cardSeri = null;
                if (splits[(int)CARD_ENUM.CARD_ID] != null
                    && splits[(int)CARD_ENUM.CARD_NUMBER] != null
                    && splits[(int)CARD_ENUM.CARD_SERI] != null)
                {
                    cardId = splits[(int)CARD_ENUM.CARD_ID];
                    // A card id longer than two characters loses its first and last character, so
                    // "(ab)" becomes "ab". Shorter ids are kept as they are.
                    if (cardId != null && cardId.Length > 2)
                    {
                        cardId = cardId.Substring(1, cardId.Length - 2);
                    }
                    cardSeri = splits[(int)CARD_ENUM.CARD_SERI];
                    cardNum = splits[(int)CARD_ENUM.CARD_NUMBER];
                    string content = string.Format("Bạn đã đổi thưởng thành công Thẻ cào {0}\nSeri: {1}\nMã thẻ: {2}\nChúc bạn chơi game vui vẻ!", cardId, cardSeri, cardNum);
                    pnlRightContent.GetComponentInChildren<Text>().text = content;

                    ConfirmDialog confirm = ConfirmDialog.Create(content);
                    // The charge is sent only when the dialog closes with CONFIRM. Its price
                    // argument is derived from the trimmed card id text.
                    confirm.SetOnDismissedListener((ConfirmDialog _confirmDialog) =>
                    {
                        if (_confirmDialog.GetStatus() == ConfirmDialog.Status.CONFIRM)
                        {
                            RequestChargingCardTelcom(cardId, cardNum, cardSeri, Utils.StringToInt(cardId));
                        }
                    });
                    confirm.SetBtnConfirmTitle("Nạp");
                    confirm.Show();
                }
            }
            else if (cacheAnnounce[annouceID].Type == GameProtocol.ANN.AnnType.GAME_CODE)
            {
                // Game-code content uses fields 0 to 2. The right panel shows the second and third
                // fields, and the copy button copies the third.
                btnCopyGiftCode.gameObject.SetActive(true);
                prevInboxGO.GetComponent<Image>().color = new Color(0, 0, 0, 0);
                go.GetComponent<Image>().color = new Color(0, 0, 0, 0.7f);
                prevInboxGO = go;
                string[] splits = cacheAnnounce[annouceID].Content.Split(',');
                string idAnnounce = null;
                string gameCode = null;
                string cardNum = null;
                Debug.Log("cacheAnnounce[annouceID].Type splits: " + splits.Length);
                if (splits[0] != null
                    && splits[1] != null
                    && splits[2] != null)
                {
                    idAnnounce = splits[0];
                    gameCode = splits[1];
                    cardNum = splits[2];
                    string content = string.Format("Bạn đã tạo thành công {0}\nMã: {1}\nChúc bạn chơi game vui vẻ!", gameCode, cardNum);
                    pnlRightContent.GetComponentInChildren<Text>().text = content;
                }
                // Clearing the listeners first leaves the copy button tied only to the most
                // recently selected announcement.
                btnCopyGiftCode.onClick.RemoveAllListeners();
                btnCopyGiftCode.onClick.AddListener(() =>
                {
                    UniClipboard.SetText(cardNum);
                });
            }
            else
            {
                // Other announcement types show their raw content without parsing.
                pnlRightContent.GetComponentInChildren<Text>().text = cacheAnnounce[annouceID].Content;
                prevInboxGO.GetComponent<Image>().color = new Color(0, 0, 0, 0);
                go.GetComponent<Image>().color = new Color(0, 0, 0, 0.7f);
                prevInboxGO = go;
            }
        }

        #region request card
        public void RequestChargingCardTelcom(string telcomBranch, string cardNum, string cardSerial, int cardPrice)
        {
            ShowLoading(true);
            Controller.OnHandleUIEvent("Request_ChargingCardTelcomPAY2", telcomBranch, cardNum, cardSerial, cardPrice);
        }

        public void RequestChargingGiftCode(string telcomBranch, string cardNum, string cardSerial)
        {
            ShowLoading(true);
            Controller.OnHandleUIEvent("Request_ChargingGiftCodeACC9", telcomBranch, cardNum, cardSerial);
        }

        private void History_UpdateCashAfterCharging(params object[] param)
        {
            ShowLoading(false);
            // Expects the cash as a boxed long, because unboxing requires the exact type.
            long cash = (long)param[0];
            string msg = (string)param[1];
            // An empty message shows no dialog. Either way, the home screen's money display is
            // refreshed when HomeScript exists.
            if (!string.IsNullOrEmpty(msg))
            {
                AlertDialog.Create(msg).Show();
            }
            if (View.HomeScript.Instance) View.HomeScript.Instance.UpdateUserMoney();
        }
        #endregion

        private void ShowLoading(bool isShow)
        {
            Static.Instance.ShowLoading(isShow);
        }

        /// <summary>
        /// Positions of the card fields in the comma-split BUY_CARD content. Numbering starts at 1
        /// and the rest follow in order, so CARD_SERI is 2 and CARD_NUMBER is 3.
        /// </summary>
        private enum CARD_ENUM
        {
            CARD_ID = 1,
            CARD_SERI,
            CARD_NUMBER,
        }
    }
}
