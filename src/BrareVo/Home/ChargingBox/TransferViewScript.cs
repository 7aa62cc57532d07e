/*
 * A money transfer form. The player requests an OTP after confirming a fee prompt, then submits
 * the receiver id, amount, note and OTP. These are checked here before
 * ChargingBoxViewScript.RequestGiveCash is called.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using epic.common;
using CoUp.View;

namespace BrareVo.Home.ChargingBox
{
	public class TransferViewScript : MonoBehaviour
	{
		public InputField inputReceiver;
		public InputField inputMoney;
		public InputField inputNote;
		public InputField inputOTP;

		public UIButton btnGetOTP;
		public UIButton btnSubmit;
		public UIButton btnCancel;

		#region INIT

		private void Start()
		{
			if (btnGetOTP)
			{
				btnGetOTP.onClick.AddListener(BtnGetOTPClicked);
			}
			if (btnSubmit)
			{
				btnSubmit.onClick.AddListener(BtnSubmitClicked);
			}
			if (btnCancel)
			{
				btnCancel.onClick.AddListener(BtnCancelClicked);
			}
		}

		#endregion

		#region Button Event

		private void BtnGetOTPClicked()
		{
			ConfirmDialog confirmDialog = ConfirmDialog.Create("Bạn có muốn lấy OTP? Phí dịch vụ 1000 Epic/ lần.");
			// The OTP request is sent only when the dialog closes with CONFIRM.
			confirmDialog.SetOnDismissedListener(new Action<ConfirmDialog>((_confirmDialog) =>
				{
					if (_confirmDialog.GetStatus() == ConfirmDialog.Status.CONFIRM)
					{
						if (ChargingBoxViewScript.Instance)
						{
							ChargingBoxViewScript.Instance.RequestGetOtpClicked();
						}
					}
				}));
			confirmDialog.Show(PopupViewScript.Effect.NORMAL);
		}

		/// <summary>
		/// Empty fields are checked first, then numeric parsing, then a positive amount; a zero or
		/// negative amount shows its own alert rather than using message. On success the amount,
		/// note and OTP are cleared, but the receiver id is kept.
		/// </summary>
		private void BtnSubmitClicked()
		{
			string receiver = inputReceiver.text.Trim();
			string money = inputMoney.text.Trim();
			string note = inputNote.text.Trim();
			string otp = inputOTP.text.Trim();


			string message = string.Empty;
			if (string.IsNullOrEmpty(receiver))
			{
				message = "ID người nhận không được bỏ trống";
			} else if (string.IsNullOrEmpty(money))
			{
				message = "Số tiền không được bỏ trống";
			} else if (string.IsNullOrEmpty(otp))
			{
				message = "Mã xác thực không được bỏ trống";
			} else
			{
				// Non-numeric or out-of-range text, such as an id with letters or a code above
				// int range, is reported instead of sent.
				long receiverId;
				long _money;
				int _otp;

				if (!long.TryParse(receiver, out receiverId) || !long.TryParse(money, out _money) || !int.TryParse(otp, out _otp))
				{
					message = "Dữ liệu không hợp lệ";
				} else if (_money > 0)
				{
					if (ChargingBoxViewScript.Instance)
					{
						ChargingBoxViewScript.Instance.RequestGiveCash(receiverId, _money, note, _otp);
					}
					inputMoney.text = string.Empty;
					inputNote.text = string.Empty;
					inputOTP.text = string.Empty;
				} else
				{
					AlertDialog.Create("Số tiền phải lớn hơn 0.").
						Show(PopupViewScript.Effect.NORMAL);
				}
			}

			if (!string.IsNullOrEmpty(message))
			{
				AlertDialog.Create(message).
					Show(PopupViewScript.Effect.NORMAL);
			}
		}

		/// <summary>
		/// Closes the charging box and clears all four fields.
		/// </summary>
		private void BtnCancelClicked()
		{
			if (ChargingBoxViewScript.Instance)
			{
				ChargingBoxViewScript.Instance.BtnCloseClicked();
			}


			inputReceiver.text = string.Empty;
			inputMoney.text = string.Empty;
			inputNote.text = string.Empty;
			inputOTP.text = string.Empty;
		}

		#endregion
	}
}
