/*
 * Loads the gift code popup prefab from the home asset bundle under this object and keeps its view
 * script. The first instance becomes the static Instance that the gift box popup uses to open it.
 */
using UnityEngine;
using AssetBundles;
using UnityEngine.Events;
using Utilities.Custom;

namespace BrareVo.Home.GiftCode
{
	public class GiftCodePopupInitializer : MonoBehaviour
	{
		public static GiftCodePopupInitializer Instance;
		GiftCodePopupViewScript view;

		void Awake()
		{
			if (Instance == null)
				Instance = this;
		}

		public void LoadInBackground()
		{
			LoadAssetBundle.LoadPrefab(AssetBundles.TagAssetBundle.Tag_Prefab.TAG_PREFAB_HOME, "GiftCodePopup",
				(GameObject go) => {
					go.transform.SetParent(transform);
					go.transform.localScale = Vector3.one;
					go.transform.localPosition = Vector3.zero;
					go.name = "GiftCodePopup";

					view = go.GetComponent<GiftCodePopupViewScript>();
				});
		}

		/// <summary>
		/// A hide destroys the view's GameObject, so Unity's null check sees view as null
		/// afterwards. The next show then reloads the prefab and shows it only once loading
		/// completes.
		/// </summary>
		public void ShowPopup(bool isShow)
		{
			if (isShow)
			{
				if (view != null)
				{
					view.ShowPopup(true);
				} else {
					LoadAssetBundle.LoadPrefab(AssetBundles.TagAssetBundle.Tag_Prefab.TAG_PREFAB_HOME, "GiftCodePopup",
						(GameObject go) => {
							go.transform.SetParent(transform);
							go.transform.localScale = Vector3.one;
							go.transform.localPosition = Vector3.zero;
							go.name = "GiftCodePopup";

							view = go.GetComponent<GiftCodePopupViewScript>();
							if (view != null)
							{
								view.ShowPopup(true);
							}
						});
				}
			} else
			{
				if (view != null)
					view.ShowPopup(false);
			}
		}
	}
}
