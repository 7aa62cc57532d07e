/*
 * Keeps one reachable owner for the wheel popup and creates the popup from a prefab on first use.
 */
using UnityEngine;
using UnityEngine.Events;
using AssetBundles;

namespace BrareVo.Home.Wheel
{
	public class SpinWheelInitializer : MonoBehaviour {

		/// <summary>
		/// Set by the first instance to wake; later instances leave it unchanged.
		/// </summary>
		public static SpinWheelInitializer Instance;
		public GameObject alertSpin;
		private SpinWheel view;
		void Awake(){
			if (Instance == null) {
				Instance = this;
			}
		}

		public void ShowPopup()
		{
			// After closing, the popup destroys its own object, and Unity then reports the
			// destroyed reference as null, so the next call reloads the prefab.
			if (view != null) {
				view.ShowPopup(true);
			} else {

				// The loaded panel is parented here, reset to unit scale at the local origin, and
				// opened from the callback.
				LoadAssetBundle.LoadPrefab (TagAssetBundle.Tag_Prefab.TAG_PREFAB_HOME, "PanelWheel", (GameObject go) => {
				
					go.transform.SetParent(transform);
					go.transform.localScale = Vector3.one;
					go.transform.localPosition = Vector3.zero;
					go.name = "PanelWheel";
					view = go.GetComponent<SpinWheel>();
					if (view != null)
					{
						view.ShowPopup(true);
					}
				});

				if (view != null)
				{
					view.ShowPopup(true);
				}
			}
		}
		public void HidePopup()
		{
			if (view != null) {
				view.ShowPopup(false);
			}
		}
		public void EnableAlertImg(bool isEnable ){
			if (alertSpin != null) {
				alertSpin.SetActive (isEnable);
			}
		}
	}
}
