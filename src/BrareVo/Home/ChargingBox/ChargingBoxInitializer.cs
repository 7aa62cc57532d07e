/*
 * Loads the charging box popup prefab from the home asset bundle on demand and forwards show and
 * open-tab requests to its view. Each public method uses the cached view if there is one.
 * Otherwise it loads the prefab, parents it under this object with unit scale and zero local
 * position, caches its ChargingBoxViewScript and makes the same call on it. The view destroys its
 * own game object when hidden, so the cached reference then compares equal to null and the next
 * request loads the prefab again.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

using AssetBundles;


namespace BrareVo.Home.ChargingBox
{
	public class ChargingBoxInitializer : MonoBehaviour
	{
		/// <summary>
		/// Set by the first instance to wake; later instances leave it pointing at the first one.
		/// </summary>
		public static ChargingBoxInitializer Instance;

		/// <summary>
		/// Cached view of the loaded popup. It stays null until the prefab callback runs, and reads
		/// as null again once the popup object is destroyed.
		/// </summary>
		private ChargingBoxViewScript view;

		private void Awake()
		{
			if (Instance == null)
			{
				Instance = this;
			}
		}

		/// <summary>
		/// Hiding does nothing when no view is loaded, so a hide request never triggers a prefab
		/// load.
		/// </summary>
		public void ShowPopup(bool isShow = true)
		{
			if (isShow)
			{
				if(view != null){
					view.ShowPopup(true);
				}else{
					LoadAssetBundle.LoadPrefab(TagAssetBundle.Tag_Prefab.TAG_PREFAB_HOME, "ChargingBoxPopup", (GameObject go) => {
						go.transform.SetParent(this.transform);
						go.transform.localScale = Vector3.one;
						go.transform.localPosition = Vector3.zero;
						go.name = "ChargingBoxPopup";

						view = go.GetComponent<ChargingBoxViewScript> ();
						if(view != null){
							view.ShowPopup(true);
						}
					});
				}


			}
			else
			{
				if(view != null){
					view.ShowPopup(false);
				}
			}
		}

		public void ShowPopupAndOpenAgency()
		{
			if(view != null){
				view.ShowPopupAndOpenAgency();
			}else{
				LoadAssetBundle.LoadPrefab(TagAssetBundle.Tag_Prefab.TAG_PREFAB_HOME, "ChargingBoxPopup", (GameObject go) => {
					go.transform.SetParent(this.transform);
					go.transform.localScale = Vector3.one;
					go.transform.localPosition = Vector3.zero;
					go.name = "ChargingBoxPopup";

					view = go.GetComponent<ChargingBoxViewScript> ();
					if(view != null){
						view.ShowPopupAndOpenAgency();
					}
				});
			}
		}

		public void ShowPopupAndOpenExchange()
		{
			if(view != null){
				view.ShowPopupAndOpenExchange();
			}else{
				LoadAssetBundle.LoadPrefab(TagAssetBundle.Tag_Prefab.TAG_PREFAB_HOME, "ChargingBoxPopup", (GameObject go) => {
					go.transform.SetParent(this.transform);
					go.transform.localScale = Vector3.one;
					go.transform.localPosition = Vector3.zero;
					go.name = "ChargingBoxPopup";

					view = go.GetComponent<ChargingBoxViewScript> ();
					if(view != null){
						view.ShowPopupAndOpenExchange();
					}
				});
			}
		}

		public void ShowPopupAndOpenTransfer()
		{
			if(view != null){
				view.ShowPopupAndOpenTransfer();
			}else{
				LoadAssetBundle.LoadPrefab(TagAssetBundle.Tag_Prefab.TAG_PREFAB_HOME, "ChargingBoxPopup", (GameObject go) => {
					go.transform.SetParent(this.transform);
					go.transform.localScale = Vector3.one;
					go.transform.localPosition = Vector3.zero;
					go.name = "ChargingBoxPopup";

					view = go.GetComponent<ChargingBoxViewScript> ();
					if(view != null){
						view.ShowPopupAndOpenTransfer();
					}
				});
			}
		}

		public void ShowPopupAndOpenEpicCards()
		{
			if(view != null){
				view.ShowPopupAndOpenEpicCards();
			}else{
				LoadAssetBundle.LoadPrefab(TagAssetBundle.Tag_Prefab.TAG_PREFAB_HOME, "ChargingBoxPopup", (GameObject go) => {
					go.transform.SetParent(this.transform);
					go.transform.localScale = Vector3.one;
					go.transform.localPosition = Vector3.zero;
					go.name = "ChargingBoxPopup";

					view = go.GetComponent<ChargingBoxViewScript> ();
					if(view != null){
						view.ShowPopupAndOpenEpicCards();
					}
				});
			}
		}
	}
}
