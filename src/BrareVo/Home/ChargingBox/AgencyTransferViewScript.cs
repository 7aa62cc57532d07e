/*
 * Runs a money-transfer form for sending cash to an agency chosen from a list. Picking an agency
 * item caches its id and receiver and fills both receiver fields. Submit then checks the inputs
 * and forwards the id, amount, note and OTP to ChargingBoxViewScript.Instance. OTP requests,
 * closing and the tab sprites also come from that singleton. An agency must be picked through
 * OnSuggestAgencyItemClicked before submit can send anything, and cancel clears that choice along
 * with every input.
 */
using System;
using Co;
using CoUp.View;
using epic.common;
using UnityEngine;
using UnityEngine.UI;

namespace BrareVo.Home.ChargingBox
{
	public class AgencyTransferViewScript : MonoBehaviour
	{
		public Image iconVerify;
		public InputField inputReceiver;
		public InputField inputConfirmReceiver;
		public InputField inputMoney;
		public InputField inputNote;
		public InputField inputOTP;
		public UIButton btnGetOTP;
		public UIButton btnSubmit;
		public UIButton btnCancel;

		public GameObject goSuggestAgency;
		public GameObject goNotice;
		public Button btnSuggestAgency;
		public Button btnNotice;

		public Transform holder;

		/// <summary>
		/// -1 means no agency is selected; submit refuses to send while this value is negative.
		/// </summary>
		public long cacheTransferAgencyId = -1;

		/// <summary>
		/// Stored together with cacheTransferAgencyId. Submit compares the typed receiver with its
		/// trimmed value, so editing the receiver after picking an agency stops the send.
		/// </summary>
		private string cacheTransferReceiver;

		void Start()
		{
			if (btnGetOTP) btnGetOTP.onClick.AddListener(BtnGetOTPClicked);
			if (btnSubmit) btnSubmit.onClick.AddListener(BtnSubmitClicked);
			if (btnCancel) btnCancel.onClick.AddListener(BtnCancelClicked);
			if (btnSuggestAgency) btnSuggestAgency.onClick.AddListener(BtnSuggestAgencyClicked);
			if (btnNotice) btnNotice.onClick.AddListener(BtnNoticeClicked);
		}

		void BtnGetOTPClicked()
		{
			if (ChargingBoxViewScript.Instance)
			{
				ChargingBoxViewScript.Instance.RequestGetOtpClicked();
			}
		}

		/// <summary>
		/// The checks run in order and only the first one that fails is shown as an alert.
		/// </summary>
		void BtnSubmitClicked()
		{
			string receiverId = inputReceiver.text.Trim();
			string confirmReceiverId = inputConfirmReceiver.text.Trim();
			string money = inputMoney.text.Trim();
			string note = inputNote.text.Trim();
			string otp = inputOTP.text.Trim();

			string error = string.Empty;
			if (string.IsNullOrEmpty(receiverId))
			{
				error = "ID người nhận không được bỏ trống";
			}
			else if (string.IsNullOrEmpty(confirmReceiverId))
			{
				error = "Nhập lại ID người nhận không được bỏ trống";
			}
			else if (receiverId.CompareTo(confirmReceiverId) != 0)
			{
				error = "Nhập ID người nhận không trùng nhau";
			}
			else if (string.IsNullOrEmpty(money))
			{
				error = "Số tiền không được bỏ trống";
			}
			else if (string.IsNullOrEmpty(otp))
			{
				error = "Mã xác thực không được bỏ trống";
			}
			else
			{
				// Logs and returns without any alert, so a receiver typed by hand with no agency
				// picked shows nothing on screen.
				if (cacheTransferAgencyId < 0 || receiverId != (cacheTransferReceiver ?? string.Empty).Trim())
				{
					Debug.LogError("Unknow receiver id.");
					return;
				}

				// Non-numeric or out-of-range text is reported instead of sent.
				long value;
				int code;
				// The amount must fit a long and the OTP must fit an int: "100000" and "123456"
				// pass, but "12a" fails either check.
				if (!long.TryParse(money, out value) || !int.TryParse(otp, out code))
				{
					error = "Dữ liệu không hợp lệ";
				}
				else if (value > 0)
				{
					if (ChargingBoxViewScript.Instance)
					{
						ChargingBoxViewScript.Instance.RequestGiveCash(cacheTransferAgencyId, value, note, code);
					}
					// These fields are cleared even when the singleton is missing. The receiver
					// fields and the cached agency stay set, so another transfer can go to the
					// same agency.
					inputMoney.text = string.Empty;
					inputNote.text = string.Empty;
					inputOTP.text = string.Empty;
				}
				else
				{
					AlertDialog.Create("Số tiền phải lớn hơn 0.").Show(PopupViewScript.Effect.NORMAL);
				}

			}

			// error stays empty on the send path, the non-positive-amount path and the early
			// return, so only validation and parse failures reach this alert.
			if (!string.IsNullOrEmpty(error))
			{
				AlertDialog.Create(error).Show(PopupViewScript.Effect.NORMAL);
			}
		}

		void BtnCancelClicked()
		{
			if (ChargingBoxViewScript.Instance)
			{
				ChargingBoxViewScript.Instance.BtnCloseClicked();
			}
			// Resetting the selection blocks the next submit until an agency is picked again.
			cacheTransferAgencyId = -1;
			cacheTransferReceiver = null;
			inputReceiver.text = string.Empty;
			inputConfirmReceiver.text = string.Empty;
			inputMoney.text = string.Empty;
			inputNote.text = string.Empty;
			inputOTP.text = string.Empty;
		}

		void BtnSuggestAgencyClicked()
		{
			goSuggestAgency.SetActive(true);
			goNotice.SetActive(false);

			btnSuggestAgency.GetComponent<Image>().sprite = ChargingBoxViewScript.Instance.sprTabActive;
			btnNotice.GetComponent<Image>().sprite = ChargingBoxViewScript.Instance.sprTabInactive;
		}

		void BtnNoticeClicked()
		{
			goSuggestAgency.SetActive(false);
			goNotice.SetActive(true);

			btnSuggestAgency.GetComponent<Image>().sprite = ChargingBoxViewScript.Instance.sprTabInactive;
			btnNotice.GetComponent<Image>().sprite = ChargingBoxViewScript.Instance.sprTabActive;
		}

		/// <summary>
		/// Filling both receiver fields with the cached value makes the submit match check pass.
		/// The verify icon shows only for a level above zero, and level 2 gives the label "Đại lý
		/// C2".
		/// </summary>
		public void OnSuggestAgencyItemClicked(long id, byte level, string receiver)
		{
			cacheTransferAgencyId = id;
			cacheTransferReceiver = receiver;
			inputReceiver.text = receiver;
			inputConfirmReceiver.text = receiver;
			iconVerify.gameObject.SetActive(level > 0);
			iconVerify.transform.Find("label").GetComponent<Text>().text = string.Format("Đại lý C{0}", level);
		}

		/// <summary>
		/// The view always opens on the suggestion tab.
		/// </summary>
		public void OpenTab()
		{
			BtnSuggestAgencyClicked();
		}

		public void ShowListAgency(GameProtocol.ACC.Distributor[] distributors)
		{
			// Old items are removed before new ones are spawned, so each call replaces the list.
			if (holder.childCount > 0)
			{
				foreach (Transform child in holder)
				{
					Destroy(child.gameObject);
				}
			}

			int size = distributors.Length;
			for (var i = 0; i < size; i++)
			{
				GameProtocol.ACC.Distributor distributor = distributors[i];
				// Spawns from pool entry 6, then resets scale and local position so each item sits
				// under holder with a neutral transform.
				GameObject go = Co.ObjectPool.Spawn(Co.ObjectPool.instance.startupPools[6].prefab, holder, Vector3.zero,
					Quaternion.identity);
				go.transform.localScale = Vector3.one;
				go.transform.localPosition = Vector3.zero;

				AgencyItemScript item = go.GetComponent<AgencyItemScript>();
				// The display rank is i + 1, so the first distributor is shown as 1.
				item.UpdateInfor(i + 1, distributor.Id, distributor.Name, distributor.PhoneNumber, distributor.Address, distributor.FbUrl, distributor.Level);
				if (ChargingBoxViewScript.Instance)
				{
					// Without the singleton, the item gets no click handler.
					item.ItemClickHandler = ChargingBoxViewScript.Instance.OnAgencyItemClicked;
				}
			}
		}


	}
}
