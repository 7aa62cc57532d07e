/*
 * Shows a history popup whose rows come from a pool of clones built from a hidden template row. On
 * start it caches the tween targets, takes the first child of listContent as that template, clones
 * it twenty times and registers Response_MBS3 for updates. Each completed opening animation asks
 * the controller for the list. The reply hides every row and refills them from the pool, one item
 * per record, in order. Closing shrinks and fades the panel and then deactivates it.
 */
using System.Collections.Generic;
using CoreBase;
using DG.Tweening;
using Interface;
using UnityEngine;
using UnityEngine.UI;

namespace BrareVo.TrenDuoi
{
    /// <summary>
    /// ViewScript cua Popup History
    /// ViewScript of popup History
    /// </summary>
    public class TrenDuoiPopupHistoryViewScript : ViewScript
    {
        #region Variable
        [SerializeField] private Button btnClose;
        [SerializeField] private Transform background;
        [SerializeField] private Transform container;
        [SerializeField] private Transform listContent;

        private CanvasGroup cgContainer;
        private Image imgBackground;
        
        /// <summary>
        /// Template row, the first child of listContent; it stays inactive and is not in itemPools,
        /// so it is never handed out as a row.
        /// </summary>
        private GameObject itemTemp;

        private float TIME_SHOW_UP = 0.35f;

        /// <summary>
        /// Clones of itemTemp; an inactive entry is free for reuse.
        /// </summary>
        private List<GameObject> itemPools = new List<GameObject>();
        private List<Sprite> sprCards = new List<Sprite>();
        #endregion
        #region Creator
        protected override IController CreateController()
        {
            return new TrenDuoiPopupHistoryController(this);
        }

        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();
            AddButtonListener();

            container.localScale = Vector3.zero;
            cgContainer = container.GetComponent<CanvasGroup>();
            imgBackground = background.GetComponent<Image>();

            itemTemp = listContent.GetChild(0).gameObject;
            itemTemp.SetActive(false);

            // Clones of the inactive template start inactive too, so all twenty are free.
            for (int i = 0; i < 20; i++)
            {
                GameObject go = Instantiate(itemTemp, listContent);
                itemPools.Add(go);
            }

            RegisterUpdateEvent(Response_MBS3);
        }
        #endregion
        #region Listener
        private void AddButtonListener()
        {
            if (btnClose)
            {
                btnClose.onClick.AddListener(BtnCloseClicked);
            }
        }

        private void BtnCloseClicked()
        {
            Show(false);
        }
        #endregion
        #region Function Custom

        /// <summary>
        /// Returns the first inactive pooled row after activating it; when all are in use, a new
        /// clone is added, so the pool only grows. Because Instantiate with a parent appends the
        /// clone as the last child, pool order matches row order on screen.
        /// </summary>
        private GameObject GetGameObjectItem()
        {
            foreach (GameObject o in itemPools)
            {
                if (!o.activeSelf)
                {
                    o.SetActive(true);
                    return o;
                }
            }
            GameObject go = Instantiate(itemTemp, listContent);
            itemPools.Add(go);
            go.SetActive(true);
            return go;
        }

        private void Response_MBS3(params object[] param)
        {
            GameProtocol.MBS.BigSmallHistory[] histories = (GameProtocol.MBS.BigSmallHistory[]) param;

            // Freeing every row first makes each reply replace the old list. With 25 records, the
            // 20 pooled rows are reused and 5 clones are added, leaving 25 in the pool.
            for (int i = 0; i < listContent.childCount; i++)
            {
                listContent.GetChild(i).gameObject.SetActive(false);
            }
            
            foreach (GameProtocol.MBS.BigSmallHistory history in histories)
            {
                GameObject itemObject = GetGameObjectItem();
                // Each row must carry TrenDuoiItemHistoryScript to receive its record.
                itemObject.GetComponent<TrenDuoiItemHistoryScript>().SetData(history);
            }
        }
        #endregion
        /// <summary>
        /// Show popup
        /// </summary>
        /// <param name="show"></param>
        #region Function Custom
        /// Hiển thị Popup
        /// Show popup
        public void Show(bool show)
        {
            imgBackground.DOKill();
            cgContainer.DOKill();
            container.DOKill();
            if (show)
            {
                background.gameObject.SetActive(true);
                container.gameObject.SetActive(true);
                cgContainer.alpha = 0;
                imgBackground.DOFade(0.5f, TIME_SHOW_UP);
                cgContainer.DOFade(1, TIME_SHOW_UP);
                // The list is requested only after the open tween completes, so every full opening
                // fetches it again; closing during the grow kills this tween and no request is
                // sent.
                container.DOScale(Vector3.one, TIME_SHOW_UP).SetEase(Ease.OutBack).OnComplete(() =>
                {
                    if (Controller != null)
                    {
                        Controller.OnHandleUIEvent("RequestList_MBS3");
                    }
                });
            }
            else
            {
                imgBackground.DOFade(0, TIME_SHOW_UP);
                cgContainer.DOFade(0, TIME_SHOW_UP);
                container.DOScale(Vector3.zero, TIME_SHOW_UP).SetEase(Ease.InSine).OnComplete(() =>
                {
                    background.gameObject.SetActive(false);
                    container.gameObject.SetActive(false);
                });
            }
        }
        #endregion
    }
}
