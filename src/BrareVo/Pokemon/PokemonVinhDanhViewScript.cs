/*
 * Shows a ranking popup. On Start it hides the container, turns the first child of listContent
 * into a hidden template and prefills 20 inactive copies. Show animates the popup in and asks the
 * controller for the list once the scale tween finishes. Response_ListSLT4, registered as the
 * update callback, then hides every row, fills one pooled row per entry and reveals content.
 * Closing reverses the animation and deactivates both panels when it ends.
 */
using CoreBase;
using DG.Tweening;
using GameProtocol.SLT;
using Interface;
using UnityEngine;
using UnityEngine.UI;

namespace BrareVo.Pokemon
{
    public class PokemonVinhDanhViewScript : ViewScript
    {
        [SerializeField]
        private Button btnClose;

        [SerializeField]
        private Transform background;

        [SerializeField]
        private Transform container;

        private CanvasGroup cgContainer;
        private Image imgBackground;
        private float TIME_SHOW_UP = 0.35f;

        [SerializeField]
        private Transform content;

        [SerializeField]
        private Transform listContent;

        private GameObject itemTemp;

        private System.Collections.Generic.List<GameObject> itemPools = new System.Collections.Generic.List<GameObject>();

        protected override Interface.IController CreateController()
        {
            // The controller is created with the "SLOT5" key.
            return new PopupVinhDanhController(this, "SLOT5");
        }

        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();

            this.AddButtonListener();

            this.container.localScale = Vector3.zero;
            this.cgContainer = container.GetComponent<CanvasGroup>();
            this.imgBackground = background.GetComponent<Image>();

            // Clones made from the inactive template start inactive, and that inactive state is
            // what marks them as free in GetGameObjectItem.
            this.itemTemp = listContent.GetChild(0).gameObject;
            this.itemTemp.SetActive(false);
            for (int i = 0; i < 20; i++)
            {
                var item = GameObject.Instantiate(itemTemp, listContent);
                this.itemPools.Add(item);
            }
            // LOGIC
            this.RegisterUpdateEvent(Response_ListSLT4);
        }

        /// <summary>
        /// Returns the first inactive pooled row, activated. When every row is in use, a new clone
        /// is added, so the pool grows to the longest list seen. The template is not in itemPools
        /// and is never handed out.
        /// </summary>
        private GameObject GetGameObjectItem()
        {
            foreach (var item in this.itemPools)
            {
                if (!item.activeSelf)
                {
                    item.SetActive(true);
                    return item;
                }
            }
            var itemNew = GameObject.Instantiate(itemTemp, listContent);
            this.itemPools.Add(itemNew);
            itemNew.SetActive(true);
            return itemNew;
        }

        private void AddButtonListener()
        {
            if (btnClose)
            {
                this.btnClose.onClick.AddListener(BtnCloseClicked);
            }
        }

        // EVENT CLICK
        private void BtnCloseClicked()
        {
            this.Show(false);
        }

        public void Show(bool show)
        {
            // Killing running tweens first lets a quick close-then-open start from the current
            // values instead of competing with an unfinished animation.
            this.imgBackground.DOKill();
            this.cgContainer.DOKill();
            this.container.DOKill();
            if (show)
            {
                background.gameObject.SetActive(true);
                container.gameObject.SetActive(true);

                this.cgContainer.alpha = 0;
                this.imgBackground.DOFade(0.5f, this.TIME_SHOW_UP);
                this.cgContainer.DOFade(1, this.TIME_SHOW_UP);
                this.container.DOScale(Vector3.one, this.TIME_SHOW_UP).SetEase(Ease.OutBack).OnComplete(() =>
                {
                    if (this.Controller != null)
                        this.Controller.OnHandleUIEvent("RequestList_SLT4");
                });

                // Rows stay hidden until Response_ListSLT4 fills them.
                content.gameObject.SetActive(false);
            }
            else
            {
                this.imgBackground.DOFade(0, this.TIME_SHOW_UP);
                this.cgContainer.DOFade(0, this.TIME_SHOW_UP);
                this.container.DOScale(Vector3.zero, this.TIME_SHOW_UP).SetEase(Ease.InBack).OnComplete(() =>
                {
                    background.gameObject.SetActive(false);
                    container.gameObject.SetActive(false);
                });
            }
        }

        // CALL BACK DATA
        private void Response_ListSLT4(params object[] param)
        {
            // The cast succeeds only when the array passed in is a TopGame[] at runtime, which
            // array covariance allows.
            var data = (TopGame[])(object)param;
            // Hiding every child, template included, returns all rows to the pool before
            // refilling.
            for (int i = 0; i < this.listContent.childCount; i++)
            {
                this.listContent.GetChild(i).gameObject.SetActive(false);
            }
            for (int i = 0; i < data.Length; i++)
            {
                var item = this.GetGameObjectItem();
                // i is passed as the entry's position in the list.
                item.GetComponent<ItemVinhDanhScript>().SetData(data[i], i);
            }
            content.gameObject.SetActive(true);
        }
    }
}
