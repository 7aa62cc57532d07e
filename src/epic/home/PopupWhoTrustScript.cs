/*
 * A paged popup listing who trusts the player. Create loads the prefab from an asset bundle once,
 * using static flags. After that it reuses the instance stored in Static.Instance. Each time the
 * popup starts showing, it resets to page 1 and asks the controller for that page. Responses
 * rebuild the pooled rows and the page label. The Next and Prev buttons change curPage and request
 * again. An empty page marks the last page.
 */
using GameProtocol.TAC;
using UnityEngine;
using epic.common;
using UnityEngine.UI;
using GameProtocol.ACC;
namespace epic.home
{
    public class PopupWhoTrustScript : PopupViewScript
    {
        [SerializeField, Header("Container")]
        private ObjectPool objectPool;

        [SerializeField]
        private Button btnNext;
        [SerializeField]
        private Button btnPrev;
        [SerializeField]
        private Text textCurPage;

        /// <summary>
        /// These flags are static, so they are shared by every call to Create. initing blocks a
        /// second load while one is still pending. inited switches Create to the reuse path.
        /// </summary>
        private static bool inited = false;
        private static bool initing = false;

        private PopupWhoTrustController controller;
        /// <summary>
        /// A value of -1 means the last page is not known yet. It is set to the page number of the
        /// first empty response.
        /// </summary>
        private int maxPage = -1;
        private int curPage = 1;

        public static void Create()
        {
            if (!inited)
            {
                if (initing || inited) return;
                initing = true;
                Static.Instance.ShowLoading(true, 30);
                LoadAssetBundle.LoadPrefab(AssetBundles.TagAssetBundle.Tag_Prefab.TAG_PREFAB_HOME, "PopupWhoTrust", (GameObject go) =>
                {
                    // initing is cleared even when loading fails, so a later Create can try again.
                    initing = false;
                    Static.Instance.ShowLoading(false, 30);
                    if (go != null)
                    {
                        inited = true;
                        go.transform.SetParent(epic.common.Static.Instance.tfPopupFeatures);
                        go.transform.localScale = Vector3.one;
                        go.transform.localPosition = Vector3.zero;
                        Static.Instance.popupWhoTrust = go.GetComponent<PopupWhoTrustScript>();
                        Static.Instance.popupWhoTrust.Show();
                    }
                }
                );
            }
            else
            {
                // Moving the popup to the last sibling makes uGUI draw it above the other popups
                // under tfPopupFeatures.
                epic.common.Static.Instance.popupWhoTrust.transform.SetSiblingIndex(epic.common.Static.Instance.tfPopupFeatures.childCount - 1);
                Static.Instance.popupWhoTrust.Show();
            }
        }

        protected override Interface.IController CreateController()
        {
            // The controller is created lazily here or in Show, whichever runs first. The same
            // instance is reused after that.
            if (controller == null)
                controller = new PopupWhoTrustController(this);
            return controller;
        }

        protected override void DestroyGameScript()
        {
            base.DestroyGameScript();
        }

        protected override void InitGameScriptInAwake()
        {
            base.InitGameScriptInAwake();

            objectPool.Init();
            textCurPage.text = string.Format("{0}", curPage);

            btnNext.onClick.AddListener(BtnNextClicked);
            btnPrev.onClick.AddListener(BtnPrevClicked);
        }

        public override void OnShowed()
        {
            base.OnShowed();
        }

        public override void OnStartShow()
        {
            base.OnStartShow();
            // Each opening starts over at page 1 and clears any known last page.
            Reset();
            controller.Request_ListWhoTrushACC11(curPage);
        }

        public override void OnDismissed()
        {
            base.OnDismissed();
        }

        public override void Show(Effect showEffect = Effect.FULL)
        {
            if (controller == null)
                controller = new PopupWhoTrustController(this);
            base.Show(showEffect);
        }

        public void OnUpdateListWhoTrust(ACC11_Response response)
        {
            objectPool.Reset();

            foreach (var item in response.Histories)
            {
                var go = objectPool.Get();
                go.GetComponent<ItemWhoTrust>().SetData(item);
            }
            // The page number is taken from the response, not from the local counter.
            curPage = response.Page;
            textCurPage.text = string.Format("{0}", curPage);

            // Example: with curPage 3 and maxPage -1, Next requests page 4. If page 4 comes back
            // empty, maxPage becomes 4 and Next stops working. Prev still goes back to page 3.
            if (response.Histories.Length == 0)
            {
                maxPage = curPage;
            }
        }


        private void Reset()
        {
            objectPool.Reset();
            curPage = 1;
            maxPage = -1;
            textCurPage.text = string.Format("{0}", curPage);
        }

        private void BtnNextClicked()
        {
            Debug.Log("BtnNextClicked");
            // Next is allowed while the last page is unknown or the current page is below it.
            if (maxPage < 0 || curPage < maxPage)
            {
                // The rows are cleared and the label is updated before the reply arrives, so the
                // old page does not stay on screen.
                objectPool.Reset();
                curPage++;
                controller.Request_ListWhoTrushACC11(curPage);
                textCurPage.text = string.Format("{0}", curPage);
            }


        }

        private void BtnPrevClicked()
        {
            // The page number never goes below 1.
            if (curPage > 1)
            {
                objectPool.Reset();
                curPage--;
                controller.Request_ListWhoTrushACC11(curPage);
                textCurPage.text = string.Format("{0}", curPage);
            }
        }


    }
}
