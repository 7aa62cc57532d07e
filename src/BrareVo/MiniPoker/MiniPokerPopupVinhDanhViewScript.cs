/*
 * Animated honour-list popup for Mini Poker, built like the history popup. PopupVinhDanhController
 * is created with the game id "MINI_POKER", and the list is requested through the
 * "RequestList_SLT4" UI event once the opening tween ends. Response_ListSLT4 then redraws the rows
 * as ItemVinhDanhScript entries from a pool of clones of the first list child.
 */
namespace BrareVo.MiniPoker
{
    using System.Collections.Generic;
    using CoreBase;
    using DG.Tweening;
    using GameProtocol.SLT;
    using Interface;
    using UnityEngine;
    using UnityEngine.UI;

    public class MiniPokerPopupVinhDanhViewScript : ViewScript
    {
        [SerializeField]
        private Button btnClose = null;
        [SerializeField]
        private Transform background = null;
        [SerializeField]
        private Transform container = null;
        [SerializeField]
        Transform listContent = null;

        private float TIME_SHOW_UP = 0.35f;
        private CanvasGroup cgContainer = null;
        private Image imgBackground = null;
        private GameObject itemTemp = null;
        private List<GameObject> itemPools = new List<GameObject>();

        protected override IController CreateController()
        {
            // The same "MINI_POKER" id is sent as GameId in MiniPokerController's jackpot request.
            return new PopupVinhDanhController(this, "MINI_POKER");
        }

        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();

            this.AddButtonListener();

            this.container.localScale = Vector3.zero;

            this.cgContainer = this.container.GetComponent<CanvasGroup>();
            this.imgBackground = this.background.GetComponent<Image>();

            // The template row stays hidden and outside the pool; 20 clones are created up front
            // and the pool grows on demand.
            this.itemTemp = this.listContent.GetChild(0).gameObject;
            this.itemTemp.SetActive(false);

            for (int i = 0; i < 20; i++)
            {
                GameObject temp = Instantiate(this.itemTemp, this.listContent) as GameObject;
                this.itemPools.Add(temp);
            }

            // ==========================================OnEvent
            RegisterUpdateEvent(Response_ListSLT4);
        }

        #region Listener
        GameObject GetGameObjectItem()
        {
            // Pool rows are scanned in creation order, so the first inactive one is reused; a
            // fresh clone is appended only when every pooled row is active.
            foreach (GameObject item in this.itemPools)
            {
                if (!item.activeSelf)
                {
                    item.SetActive(true);
                    return item;
                }
            }

            GameObject temp = Instantiate(this.itemTemp, this.listContent) as GameObject;
            this.itemPools.Add(temp);
            temp.SetActive(true);
            return temp;
        }
        #endregion

        void AddButtonListener()
        {
            if (this.btnClose)
            {
                this.btnClose.onClick.AddListener(this.BtnCloseClicked);
            }
        }

        void BtnCloseClicked()
        {
            this.Show(false);
        }
        void OnEnable()
        {
        }

        public void Show(bool show)
        {
            this.imgBackground.DOKill();
            this.cgContainer.DOKill();
            this.container.DOKill();
            // Unlike the history popup, the list scroll position is not reset here.
            if (show)
            {
                this.background.gameObject.SetActive(true);
                this.container.gameObject.SetActive(true);

                this.cgContainer.alpha = 0;

                this.imgBackground.DOFade(0.5f, this.TIME_SHOW_UP);
                this.cgContainer.DOFade(1, this.TIME_SHOW_UP);
                // OutBack overshoots slightly past full size before settling; the list request
                // fires only if this tween completes without being killed.
                this.container.DOScale(Vector3.one, this.TIME_SHOW_UP).SetEase(Ease.OutBack).OnComplete(() =>
                {
                    if (this.Controller != null)
                    {
                        this.Controller.OnHandleUIEvent("RequestList_SLT4");
                    }
                });
            }
            else
            {
                this.imgBackground.DOFade(0f, this.TIME_SHOW_UP);
                this.cgContainer.DOFade(0, this.TIME_SHOW_UP);
                // Objects are deactivated only when the closing tween finishes; a Show call before
                // then kills it and the deactivation never happens.
                this.container.DOScale(Vector3.zero, this.TIME_SHOW_UP).SetEase(Ease.InBack).OnComplete(() =>
                {
                    this.background.gameObject.SetActive(false);
                    this.container.gameObject.SetActive(false);
                });
            }
        }

        /// <summary>
        /// Response List Top game
        /// </summary>
        /// <param name="param"></param>
        void Response_ListSLT4(params object[] param)
        {
            // The params array itself is cast, so the TopGame entries must be passed as that
            // array, not as its first element.
            TopGame[] tops = (TopGame[])param;

            for (int i = 0; i < this.listContent.childCount; i++)
            {
                this.listContent.GetChild(i).gameObject.SetActive(false);
            }
            
            // Each row gets its entry and its zero-based position in the received list; e.g. the
            // third entry gets index 2.
            for (int i = 0; i < tops.Length; i++)
            {
                GameObject temp = this.GetGameObjectItem();

                temp.GetComponent<ItemVinhDanhScript>().SetData(tops[i], i);
            }
        }
    }
}
