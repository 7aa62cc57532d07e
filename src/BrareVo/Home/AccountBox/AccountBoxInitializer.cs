/*
 * Keeps one loaded copy of the account popup prefab under this object and forwards show requests
 * to its AccountBoxViewScript. The first instance to run Awake becomes the static Instance. Each
 * show method uses the stored view when it exists. Otherwise it loads the prefab from the home
 * asset bundle, parents and resets it here, stores the view, and performs the requested action
 * inside the load callback. LoadInBackground does the same load ahead of time without showing
 * anything.
 */
using UnityEngine;

namespace BrareVo.Home.AccountBox
{
    public class AccountBoxInitializer : MonoBehaviour
    {
        /// <summary>
        /// Set by the first instance to run Awake; later instances leave it pointing at the first.
        /// </summary>
        public static AccountBoxInitializer Instance = null;
        /// <summary>
        /// Null until a prefab load completes. It also stays null if the loaded object lacks
        /// AccountBoxViewScript, and the next show call then loads the prefab again.
        /// </summary>
        private AccountBoxViewScript view;

        private void Awake()
        {
            if (Instance == null)
                Instance = this;
        }

        public void LoadInBackground()
        {
            // The object is parented first, and scale and position are reset afterwards. This
            // places the popup at this object's origin at unit scale, whatever transform the
            // prefab was saved with.
            LoadAssetBundle.LoadPrefab(AssetBundles.TagAssetBundle.Tag_Prefab.TAG_PREFAB_HOME, "AccountBoxPopup", go =>
            {
                go.transform.SetParent(transform);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                go.name = "AccountBoxPopup";
                view = go.GetComponent<AccountBoxViewScript>();
            }, null);
        }

        public void ShowPopup(bool isShow)
        {
            if (isShow)
            {
                // Reuses the loaded view. The else branch loads the prefab and shows it only once
                // loading finishes.
                if (view != null)
                {
                    view.ShowPopup(true);
                }
                else
                {
                    LoadAssetBundle.LoadPrefab(AssetBundles.TagAssetBundle.Tag_Prefab.TAG_PREFAB_HOME, "AccountBoxPopup",
                        go =>
                        {
                            go.transform.SetParent(transform);
                            go.transform.localScale = Vector3.one;
                            go.transform.localPosition = Vector3.zero;
                            go.name = "AccountBoxPopup";
                            view = go.GetComponent<AccountBoxViewScript>();
                            // Guards against a prefab without the view component. In that case
                            // nothing is shown and view stays null.
                            if (view != null)
                            {
                                view.ShowPopup(true);
                            }
                        }, null);
                }
            }
            else
            {
                // Hiding does nothing when the popup has not been loaded, and it never triggers a
                // load.
                if(view != null)
                    view.ShowPopup(false);
            }
        }

        /// <summary>
        /// Follows the same load-or-reuse pattern as ShowPopup(true), but opens the safebox
        /// section.
        /// </summary>
        public void ShowPopupAndOpenSafebox()
        {
            if (view != null)
            {
                view.ShowPopupAndOpenSafebox();
            }
            else
            {
                LoadAssetBundle.LoadPrefab(AssetBundles.TagAssetBundle.Tag_Prefab.TAG_PREFAB_HOME, "AccountBoxPopup",
                    go =>
                    {
                        go.transform.SetParent(transform);
                        go.transform.localScale = Vector3.one;
                        go.transform.localPosition = Vector3.zero;
                        go.name = "AccountBoxPopup";
                        view = go.GetComponent<AccountBoxViewScript>();
                        if (view != null)
                        {
                            view.ShowPopupAndOpenSafebox();
                        }
                    }, null);
            }
        }

        /// <summary>
        /// Follows the same load-or-reuse pattern, but opens the secure tab.
        /// </summary>
        public void ShowPopupAndOpenSecureTab()
        {
            if (view != null)
            {
                view.ShowPopupAndOpenSecureTab();
            }
            else
            {
                LoadAssetBundle.LoadPrefab(AssetBundles.TagAssetBundle.Tag_Prefab.TAG_PREFAB_HOME, "AccountBoxPopup",
                    go =>
                    {
                        go.transform.SetParent(transform);
                        go.transform.localScale = Vector3.one;
                        go.transform.localPosition = Vector3.zero;
                        go.name = "AccountBoxPopup";
                        view = go.GetComponent<AccountBoxViewScript>();
                        if (view != null)
                        {
                            view.ShowPopupAndOpenSecureTab();
                        }
                    }, null);
            }
        }

        /// <summary>
        /// Follows the same load-or-reuse pattern, but opens the history tab.
        /// </summary>
        public void ShowPopupAndOpenHistoryTab()
        {
            if (view != null)
            {
                view.ShowPopupAndOpenHistoryTab();
            }
            else
            {
                LoadAssetBundle.LoadPrefab(AssetBundles.TagAssetBundle.Tag_Prefab.TAG_PREFAB_HOME, "AccountBoxPopup",
                    go =>
                    {
                        go.transform.SetParent(transform);
                        go.transform.localScale = Vector3.one;
                        go.transform.localPosition = Vector3.zero;
                        go.name = "AccountBoxPopup";
                        view = go.GetComponent<AccountBoxViewScript>();
                        if (view != null)
                        {
                            view.ShowPopupAndOpenHistoryTab();
                        }
                    }, null);
            }
        }
    }
}
