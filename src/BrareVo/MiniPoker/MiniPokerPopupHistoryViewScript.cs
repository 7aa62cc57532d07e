/*
 * Animated popup listing the player's Mini Poker history. Opening plays a fade-and-scale tween
 * and, once it ends, asks MiniPokerPopupHistoryController for the list through the
 * "RequestList_MPK3" UI event. The reply arrives as Response_MPK3, which hides every row and
 * refills rows from a pool of clones of the first list child. The pool starts with 20 clones and
 * only grows.
 */
namespace BrareVo.MiniPoker
{
    using System.Collections.Generic;
    using CoreBase;
    using DG.Tweening;
    using GameProtocol.MPK;
    using Interface;
    using UnityEngine;
    using UnityEngine.UI;

    public class MiniPokerPopupHistoryViewScript : ViewScript
    {
        [SerializeField]
        private Button btnClose = null;
        [SerializeField]
        private Transform background = null;
        [SerializeField]
        private Transform container = null;
        [SerializeField]
        private Transform listContent = null;

        private float TIME_SHOW_UP = 0.35f;
        private CanvasGroup cgContainer = null;
        private Image imgBackground = null;
        private GameObject itemTemp = null;
        private List<GameObject> itemPools = new List<GameObject>();
        private List<Sprite> sprCards = new List<Sprite>();

        protected override IController CreateController()
        {
            return new MiniPokerPopupHistoryController(this);
        }

        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();

            this.AddButtonListener();

            this.container.localScale = Vector3.zero;

            this.cgContainer = this.container.GetComponent<CanvasGroup>();
            this.imgBackground = this.background.GetComponent<Image>();

            // The first child is the row template: it is hidden and kept out of the pool, so only
            // its clones ever show data.
            this.itemTemp = this.listContent.GetChild(0).gameObject;
            this.itemTemp.SetActive(false);

            for (int i = 0; i < 20; i++)
            {
                GameObject temp = Instantiate(this.itemTemp, this.listContent) as GameObject;
                this.itemPools.Add(temp);
            }

            // ==========================================OnEvent
            RegisterUpdateEvent(Response_MPK3);
        }

        #region Listener
        GameObject GetGameObjectItem()
        {
            // Returns the first inactive pooled row, activated. When all are in use, a new clone
            // is made and added; e.g. 25 histories reuse the 20 starting rows and add 5 more.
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

        /// <summary>
        /// Response list history
        /// </summary>
        /// <param name="param"></param>
        void Response_MPK3(params object[] param)
        {
            // The argument array itself is cast, so this works only when the histories are
            // delivered as the params array rather than wrapped as its first element.
            PokerHistory[] histories = (PokerHistory[])param;

            // Every row, template included, is hidden first, so rows left over from a longer
            // earlier list stay inactive; hidden rows are what GetGameObjectItem reuses.
            for (int i = 0; i < this.listContent.childCount; i++)
            {
                this.listContent.GetChild(i).gameObject.SetActive(false);
            }

            foreach (PokerHistory history in histories)
            {
                GameObject temp = this.GetGameObjectItem();

                temp.GetComponent<MiniPokerItemHistoryScript>().SetData(history);
            }
        }

        public void Show(bool show)
        {
            this.imgBackground.DOKill();
            this.cgContainer.DOKill();
            this.container.DOKill();
            // Resets the list scroll position to the top on both opening and closing.
            this.listContent.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

            if (show)
            {
                this.background.gameObject.SetActive(true);
                this.container.gameObject.SetActive(true);

                this.cgContainer.alpha = 0;

                this.imgBackground.DOFade(0.5f, this.TIME_SHOW_UP);
                this.cgContainer.DOFade(1, this.TIME_SHOW_UP);
                // The list is requested only after the opening tween completes; if a close or
                // reopen kills the tween first, no request is sent.
                this.container.DOScale(Vector3.one, this.TIME_SHOW_UP).SetEase(Ease.OutBack).OnComplete(() =>
                {
                    if (this.Controller != null)
                    {
                        this.Controller.OnHandleUIEvent("RequestList_MPK3");
                    }
                });
            }
            else
            {
                this.imgBackground.DOFade(0f, this.TIME_SHOW_UP);
                this.cgContainer.DOFade(0, this.TIME_SHOW_UP);
                this.container.DOScale(Vector3.zero, this.TIME_SHOW_UP).SetEase(Ease.InBack).OnComplete(() =>
                {
                    this.background.gameObject.SetActive(false);
                    this.container.gameObject.SetActive(false);
                });
            }
        }
    }
}
