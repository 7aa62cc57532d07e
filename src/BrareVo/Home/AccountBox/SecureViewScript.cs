/*
 * Handles linking a phone number with an OTP. UpdatePhoneNumber picks the mode: a number on file
 * is shown masked and read-only with submit and OTP hidden, and a short or empty value gives an
 * editable field. Get-OTP asks for confirmation before passing the typed number to
 * AccountBoxViewScript. Submit sends the number and code through RequestChangeInfor.
 */
#region

using epic.common;
using UnityEngine;
using UnityEngine.UI;
using CoUp.View;

#endregion

namespace BrareVo.Home.AccountBox
{
	public class SecureViewScript : MonoBehaviour
	{
		public InputField inputPhoneNumber;

		public InputField inputOTP;

		public UIButton btnGetOTP;
		public UIButton btnSubmit;

		public GameObject goOTP;

		private void Start ()
		{
			if (btnGetOTP) {
				btnGetOTP.onClick.AddListener (BtnGetOTPClicked);
			}
			if (btnSubmit) {
				btnSubmit.onClick.AddListener (BtnSubmitClicked);
			}
		}

		public void UpdatePhoneNumber (string phonenum)
		{
			var length = phonenum.Length;
			if (length > 2) {
				inputPhoneNumber.contentType = InputField.ContentType.Standard;
				inputPhoneNumber.readOnly = true;
				// The first and last two characters are kept and the rest become stars, so a
				// 10-character number shows 2 characters, 6 stars and 2 characters.
				inputPhoneNumber.text = string.Format ("{0}{1}{2}", phonenum.Substring (0, 2), new string ('*', length - 4), phonenum.Substring (length - 2, 2));
				btnSubmit.gameObject.SetActive (false);
				goOTP.SetActive (false);
			} else {
				inputPhoneNumber.contentType = InputField.ContentType.IntegerNumber;
				inputPhoneNumber.readOnly = false;
				inputPhoneNumber.text = phonenum;
				btnSubmit.gameObject.SetActive (true);
				goOTP.SetActive (true);
			}
		}

		private void BtnGetOTPClicked ()
		{
			var phone = inputPhoneNumber.text.Trim ();

			var iserror = string.Empty;
			if (string.IsNullOrEmpty (phone)) {
				iserror = "Quý khách chưa nhập Số điện thoại";
			} else {
				var ask = ConfirmDialog.Create ("Bạn có muốn lấy OTP? Phí dịch vụ 1000 Epic/ lần.");
				// The phone text is captured before the dialog opens, so edits made while it is
				// showing don't change what is sent.
				ask.SetOnDismissedListener (delegate (ConfirmDialog _confirmDialog) {
					if (_confirmDialog.GetStatus () == ConfirmDialog.Status.CONFIRM) {
						if (AccountBoxViewScript.Instance) {
							AccountBoxViewScript.Instance.RequestGetOTP (phone);
						}
					}
				});
				ask.SetBtnConfirmTitle ("Có");
				ask.Show ();
			}
			if (!string.IsNullOrEmpty (iserror)) {
				AlertDialog.Create (iserror).Show ();
				return;
			}
		}

		private void BtnSubmitClicked ()
		{
			var phone = inputPhoneNumber.text.Trim ();
			var otp = inputOTP.text.Trim ();

			var iserror = string.Empty;
			int valueOTP;
			if (string.IsNullOrEmpty (phone)) {
				iserror = "Quý khách chưa nhập Số điện thoại";
			} else if (string.IsNullOrEmpty (otp)) {
				iserror = "Quý khách chưa nhập Mã xác thực";
			} else if (!int.TryParse (otp, out valueOTP)) {
				// A code that isn't a number is reported and no request is sent.
				iserror = "Mã xác thực không hợp lệ";
			} else {
				if (AccountBoxViewScript.Instance) {
					// The phone goes in as the fourth argument, with the other text fields empty
					// and the parsed code as the number. Both inputs are cleared right after the
					// request is made.
					AccountBoxViewScript.Instance.RequestChangeInfor (string.Empty, string.Empty, string.Empty, phone, string.Empty, valueOTP);
				}
				inputPhoneNumber.text = string.Empty;
				inputOTP.text = string.Empty;
			}

			if (!string.IsNullOrEmpty (iserror)) {
				AlertDialog.Create (iserror).Show ();
				return;
			}
		}
	}
}
