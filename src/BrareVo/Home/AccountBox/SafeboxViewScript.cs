/*
 * Runs the safe box panel, which has a deposit tab and a withdraw tab. Amounts are typed in or
 * built up from preset SafeboxItemScript values. Submitted amounts are parsed and forwarded to
 * AccountBoxViewScript, which performs the requests; withdrawals also need an OTP fetched first
 * through RequestGetOTP. Balances and user details are read from AppConfig.ClientConfig.UserInfo
 * and HomeScript when the tab opens.
 */
#region

using System;
using System.Collections.Generic;
using epic.common;
using UnityEngine;
using UnityEngine.UI;
using CoUp.View;
using BrareVo.Home.View;

#endregion

namespace BrareVo.Home.AccountBox
{
	public class SafeboxViewScript : MonoBehaviour
	{
		[SerializeField]
		private Button BtnTabDeposit;

		[SerializeField]
		private Button BtnTabWithdraw;

		[SerializeField]
		private GameObject goTabDeposit;

		[SerializeField]
		private GameObject goTabWithdraw;

		[SerializeField]
		private Sprite sprTabActive;

		[SerializeField]
		private Sprite sprTabInactive;

		[Header ("Deposit")]
		[SerializeField]
		private InputField inputDepositCash;

		[SerializeField]
		private UIButton btnDepositAll;

		[SerializeField]
		private UIButton btnDepositSubmit;

		[SerializeField]
		private UIButton btnDepositCancel;

		[Header ("Withdraw")]
		[SerializeField]
		private InputField inputWithdrawCash;

		[SerializeField]
		private InputField inputWithdrawOTP;

		[SerializeField]
		private UIButton btnWithdrawAll;

		[SerializeField]
		private UIButton btnWithdrawGetOTP;

		[SerializeField]
		private UIButton btnWithdrawSubmit;

		[SerializeField]
		private UIButton btnWithdrawCancel;

		public List<SafeboxItemScript> listMoneyValues = new List<SafeboxItemScript> ();

		/// <summary>
		/// Maps each tab button to the content object it shows. OnTabClicked relies on this map to
		/// switch tabs.
		/// </summary>
		private Dictionary<Button, GameObject> listTabs = new Dictionary<Button, GameObject> ();

		public Image imgAvatar;
		public Text txtUsername;
		public Text txtUserId;

		public InputField inputCash;
		public InputField inputSafeCash;

		private void Start ()
		{
			listTabs = new Dictionary<Button, GameObject> ();
			listTabs.Add (BtnTabDeposit, goTabDeposit);
			listTabs.Add (BtnTabWithdraw, goTabWithdraw);

			if (btnDepositAll) {
				btnDepositAll.onClick.AddListener (BtnDepositAllClicked);
			}
			if (btnDepositSubmit) {
				btnDepositSubmit.onClick.AddListener (BtnDepositSubmitClicked);
			}
			if (btnDepositCancel) {
				btnDepositCancel.onClick.AddListener (BtnCancelClicked);
			}
			if (btnWithdrawAll) {
				btnWithdrawAll.onClick.AddListener (BtnWithdrawAllCliked);
			}
			if (btnWithdrawGetOTP) {
				btnWithdrawGetOTP.onClick.AddListener (BtnWithdrawGetOTPClicked);
			}
			if (btnWithdrawSubmit) {
				btnWithdrawSubmit.onClick.AddListener (BtnWithdrawSubmitClicked);
			}
			if (btnWithdrawCancel) {
				btnWithdrawCancel.onClick.AddListener (BtnCancelClicked);
			}

			foreach (Button button in listTabs.Keys)
				button.onClick.AddListener (() => OnTabClicked (button));

			// Every preset item reports into MoneyValuesItemClicked, which adds the item's amount
			// to the active tab's field.
			for (var i = 0; i < listMoneyValues.Count; i++)
				listMoneyValues [i].ItemClickHandler = MoneyValuesItemClicked;
			
		}

		public void OpenTab (bool isOpen)
		{
			// Opening refreshes the user details and balances. Closing resets to the deposit tab.
			// Both clear the three input fields afterwards.
			if (isOpen) {
				
				LoadInfor ();

			} else {
				OnTabClicked (BtnTabDeposit);
			}

			inputDepositCash.text = string.Empty;
			inputWithdrawCash.text = string.Empty;
			inputWithdrawOTP.text = string.Empty;
		}

		public void LoadInfor ()
		{
			imgAvatar.sprite = HomeScript.Instance.SPRITE_USER_AVATAR;
			imgAvatar.gameObject.SetActive (true);
			txtUsername.text = AppConfig.ClientConfig.UserInfo.DISPLAY_NAME;
			txtUserId.text = string.Format ("ID: {0}", AppConfig.ClientConfig.UserInfo.USER_ID);
			inputCash.text = Utilites.MoneyHelper.FormatAbsoluteWithoutUnit (AppConfig.ClientConfig.UserInfo.CASH_GOLD);
			inputSafeCash.text = Utilites.MoneyHelper.FormatAbsoluteWithoutUnit (AppConfig.ClientConfig.UserInfo.CASH_SAFE);
			// A typed withdraw amount above the safe balance is replaced by the full balance. With
			// 50000 in the safe, "80.000" becomes 80000 and is replaced by the formatted 50000.
			// Text that doesn't parse is left as it is.
			if (!string.IsNullOrEmpty (inputWithdrawCash.text)) {
				var cashValueString = inputWithdrawCash.text.Replace (".", string.Empty).Trim ();
				var cashValue = 0L;
				var result = long.TryParse (cashValueString, out cashValue);
				if (result) {
					if (cashValue > AppConfig.ClientConfig.UserInfo.CASH_SAFE) {
						inputWithdrawCash.text = Utilites.MoneyHelper.FormatAbsoluteWithoutUnit (AppConfig.ClientConfig.UserInfo.CASH_SAFE);
					}
				}
			}
		}

		private void BtnDepositAllClicked ()
		{
			inputDepositCash.text = Utilites.MoneyHelper.FormatAbsoluteWithoutUnit (AppConfig.ClientConfig.UserInfo.CASH_GOLD);
		}

		private void BtnDepositSubmitClicked ()
		{
			// Dots are stripped as thousands separators before parsing. Other non-digit text or an
			// overflow parses as 0 and is rejected as an invalid amount.
			var cashValueString = inputDepositCash.text.Replace (".", string.Empty).Trim ();
			if (string.IsNullOrEmpty (cashValueString)) {
				AlertDialog.Create ("Số tiền không hợp lệ.").Show ();
				return;
			}
			long cashValue;
			long.TryParse (cashValueString, out cashValue);
			if (cashValue > 0) {
				if (AccountBoxViewScript.Instance) {
					AccountBoxViewScript.Instance.RequestSubmitDeposit (cashValue);
				}
				// The field is cleared as soon as the request is made, without waiting for a
				// reply.
				inputDepositCash.text = string.Empty;
			} else {
				AlertDialog.Create ("Số tiền không hợp lệ.").Show ();
				return;
			}
		}

		private void BtnCancelClicked ()
		{
			OpenTab (false);
			if (AccountBoxViewScript.Instance) {
				AccountBoxViewScript.Instance.BtnCloseClicked ();
			}
		}

		private void BtnWithdrawAllCliked ()
		{
			inputWithdrawCash.text = Utilites.MoneyHelper.FormatAbsoluteWithoutUnit (AppConfig.ClientConfig.UserInfo.CASH_SAFE);
		}

		private void BtnWithdrawGetOTPClicked ()
		{
			// On confirm, the OTP request is sent with an empty string; no phone number is taken
			// from this view.
			var ask = ConfirmDialog.Create ("Bạn có muốn lấy OTP? Phí dịch vụ 1000 Epic/ lần.");
			ask.SetOnDismissedListener (delegate (ConfirmDialog _confirmDialog) {
				if (_confirmDialog.GetStatus () == ConfirmDialog.Status.CONFIRM) {
					if (AccountBoxViewScript.Instance) {
						AccountBoxViewScript.Instance.RequestGetOTP (string.Empty);
					}
				}
			});
			ask.SetBtnConfirmTitle ("Có");
			ask.Show ();
		}

		private void BtnWithdrawSubmitClicked ()
		{
			var cashValueString = inputWithdrawCash.text.Replace (".", string.Empty).Trim ();
			var otpCodeString = inputWithdrawOTP.text.Trim ();

			// Checks run in order: amount empty, code empty, code not an int, then amount not
			// positive. The first failure is the one shown.
			var iserror = string.Empty;
			if (string.IsNullOrEmpty (cashValueString)) {
				iserror = "Quý khách chưa nhập Epic";
			} else if (string.IsNullOrEmpty (otpCodeString)) {
				iserror = "Quý khách chưa nhập Mã xác thực";
			} else {
				// An amount that doesn't parse counts as 0; a code that isn't a number or doesn't
				// fit in an int is reported.
				long cashValue;
				int otpCode;
				long.TryParse (cashValueString, out cashValue);
				if (!int.TryParse (otpCodeString, out otpCode)) {
					iserror = "Mã xác thực không hợp lệ";
				} else if (cashValue > 0) {
					if (AccountBoxViewScript.Instance) {
						AccountBoxViewScript.Instance.RequestSubmitWithdraw (cashValue, otpCode);
					}
					// Only the code is cleared after submitting; the amount stays in its field.
					inputWithdrawOTP.text = string.Empty;
				} else {
					AlertDialog.Create ("Số tiền không hợp lệ").Show ();
					return;
				}
			}

			if (!string.IsNullOrEmpty (iserror)) {
				AlertDialog.Create (iserror).Show ();
				return;
			}
		}

		private void OnTabClicked (Button button)
		{
			// The chosen tab gets the active sprite, a white label and its content shown. Every
			// other tab gets the inactive sprite, a dark label and its content hidden. Each tab
			// button needs a child named "Text".
			foreach (var t in listTabs.Keys) {
				if (t == button) {
					t.GetComponent<Image> ().sprite = sprTabActive;
					t.transform.Find ("Text").GetComponent<Text> ().color = new Color32 (255, 255, 255, 255);
					listTabs [t].SetActive (true);
				} else {
					t.GetComponent<Image> ().sprite = sprTabInactive;
					t.transform.Find ("Text").GetComponent<Text> ().color = new Color32 (34, 30, 34, 255);
					listTabs [t].SetActive (false);
				}
			}
		}

		private void MoneyValuesItemClicked (long cash)
		{
			try {
				// The deposit field is used if its tab is active in the hierarchy; otherwise the
				// withdraw field is used.
				if (goTabDeposit.activeInHierarchy) {
					// Dots and commas are stripped before adding. A field holding "10.000" plus a
					// 5000 item becomes the formatted 15000. Any other non-digit text makes
					// long.Parse throw, which is logged and leaves the field unchanged.
					var cashDepossitStriing = inputDepositCash.text.Replace (".", string.Empty).Replace (",", string.Empty).Trim ();
					var cashDeposit = !string.IsNullOrEmpty (cashDepossitStriing) ? long.Parse (cashDepossitStriing) : 0;
					inputDepositCash.text = Utilites.MoneyHelper.FormatAbsoluteWithoutUnit (cashDeposit + cash);
				} else {
					var cashWithdrawStriing = inputWithdrawCash.text.Replace (".", string.Empty).Replace (",", string.Empty).Trim ();
					var cashWithdraw = !string.IsNullOrEmpty (cashWithdrawStriing) ? long.Parse (cashWithdrawStriing) : 0;
					inputWithdrawCash.text = Utilites.MoneyHelper.FormatAbsoluteWithoutUnit (cashWithdraw + cash);
				}
			} catch (Exception e) {
				Debug.LogError (e.ToString ());
			}
		}
	}
}
