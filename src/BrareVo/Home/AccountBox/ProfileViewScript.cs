/*
 * Fills the profile panel from an ACC0_Response: text fields, warning markers for missing details,
 * social links, achievement counters, the VIP tier list with its progress slider, and the avatar.
 * The avatar is loaded by coroutine and then handed to HomeScript. The content and VIP sections
 * stay hidden from Start until the first UpdateProfileWithACC0 call. The change-password,
 * update-phone and avatar buttons only forward to AccountBoxViewScript.
 */
#region Using
using UnityEngine;
using GameProtocol.ACC;
using System.Collections;
using System.Collections.Generic;
using epic.common;
using BrareVo.Home.View;
using CoUp.View;

#endregion

namespace BrareVo.Home.AccountBox
{
	public class ProfileViewScript : MonoBehaviour
	{
		[SerializeField]
		private Transform tfContent;

		[SerializeField]
		private Transform tfVip;

		public UIButton btnChangePass;
		public UIButton btnUpdatePhone;
		public UIButton btnAvatar;
		public Transform tfGridAchievements;

		public UnityEngine.UI.Text textFullName;
		public UnityEngine.UI.Text textTrust;
		public UnityEngine.UI.Text textStatus;
		public UnityEngine.UI.Text textId;
		public UnityEngine.UI.Text textDescMsg;
	
		public UnityEngine.UI.Text textGender;
		public UnityEngine.UI.Text textAge;
		public UnityEngine.UI.Text textMaritalStatus;
		public UnityEngine.UI.Text textPhone;
		public UnityEngine.UI.Text textLevel;
		public UnityEngine.UI.Text textLikes;
		public UnityEngine.UI.Text textCash;
		public UnityEngine.UI.Button btnFacebook;
		public UnityEngine.UI.Button btnTwitter;
		public UnityEngine.UI.Button btnGiftCard;
		public UnityEngine.UI.Image imageAvatar;
		public UnityEngine.UI.Image imageFlag;

		[SerializeField]
		private GameObject goGenderWarning;
		[SerializeField]
		private GameObject goAgeWarning;
		[SerializeField]
		private GameObject goMaritalWarning;
		[SerializeField]
		private GameObject goPhoneNumberWarning;
		[SerializeField]
		private GameObject goFacebookWarning;
		[SerializeField]
		private GameObject goTwitterWarning;

		private Dictionary<string, Transform> dicAchievements = new Dictionary<string, Transform>();

		public Sprite[] IconVipSprites;
		public Transform[] listVip;
		public UnityEngine.UI.Image imgCurrentVip;
		public UnityEngine.UI.Text txtVipLevel;
		public UnityEngine.UI.Text txtVipPoint;
		public UnityEngine.UI.Slider progressVip;

		private void Start ()
		{
			if (btnChangePass) {
				btnChangePass.onClick.AddListener (BtnChangePassClicked);
			}
			if (btnUpdatePhone) {
				btnUpdatePhone.onClick.AddListener (BtnUpdatePhoneClicked);
			}
			if (btnAvatar) {
				btnAvatar.onClick.AddListener (BtnAvatarClicked);
			}
		
			// Achievements are keyed by the names of the grid's children. Dictionary.Add throws if
			// two children share a name.
			foreach (Transform tfAchievement in tfGridAchievements) {
				dicAchievements.Add (tfAchievement.name, tfAchievement);
			}
		
			tfContent.gameObject.SetActive(false);
			tfVip.gameObject.SetActive (false);
		}
	
		public void UpdateProfileWithACC0 (ACC0_Response response)
		{
			textId.text = string.Format ("{0} {1}", AppConfig.ClientConfig.Language.GetText ("ID:"), response.UserId);
			textAge.text = string.Format ("{0}", response.Age);
			textGender.text = string.Format ("{0}", response.Gender);
			textMaritalStatus.text = string.Format ("{0}", response.Married);
			textLevel.text = string.Format ("{0}", response.Level);
			textLikes.text = string.Format ("{0}", response.Like);
			textPhone.text = string.Format ("{0}", response.PhoneNumber);
			textDescMsg.transform.parent.gameObject.SetActive (!string.IsNullOrEmpty (response.Description));
			textDescMsg.text = response.Description;
			// Names longer than 8 characters keep their first 9 characters plus "...". A
			// 12-character name shows 9 characters and the dots; an 8-character name is only
			// trimmed.
			textFullName.text = response.Nickname.Length > 8 ? string.Format ("{0}...", response.Nickname.Substring (0, 9).Trim ()) : response.Nickname.Trim ();
			textStatus.text = string.Format ("{0}", response.Online);
			textTrust.text = string.Format ("{0}", response.Trust);
			textCash.text = string.Format ("{0}", epic.common.Utils.formatNumber (response.Cash));
			imageFlag.sprite = epic.common.Static.Instance.GetSpriteFlagSmall (response.Language);
			// The old sprite is cleared before the new avatar is loaded.
			imageAvatar.sprite = null;
			goAgeWarning.gameObject.SetActive (response.Age <= 0);
			goGenderWarning.gameObject.SetActive (string.IsNullOrEmpty (response.Gender));
			goPhoneNumberWarning.gameObject.SetActive (string.IsNullOrEmpty (response.PhoneNumber));
			goMaritalWarning.gameObject.SetActive (string.IsNullOrEmpty (response.Married));

			// The flag is true only when age is above 0 and gender, phone, marital status, Twitter
			// and Facebook URLs are all non-empty. The badge broadcast follows so listeners can
			// pick up the new value.
			AppConfig.ClientConfig.UserInfo.IS_INFO_COMPLETED = ((response.Age <= 0) ||
			                                                     (string.IsNullOrEmpty (response.Gender)) ||
			                                                     (string.IsNullOrEmpty (response.PhoneNumber)) ||
			                                                     (string.IsNullOrEmpty (response.Married)) ||
			                                                     (string.IsNullOrEmpty (response.UrlTwitter)) ||
			                                                     (string.IsNullOrEmpty (response.UrlFacebook)) ? false : true);
			Broadcast.BroadcastReceiver.Instance.BroadcastMessage (Broadcast.MessageCode.APP, Broadcast.MessageType.UpdateBadge, (int)1);

			// Unity cannot start a coroutine on an inactive object. While the panel is hidden, the
			// avatar is not loaded by this call.
			if (gameObject.activeInHierarchy) {
				StartCoroutine (IELoadAvatar (response.Avatar));
			}

			goFacebookWarning.SetActive (string.IsNullOrEmpty (response.UrlFacebook));
			// Old listeners are removed so repeated updates don't stack handlers. Each new handler
			// captures this response's URL.
			btnFacebook.onClick.RemoveAllListeners ();
			btnFacebook.onClick.AddListener (delegate {
				if (string.IsNullOrEmpty (response.UrlFacebook)) {
					return;
				}
				UnityEngine.Application.OpenURL (response.UrlFacebook);
			});

			goTwitterWarning.gameObject.SetActive (string.IsNullOrEmpty (response.UrlTwitter));
			btnTwitter.onClick.RemoveAllListeners ();
			btnTwitter.onClick.AddListener (delegate {
				if (string.IsNullOrEmpty (response.UrlTwitter)) {
					return;
				}
				UnityEngine.Application.OpenURL (response.UrlTwitter);
			});

			// All counters are reset first, so games missing from the response show 0. Games whose
			// CNID matches no child are ignored.
			foreach (KeyValuePair<string, Transform> achievement in dicAchievements) {
				achievement.Value.Find ("TextTurnNumber").GetComponent<UnityEngine.UI.Text> ().text = "0";
			}
		
			for (int i = 0; i < response.Games.Count; i++) {
				GameProtocol.ACC.UserGames game = response.Games [i];
				if (dicAchievements.ContainsKey (game.CNID)) {
					dicAchievements [game.CNID].Find ("TextTurnNumber").GetComponent<UnityEngine.UI.Text> ().text = epic.common.Utils.formatNumber (game.Total);
				}
			}
			UpdateVipDetails (response.VipDetails);
			tfContent.gameObject.SetActive (true);
			tfVip.gameObject.SetActive (true);
		}

		public void UpdateProfileMoney (long money, long money_silver)
		{
			textCash.text = string.Format ("{0} Epic", Utilites.MoneyHelper.FormatAbsoluteWithoutUnit (money));
		}

		IEnumerator IELoadAvatar (string avatar)
		{
			// HomeScript is told only after the load coroutine ends, and it receives whatever
			// sprite imageAvatar holds then.
			yield return StartCoroutine (ImageLoader.HTTPLoadImage (imageAvatar, avatar));
			HomeScript.Instance.UpdateAvatar (imageAvatar.sprite);
		}

		public void UpdateVipDetails (VipDetail[] vipDetails)
		{
			// The detail count must match the number of tier slots. Otherwise nothing is updated,
			// not even the labels.
			if (vipDetails.Length != listVip.Length) {
				return;
			}
			int limit = 0;
			int limitMax = 0;
			int numVipCurrent = 0;
			for (int i = 0; i < vipDetails.Length; i++) {

				listVip [i].Find ("value").GetComponent<UnityEngine.UI.Text> ().text = Utilites.MoneyHelper.FormatAbsoluteWithoutUnit (vipDetails [i].MinVip);
				listVip [i].Find ("name").GetComponent<UnityEngine.UI.Text> ().text = vipDetails [i].VipName;
			
				// The loop keeps the last tier whose MinVip the points reach, so with ascending
				// minimums this is the highest tier reached. limit is the points above that tier,
				// and limitMax is the gap to the next tier.
				if (AppConfig.ClientConfig.UserInfo.VIP_POINT >= vipDetails [i].MinVip) {
				
					numVipCurrent = i;
					limit = AppConfig.ClientConfig.UserInfo.VIP_POINT - vipDetails [i].MinVip;

					if (i <= vipDetails.Length - 2) {
						limitMax = vipDetails [i + 1].MinVip - vipDetails [i].MinVip;
					} else {
						limitMax = 0;
					}
	
				}
			}

			// Each tier spans an equal share of the slider. With minimums 0, 100, 300, 600, 1000
			// and 400 points, the tier index is 2 and each share is 0.25. limit is 100 and
			// limitMax is 300, so the value is 0.5 + 100/300 × 0.25 ≈ 0.58.
			float percentvipLevel = (float)1 / (float)(vipDetails.Length - 1);
			float percentpassed = (float)numVipCurrent * percentvipLevel;

			if (limit > 0) {
				float percentCurrent = ((float)limit / (float)limitMax) * percentvipLevel;
				progressVip.value = (percentpassed + percentCurrent);
			} else {
				progressVip.value = (percentpassed);
			}
		
		}

		void BtnChangePassClicked ()
		{
			if (AccountBoxViewScript.Instance) {
				AccountBoxViewScript.Instance.BtnOpenChangePasswordClicked ();
			}
		}

		void BtnUpdatePhoneClicked ()
		{
			if (AccountBoxViewScript.Instance) {
				AccountBoxViewScript.Instance.BtnTabSecureClicked ();
			}
		}

		void BtnAvatarClicked ()
		{
			if (AccountBoxViewScript.Instance) {
				AccountBoxViewScript.Instance.BtnOpenChangeAvatarClicked ();
			}
		}
	}
}
