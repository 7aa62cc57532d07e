/*
 * Runs the history popup and its detail sub-popup for the slot. CreateController pairs the view
 * with a HistoryAngryBirdController, and Start registers ShowListHistory and ShowDetail as view
 * updates. OpenHistory scales the popup in and requests the history only after that animation
 * ends. The response fills the list with pooled ItemHistory rows. Clicking a row sends its index
 * to the controller, which returns the matching Slot3History to ShowDetail for the detail grid.
 * The isOpen flag drops list updates that arrive after closing, and isCloseHistory blocks closing
 * while the rows are being filled.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SocialPlatforms;

using UnityEngine.UI;

using Co;
using CoreBase;
using Interface;
using Controller.GamePlay.Slot;
using CoUp.View;
using Utilites;

namespace View.GamePlay.Slot
{
    public class HistorySlotAngrybirdView : ViewScript
    {
       
        private Transform bgHide;
        private Transform tranPopup;
        private ScrollRect scrollRect;
        private Transform parentItem;
        private UIButton btnClose;

        #region Detail
        private Transform tranDetail;
        private Transform bgHideDetail;
        private Transform tranPopupDetail;
        private UIButton btnCloseDetail;
        [SerializeField]
        private Image[] imgColumn3x3_1;
        [SerializeField]
        private Image[] imgColumn3x3_2;
        [SerializeField]
        private Image[] imgColumn3x3_3;
        [SerializeField]
        private Image[] imgColum2x3_1;
        [SerializeField]
        private Image[] imgColum2x3_2;
        private Text txtSession;
        private Text txtCoin;
        #endregion

		/// <summary>
		/// Set false while ShowListHistory spawns rows and true once it finishes; it starts false,
		/// so CloseHistory does nothing until a list has been shown.
		/// </summary>
		private bool isCloseHistory;
        /// <summary>
        /// True from OpenHistory until CloseHistory; a history response that arrives after closing
        /// is ignored by ShowListHistory.
        /// </summary>
        private bool isOpen;
        protected override void InitGameScriptInAwake()
        {
            base.InitGameScriptInAwake();
        }

        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();
            this.RegisterUpdateEvent(this.ShowListHistory);
            this.RegisterUpdateEvent(this.ShowDetail);
        }

        protected override Interface.IController CreateController()
        {
            return new HistoryAngryBirdController(this);
        }


        private void Init()
        {
            bgHide = transform.Find("bgHide");
            tranPopup = transform.Find("Popup");
            scrollRect = tranPopup.Find("Background/Content/ScrollView").GetComponent<ScrollRect>();
            parentItem = scrollRect.transform.Find("Content");
            btnClose = tranPopup.Find("Background/btnClose").GetComponent<UIButton>();


            tranDetail = tranPopup.Find("Background/PopupDetail");
            bgHideDetail = tranDetail.Find("bgHide");
            tranPopupDetail = tranDetail.Find("Popup");
            btnCloseDetail = tranPopupDetail.Find("btnClose").GetComponent<UIButton>();
            txtSession = tranPopupDetail.Find("Background/Info/txtSession").GetComponent<Text>();
            txtCoin = tranPopupDetail.Find("Background/Info/txtKon").GetComponent<Text>();

            btnClose.onClick.AddListener(CloseHistory);
            btnCloseDetail.onClick.AddListener(CloseDetail);
        }

        public void OpenHistory()
        {
            isOpen = true;
            // A null btnCloseDetail means Init has not run, so the child lookups happen on first
            // open rather than in Awake.
            if (btnCloseDetail == null)
                Init();
            // Killing the running tween stops a pending close animation, and with it the
            // OnComplete that would hide bgHide right after it is shown again.
            tranPopup.DOKill();
            bgHide.gameObject.SetActive(true);
            tranPopup.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack).OnComplete(delegate
            {
                // The request is sent only after the scale-up completes, so the rows are filled
                // into a fully opened popup.
                this.Controller.OnHandleUIEvent("RequestHistory",new object[]{});
            });
        }

        void CloseHistory()
        {
			if(!isCloseHistory) return;
            isOpen = false;
            tranPopup.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(delegate
            {
                bgHide.gameObject.SetActive(false);
            });
            // Recycles every spawned row of the first startup pool prefab, the same prefab
            // ShowListHistory spawns, so the next open starts with an empty list.
            ObjectPool.RecycleAll(ObjectPool.instance.startupPools[0].prefab);
        }

        private void OpenDetail(byte[][] result3x3, byte[][] result2x3, long session, long coin)
        {
            tranPopupDetail.DOKill();
            tranDetail.gameObject.SetActive(true);
            bgHideDetail.gameObject.SetActive(true);
            tranPopupDetail.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);

            // result3x3 is indexed as [column][row] and needs 3 columns of at least 3 symbols;
            // result2x3 needs 2 columns of 3. For example, result3x3[1][2] goes to
            // imgColumn3x3_2[2].
            for (int i = 0; i < 3; i++)
            {
                SlotAngryBirdViewScript.Instance.GetSprite(imgColumn3x3_1[i], result3x3[0][i]);
                SlotAngryBirdViewScript.Instance.GetSprite(imgColumn3x3_2[i], result3x3[1][i]);
                SlotAngryBirdViewScript.Instance.GetSprite(imgColumn3x3_3[i], result3x3[2][i]);
            }
            for (int i = 0; i < 3; i++)
            {
                SlotAngryBirdViewScript.Instance.GetSprite2x3(imgColum2x3_1[i], result2x3[0][i]);
                SlotAngryBirdViewScript.Instance.GetSprite2x3(imgColum2x3_2[i], result2x3[1][i]);
            }
            // The session number is shown with a '#' prefix, and the total win is formatted by
            // MoneyHelper.FormatNumberAbsolute before the "Epic" suffix.
            txtSession.text = string.Format("Phiên: #{0}", session);
            txtCoin.text = string.Format("Tổng thắng: {0} Epic", MoneyHelper.FormatNumberAbsolute(coin));
        }

        void CloseDetail()
        {
            tranPopupDetail.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(delegate
            {
                bgHideDetail.gameObject.SetActive(false);
            });
        }
		
        private void ShowListHistory(object[] param)
        {
            if(!isOpen)return;
			isCloseHistory = false;
            GameProtocol.SLT.Slot3History[] history = (GameProtocol.SLT.Slot3History[])param[0];
            int count = history.Length;
            for (int i = 0; i < count; i ++)
            {
                // Each call spawns a new row under parentItem for every entry; earlier rows are
                // removed only by the recycle in CloseHistory.
                GameObject gb = ObjectPool.Spawn(ObjectPool.instance.startupPools[0].prefab, parentItem, Vector3.zero, Quaternion.identity);
                ItemHistory it = gb.GetComponent<ItemHistory>();
                // The loop index i is passed as the row index, which ShowDetail in the controller
                // uses to index its stored array in the same order.
                it.UpdateData(i,history[i].GameSession, history[i].CreateTime, history[i].Blind, history[i].WinCash);
                // Pooled rows are reused, so clearing the delegate before adding ClickDetail
                // leaves exactly one handler instead of one per reuse.
                it.dlgClickItem = null;
                it.dlgClickItem += ClickDetail;
			}
			// Vector3.up converts to normalized (0,1), which scrolls the list to its top.
			scrollRect.normalizedPosition = Vector3.up;
			isCloseHistory = true;
        }

        private void ShowDetail(object[] param)
        {
            var slot = (GameProtocol.SLT.Slot3History)param[0];
            OpenDetail(slot.Slot, slot.Combo, slot.GameSession, slot.WinCash);
        }
        private void ClickDetail(int index)
        {
            this.Controller.OnHandleUIEvent("ShowDetail", new  object[] { index });
        }
    }
}
