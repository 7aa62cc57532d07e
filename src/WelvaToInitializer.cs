/*
 * Loads the promo popup prefab from an asset bundle on the first ShowPopup, places it under this
 * object and keeps its WelvaToScript for reuse. The first load also starts the image download and
 * hooks the button to open the link; later calls only show the cached view again.
 */
using AssetBundles;
using UnityEngine;
using UnityEngine.UI;

public class WelvaToInitializer : MonoBehaviour
{
    /// <summary>
    /// Only the first instance to wake is stored; later ones leave it unchanged.
    /// </summary>
    public static WelvaToInitializer Instance;

    private WelvaToScript view;

    private void Awake()
    {
        if (Instance == null)
            Instance = this;
    }

    public void ShowPopup(string welvaToImg, string welvaToURL)
    {
        if (view != null)
        {
            // A reused view keeps the image and link from the first load; the new arguments are
            // not applied.
            view.ShowPopup(true);
        }
        else
        {
            LoadAssetBundle.LoadPrefab(TagAssetBundle.Tag_Prefab.TAG_PREFAB_HOME, "WelvaToPopup",
                (GameObject go) =>
                {
                    go.transform.SetParent(this.transform);
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                    go.name = "WelvaToPopup";

                    view = go.GetComponent<WelvaToScript>();
                    // If the prefab lacks WelvaToScript, view stays null and the next call loads it
                    // again.
                    if (view != null)
                    {
                        view.ShowPopup(true);
                        StartCoroutine(view.LoadWelvaToImg(welvaToImg));
                        // The listener keeps the URL from the first load.
                        view.btnWelvaTo.onClick.AddListener(() => OnWelvaToBtnClick(welvaToURL));
                    }
                }, null

            );

        }
    }

    void OnWelvaToBtnClick(string welvaToURL)
    {
        // A null or empty URL makes the click do nothing.
        if (!string.IsNullOrEmpty(welvaToURL))
        {
            // Calls the hosting page's JavaScript window.open, with "_blank" to open a new window
            // or tab.
            Application.ExternalCall("window.open", welvaToURL, "_blank");
        }
    }

    public void HidePopup()
    {
        if (view != null)
            view.ShowPopup(false);
    }

}
