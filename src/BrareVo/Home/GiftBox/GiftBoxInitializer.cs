/*
 * Loads the gift box popup prefab from the home asset bundle, parents it under this object at unit
 * scale and zero position, and keeps its view script for showing and hiding. Only the first
 * instance becomes the static Instance.
 */
using UnityEngine;
using AssetBundles;
using UnityEngine.Events;
using Utilities.Custom;

namespace BrareVo.Home.GiftBox
{
	public class GiftBoxInitializer : MonoBehaviour
	{
		public static GiftBoxInitializer Instance;
		GiftBoxViewScript view;

		void Awake()
		{
			if (Instance == null)
				Instance = this;
		}

		public void LoadInBackground()
		{
			LoadAssetBundle.LoadPrefab(AssetBundles.TagAssetBundle.Tag_Prefab.TAG_PREFAB_HOME, "GiftBoxPopup",
				(GameObject go) => {
					go.transform.SetParent(transform);
					go.transform.localScale = Vector3.one;
					go.transform.localPosition = Vector3.zero;
					go.name = "GiftBoxPopup";

					view = go.GetComponent<GiftBoxViewScript>();
				});
		}

		/// <summary>
		/// Hiding destroys the view's GameObject, and Unity's null check then treats view as null.
		/// So the next show loads the prefab again and shows it only once loading finishes. Hiding
		/// when there is no view does nothing.
		/// </summary>
		public void ShowPopup(bool isShow)
		{
			if (isShow)
			{
				if (view != null)
				{
					view.ShowPopup(true);
				} else {
					LoadAssetBundle.LoadPrefab(AssetBundles.TagAssetBundle.Tag_Prefab.TAG_PREFAB_HOME, "GiftBoxPopup",
						(GameObject go) => {
							go.transform.SetParent(transform);
							go.transform.localScale = Vector3.one;
							go.transform.localPosition = Vector3.zero;
							go.name = "GiftBoxPopup";

							view = go.GetComponent<GiftBoxViewScript>();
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
