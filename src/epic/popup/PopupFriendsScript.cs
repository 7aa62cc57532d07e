/*
 * Runs a paged friends popup with three tabs: a friend list, a search list and incoming requests.
 * Create loads the prefab once from an asset bundle and registers it on Static.Instance; later
 * calls only bring it to the front and show it again. Tab clicks and page buttons update tab and
 * curPage, and then LoadData asks PopupFriendsController for that page. The controller later calls
 * one of the OnResponse_ methods, which refills the matching object pool with ItemWhoTrust rows.
 * The same handler records the page that was returned and marks the last page when a page comes
 * back empty.
 */
using UnityEngine;
using UnityEngine.UI;
using Interface;
using epic.common;
using epic.popup;
using Broadcast;

namespace epic.popup
{
    public class PopupFriendsScript : PopupViewScript
    {
        /// <summary>
        /// Created on first need by CreateController or Show, then reused, so every request and
        /// response for this popup goes through one controller.
        /// </summary>
        private PopupFriendsController controller;

        /// <summary>
        /// These strings are compared with the GameObject names of the children of tfTabs, so a tab
        /// only loads data if its child is named exactly one of them.
        /// </summary>
        public static readonly string TAB_NAME_FIND_FRIENDS = "find friends";
        public static readonly string TAB_NAME_FRIENDS = "friends";
        public static readonly string TAB_NAME_FRIEND_REQUESTS = "friend requests";

        [Header("Container")]
        [SerializeField]
        Transform tfTabs;
        [SerializeField]
        Transform tfTabContents;
        [SerializeField]
        epic.common.ObjectPool objectPoolFriends;
        [SerializeField]
        epic.common.ObjectPool objectPoolFindFriends;
        [SerializeField]
        epic.common.ObjectPool objectPoolFriendRequests;
        [SerializeField]
        Text textCurPage;
        [SerializeField]
        Button btnNext;
        [SerializeField]
        Button btnPrev;

        [Header("Sprite")]
        [SerializeField]
        Sprite sprTabSelected;
        [SerializeField]
        Sprite sprTabNormal;

        /// <summary>
        /// The tab, the current page and the known last page are reset together by OnChangeTab;
        /// maxPage stays -1 until an empty page is seen.
        /// </summary>
        string tab = TAB_NAME_FRIENDS;
        int curPage = 1;
        int maxPage = -1;

        /// <summary>
        /// These flags are static, so they are shared by the whole app: the popup is built at most
        /// once and reused through Static.Instance.popupFriends.
        /// </summary>
        static bool inited = false;
        static bool initing = false;
        public static void Create()
        {
            // On the first call the prefab is loaded asynchronously, and initing blocks repeat
            // calls until the callback runs.
            if (inited == false)
            {
                if (initing || inited)
                    return;

                initing = true;

                Static.Instance.ShowLoading(true, 30f);

                LoadAssetBundle.LoadPrefab(AssetBundles.TagAssetBundle.Tag_Prefab.TAG_PREFAB_HOME, "PopupFriends", delegate (GameObject go)
                {
                    // initing is cleared even when go is null, so a failed load can be retried. The
                    // loading indicator is hidden on that path too.
                    initing = false;
                    Static.Instance.ShowLoading(false, 30f);

                    if (go != null)
                    {
                        inited = true;

                        // Parenting under tfPopupFeatures and resetting the scale and position
                        // keeps the prefab at the size and place it has inside the popup layer.
                        go.transform.SetParent(Static.Instance.tfPopupFeatures);
                        go.transform.localScale = Vector3.one;
                        go.transform.localPosition = Vector3.zero;

                        Static.Instance.popupFriends = go.GetComponent<PopupFriendsScript>();
                        Static.Instance.popupFriends.Show(Effect.FULL);

                    }
                }, null);
            }
            else
            {
                // Making the popup the last sibling draws it above the other features already open
                // under tfPopupFeatures.
                Static.Instance.popupFriends.transform.SetSiblingIndex(Static.Instance.tfPopupFeatures.childCount - 1);
                Static.Instance.popupFriends.Show(Effect.FULL);
            }

        }

        protected override IController CreateController()
        {
            if (controller == null)
            {
                controller = new PopupFriendsController(this);
            }
            return controller;
        }

        protected override void InitGameScriptInAwake()
        {
            base.InitGameScriptInAwake();

            // One listener is added per tab child, and tf is declared inside the loop, so each
            // closure keeps its own child and sets tab to that child's name.
            for (int i = 0; i < tfTabs.childCount; i++)
            {
                Transform tf = tfTabs.GetChild(i);
                tf.GetComponent<Button>().onClick.AddListener(() =>
                {
                    tab = tf.name;
                    OnChangeTab();
                    LoadData();
                });
            }
            // The pools are initialised once here; after that they are only Reset and reused.
            objectPoolFriends.Init();
            objectPoolFindFriends.Init();
            objectPoolFriendRequests.Init();

            btnNext.onClick.AddListener(BtnNextClicked);
            btnPrev.onClick.AddListener(BtnPrevClicked);
        }

        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();

        }

        /// <summary>
        /// Makes sure a controller exists before the base show runs, because OnStartShow calls
        /// LoadData, which sends its request through the controller.
        /// </summary>
        public override void Show(Effect showEffect = Effect.FULL)
        {
            if (controller == null)
            {
                controller = new PopupFriendsController(this);
            }

            base.Show(showEffect);
        }

        public override void OnStartShow()
        {
            base.OnStartShow();

            // Mặc định lần nào mở lên cũng là bạn bè
            tab = TAB_NAME_FRIENDS;

            objectPoolFriends.Reset();
            objectPoolFindFriends.Reset();
            objectPoolFriendRequests.Reset();

            // OnChangeTab must run before LoadData because it sets curPage back to 1, which is the
            // page LoadData then requests.
            OnChangeTab();
            LoadData();
        }

        public override void OnShowed()
        {
            base.OnShowed();
        }

        void OnChangeTab()
        {
            curPage = 1;
            maxPage = -1;

            for (int i = 0; i < tfTabs.childCount; i++)
            {
                Transform tf = tfTabs.GetChild(i);
                // The selected tab gets the selected sprite and white text, and every other tab
                // gets the normal sprite and dark text.
                tf.Find("Bg").GetComponent<Image>().sprite = tf.name == tab ? sprTabSelected : sprTabNormal;
                tf.Find("Text").GetComponent<Text>().color = tf.name == tab ? new Color32(255, 255, 255, 255) : new Color32(34, 30, 34, 255);
                tfTabContents.GetChild(i).gameObject.SetActive(tf.name == tab);

                // Hiển thị số lượng yêu cầu kết bạn
                
                if(tf.name == TAB_NAME_FRIEND_REQUESTS)
                {
                    Transform badge = tf.Find("Badge");
                    if(badge != null)
                    {
                        // The badge shows the request count from client config and is hidden when
                        // the count is zero or less. It is only refreshed when OnChangeTab runs.
                        badge.transform.GetChild(0).GetComponent<Text>().text = "" + AppConfig.ClientConfig.UserInfo.FRIENDS_BADGE_NUMBER;
                        badge.gameObject.SetActive(AppConfig.ClientConfig.UserInfo.FRIENDS_BADGE_NUMBER > 0);
                    }
                }
            }
        }

        /// <summary>
        /// Clears all three pools so the old rows disappear at once. The current tab then picks one
        /// request for curPage, and a tab name that matches no constant sends nothing.
        /// </summary>
        void LoadData()
        {
            objectPoolFriends.Reset();
            objectPoolFindFriends.Reset();
            objectPoolFriendRequests.Reset();

            if (tab == TAB_NAME_FIND_FRIENDS)
            {
                controller.Request_ListFindFriendsACC14(curPage);
            }
            else if (tab == TAB_NAME_FRIENDS)
            {
                controller.Request_ListFriendsACC12(curPage);
            }
            else if (tab == TAB_NAME_FRIEND_REQUESTS)
            {
                controller.Request_ListFriendRequestsACC13(curPage);
            }
        }

        public void OnResponse_ListFindFriend(GameProtocol.ACC.ACC14_Response response)
        {
            // On an error the list stays empty, because LoadData already cleared the pool, and the
            // page label keeps its old value.
            if (response.ErrorCode != 0)
                return;
            objectPoolFindFriends.Reset();

            foreach (GameProtocol.ACC.WhoTrusts itemInfo in response.Histories)
            {
                GameObject go = objectPoolFindFriends.Get();
                go.GetComponent<ItemWhoTrust>().SetData(itemInfo);
            }

            // The page number comes from the server, so the label and later Next and Prev steps
            // follow what was actually returned.
            curPage = response.Page;
            Debug.Log("Curpage: " + curPage);
            textCurPage.text = string.Format("{0}", curPage);

            // An empty page marks the end. For example, if pages 1 and 2 have rows and page 3 is
            // empty, maxPage becomes 3.
            if (response.Histories.Length == 0)
            {
                maxPage = curPage;
            }
        }

        public void OnResponse_ListFriends(GameProtocol.ACC.ACC12_Response response)
        {
            if (response.ErrorCode != 0)
                return;
            objectPoolFriends.Reset();

            foreach (GameProtocol.ACC.WhoTrusts itemInfo in response.Histories)
            {
                GameObject go = objectPoolFriends.Get();
                go.GetComponent<ItemWhoTrust>().SetData(itemInfo);
            }

            curPage = response.Page;
            textCurPage.text = string.Format("{0}", curPage);

            if (response.Histories.Length == 0)
            {
                maxPage = curPage;
            }
        }

        public void OnResponse_ListFriendRequests(GameProtocol.ACC.ACC13_Response response)
        {
            if (response.ErrorCode != 0)
                return;
            objectPoolFriendRequests.Reset();

            foreach (GameProtocol.ACC.WhoTrusts itemInfo in response.Histories)
            {
                GameObject go = objectPoolFriendRequests.Get();
                go.GetComponent<ItemWhoTrust>().SetData(itemInfo);
            }

            curPage = response.Page;
            textCurPage.text = string.Format("{0}", curPage);

            if (response.Histories.Length == 0)
            {
                maxPage = curPage;
            }
        }

        void BtnNextClicked()
        {
            Debug.Log("BtnNextClicked");
            // While maxPage is -1, Next always advances. Once maxPage is 3, Next works at page 2
            // but not at page 3, because 3 < 3 is false.
            if (maxPage < 0 || curPage < maxPage)
            {
                Debug.Log("CurPage: " + curPage);
                curPage += 1;
                textCurPage.text = string.Format("{0}", curPage);
                LoadData();
            }
        }

        void BtnPrevClicked()
        {
            // Page 1 is the floor, so Prev does nothing on the first page.
            if (curPage > 1)
            {
                curPage -= 1;
                textCurPage.text = string.Format("{0}", curPage);
                LoadData();
            }
        }
    }
}
