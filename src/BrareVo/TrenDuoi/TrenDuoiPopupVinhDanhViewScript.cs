/*
 * Shows a leaderboard popup whose rows are reused from a pool. InitGameScriptInStart hides the
 * first child of listContent as the row template and creates 20 inactive copies. Show(true)
 * animates the popup in and then asks the controller for data with "RequestList_SLT4".
 * Response_ListSLT4 hides every row, then activates and fills one pooled row per entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CoreBase;
using Interface;

namespace BrareVo.TrenDuoi
{
    public class TrenDuoiPopupVinhDanhViewScript : ViewScript
    {
        [SerializeField] Button btnClose;
        [SerializeField] Transform background;
        [SerializeField] Transform container;
        [SerializeField] Transform listContent;

        CanvasGroup cgContainer;
        Image imgBackground;
        GameObject itemTemp;
        float TIME_SHOW_UP = 0.35f;
        /// <summary>
        /// Pooled row copies; the template itself is never added, so it is never handed out and
        /// stays hidden.
        /// </summary>
        List<GameObject> itemPools = new List<GameObject>();
        protected override IController CreateController()
        {
            return new PopupVinhDanhController(this, "MINI_TAIXIU");
        }

        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();
            AddButtonListener();
            container.localScale = Vector3.zero;
            cgContainer = container.GetComponent<CanvasGroup>();
            imgBackground = background.GetComponent<Image>();
            // The template must be the first child of listContent; copies made from it while it is
            // inactive start inactive.
            itemTemp = listContent.GetChild(0).gameObject;
            itemTemp.gameObject.SetActive(false);
            itemTemp.SetActive(false);
            for (int i = 0; i < 20; i++)
            {
                var item = Instantiate(itemTemp, listContent);
                itemPools.Add(item);
            }
            RegisterUpdateEvent(Response_ListSLT4);
        }
        /// <summary>
        /// Returns the first inactive pooled row after activating it. When every row is in use, a
        /// new copy is created and added, so the pool grows past 20 as needed.
        /// </summary>
        GameObject GetGameObjectItem()
        {
            foreach (var item in itemPools)
            {
                if (!item.activeSelf)
                {
                    item.SetActive(true);
                    return item;
                }
            }
            var result = Instantiate(itemTemp, listContent);
            itemPools.Add(result);
            result.SetActive(true);
            return result;
        }
        void AddButtonListener()
        {
            if (btnClose)
            {
                btnClose.onClick.AddListener(BtnCloseClicked);
            }
        }
        void BtnCloseClicked()
        {
            Show(false);
        }
        void OnEnable()
        {
        }
        /// <summary>
        /// Same animation order as TrenDuoiPopupSoiCauViewScript.Show: tweens are killed first, the
        /// data request goes out only after the scale-in completes, and both objects are
        /// deactivated only after the scale-out ends.
        /// </summary>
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
                container.DOScale(Vector3.one, TIME_SHOW_UP).SetEase(Ease.OutBack).OnComplete(() =>
                {
                    if (Controller != null)
                    {
                        Controller.OnHandleUIEvent("RequestList_SLT4");
                    }
                });
            }
            else
            {
                imgBackground.DOFade(0f, TIME_SHOW_UP);
                cgContainer.DOFade(0f, TIME_SHOW_UP);
                container.DOScale(Vector3.zero, TIME_SHOW_UP).SetEase(Ease.InBack).OnComplete(() =>
                {
                    background.gameObject.SetActive(false);
                    container.gameObject.SetActive(false);
                });
            }
        }
        void Response_ListSLT4(params object[] param)
        {
            // The params array itself is cast, so this succeeds only when the argument array's
            // runtime type is a TopGame array, not when a TopGame array arrives as a single
            // element.
            var data = (GameProtocol.SLT.TopGame[])(object)param;
            // Hiding every child returns all rows to the pool, so GetGameObjectItem hands them out
            // again starting from the first.
            for (int i = 0; i < listContent.childCount; i++)
            {
                listContent.GetChild(i).gameObject.SetActive(false);
            }
            for (int i = 0; i < data.Length; i++)
            {
                GameObject item = GetGameObjectItem();
                // i is passed as the entry's position in the reply.
                item.GetComponent<ItemVinhDanhScript>().SetData(data[i], i);
            }
        }
    }
}
