/*
 * Drives the settings popup. The sound and music buttons flip the global flags in
 * AppConfig.ClientConfig.Sound and swap the on and off icons. The policy button opens a policy
 * popup made on first use, and the backdrop button closes the panel. Show syncs the icons from the
 * flags each time it opens, so changes made elsewhere appear, and it opens and closes with a 0.2
 * second scale tween.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Utilities.Custom;
using BrareVo.Lobby.Policy;
using DG.Tweening;

namespace BrareVo.Home.View {
	public class SettingView : MonoBehaviour {
		public Button btnMusic;
		public Button btnSound;
		public Button btnPolicy;
		public Button btnBgHide;
		public GameObject soundOnObj;
		public GameObject soundOffObj;
		public GameObject musicOnObj;
		public GameObject musicOffObj;
		public Transform container;
		public Transform popupPolicyParent;
		public GameObject popupPolicy;
		PopupPolicy view;

		void Start ()
		{
			if (btnMusic) {
				btnMusic.onClick.AddListener (ToggleMusicSetting);
			}
			
			if (btnSound) {
				btnSound.onClick.AddListener (ToggleSoundSetting);
			}

			if (btnPolicy) {
				btnPolicy.onClick.AddListener (OnPolicyBtnClick);
			}

			if (btnBgHide) {
				btnBgHide.GetComponent<Button> ().onClick.AddListener (() => {
					Show (false);
				});
			}
		}

		public void Show(bool show)
		{
			if (show) {
				bool soundIsOn = AppConfig.ClientConfig.Sound.ENABLE;
				soundOnObj.SetActive (soundIsOn);
				soundOffObj.SetActive (!soundIsOn);
				
				bool musicIsOn = AppConfig.ClientConfig.Sound.ENABLE_BGSOUND;
				musicOnObj.SetActive (musicIsOn);
				musicOffObj.SetActive (!musicIsOn);

				btnBgHide.gameObject.SetActive (true);
				container.gameObject.SetActive (true);
				container.transform.localScale = Vector3.zero;
				container.DOScale (Vector3.one, 0.2f).OnComplete (delegate() {
				});	
			} else {
				// Both objects are deactivated only when the shrink tween completes, so the
				// closing animation stays visible.
				container.DOScale (Vector3.zero, 0.2f).OnComplete (delegate() {
					btnBgHide.gameObject.SetActive (false);
					container.gameObject.SetActive (false);
				});
			}
		}

		public void ToggleSoundSetting()
		{
			// Icons are set from the flag after the flip, so the pair shows the new state, with
			// one icon active and the other not.
			AppConfig.ClientConfig.Sound.ENABLE = !AppConfig.ClientConfig.Sound.ENABLE;
			soundOnObj.SetActive (AppConfig.ClientConfig.Sound.ENABLE);
			soundOffObj.SetActive (!AppConfig.ClientConfig.Sound.ENABLE);
		}

		public void ToggleMusicSetting()
		{
			AppConfig.ClientConfig.Sound.ENABLE_BGSOUND = !AppConfig.ClientConfig.Sound.ENABLE_BGSOUND;
			musicOnObj.SetActive (AppConfig.ClientConfig.Sound.ENABLE_BGSOUND);
			musicOffObj.SetActive (!AppConfig.ClientConfig.Sound.ENABLE_BGSOUND);
		}

		public void OnPolicyBtnClick()
		{
			if (view == null) {
				// The popup is placed under popupPolicyParent, keeping local coordinates, and
				// cached so later clicks reuse it.
				GameObject obj = (GameObject)Instantiate (popupPolicy, popupPolicyParent, false);
				view = obj.GetComponent<PopupPolicy> ();
				if (view != null) {
					view.ShowPopup (true);
				}
			} else {
				view.ShowPopup (true);
			}
		}
	}
}
