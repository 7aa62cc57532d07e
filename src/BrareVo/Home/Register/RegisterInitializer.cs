/*
 * Creates the register popup on first use and forwards later calls to it. The first instance to
 * wake becomes the static Instance. Both public methods either call the cached RegisterViewScript
 * or load the "PopupRegister" prefab from the home asset bundle. A loaded prefab is attached under
 * this object with unit scale and zero offset, its view is cached, and the same call is then made
 * from the load callback.
 */
using UnityEngine;
using AssetBundles;

namespace BrareVo.Home.Register {
	public class RegisterInitializer : MonoBehaviour {
		public static RegisterInitializer Instance;
		RegisterViewScript view;
		void Awake ()
		{
			if (Instance == null) {
				Instance = this;
			}
		}

		public void ShowPopup (bool isShow)
		{
			if (view != null) {
				view.ShowPopup (isShow);
			} else {
				LoadAssetBundle.LoadPrefab (TagAssetBundle.Tag_Prefab.TAG_PREFAB_HOME, "PopupRegister", (GameObject go) => {
					go.transform.SetParent (transform);
					go.transform.localScale = Vector3.one;
					go.transform.localPosition = Vector3.zero;
					go.name = "PopupRegister";
					view = go.GetComponent<RegisterViewScript> ();
					if (view != null) {
						view.ShowPopup (isShow);
					}
				});
				// The load callback is what sets view, so this check only acts if that has
				// happened by the time LoadPrefab returns.
				if (view != null) {
					view.ShowPopup (isShow);
				}
			}
		}

        public void ShowCaptchaImage(string url)
        {
            if (view != null)
            {
                view.ShowCaptchaImage(url);
            }
            else
            {
                LoadAssetBundle.LoadPrefab(TagAssetBundle.Tag_Prefab.TAG_PREFAB_HOME, "PopupRegister", (GameObject go) => {
                    go.transform.SetParent(transform);
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                    go.name = "PopupRegister";
                    view = go.GetComponent<RegisterViewScript>();
                    if (view != null)
                    {
                        view.ShowCaptchaImage(url);
                    }
                });
                if (view != null)
                {
                    view.ShowCaptchaImage(url);
                }
            }
        }
    }
}
