/*
 * A popup that lets the player pick a telco for an SMS package and then opens the device's SMS app
 * with the charging message filled in. SetData has to run before ShowPopup and before submit: it
 * stores the package and the SMS details, labels one button per telco of the package and selects
 * the first. Submit finds the SmsDetail whose Telco equals the selected name and builds an sms:
 * URI from its send number and code, the package id and the user id.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using epic.common;
using CoUp.View;

namespace BrareVo.Home.ChargingBox
{
	public class SmsSelectTelcoScript : MonoBehaviour
	{
		[SerializeField]
		private Button bgHide;
		[SerializeField]
		private Transform container;
		[SerializeField]
		private Button[] listTelco;
		[SerializeField]
		private UIButton btnSubmit;
		[SerializeField]
		private UIButton btnCancel;

		private int selectedIndex;
		private GameProtocol.PAY.SmsPackage cacheSmsPackage;
		private GameProtocol.PAY.SmsDetail[] cacheSmsDetail;


		#region INIT

		private void Start()
		{
			if (btnSubmit)
			{
				btnSubmit.onClick.AddListener(BtnSubmitClicked);
			}
			if (btnCancel)
			{
				btnCancel.onClick.AddListener(BtnCancelClicked);
			}

			for (int i = 0; i < listTelco.Length; i++)
			{
				if (listTelco[i])
				{
					// Copies the loop counter so each listener keeps its own index, because the
					// for variable is shared across iterations.
					int index = i;
					listTelco[i].onClick.AddListener(() => {
						OnSelectTelcoClicked(index);
					});
				}
			}
		}

		public void SetData(GameProtocol.PAY.SmsPackage smsPackages, GameProtocol.PAY.SmsDetail[] smsDetail)
		{
			this.cacheSmsPackage = smsPackages;
			this.cacheSmsDetail = smsDetail;

			for (int i = 0; i < listTelco.Length; i++)
			{
				// Buttons beyond the package's telcos are hidden, and telcos beyond the number of
				// buttons get no button.
				if (i < smsPackages.Telcos.Count())
				{
					listTelco[i].transform.Find("Name").GetComponent<Text>().text = smsPackages.Telcos[i];
					listTelco[i].gameObject.SetActive(true);
				} else
				{
					listTelco[i].gameObject.SetActive(false);
				}
			}

			OnSelectTelcoClicked(0);
		}

		#endregion

		public void ShowPopup(bool isShow)
		{
			if (isShow)
			{
				// The scale tween takes 0.2 seconds, and bgHide is toggled only after it finishes.
				container.DOScale(Vector3.one, 0.2f).OnComplete(delegate
					{
						bgHide.gameObject.SetActive(true);
					});
			} else
			{
				container.DOScale(Vector3.zero, 0.2f).OnComplete(delegate
					{
						bgHide.gameObject.SetActive(false);
					});
			}
		}

		#region Button Event

		private void BtnSubmitClicked()
		{
			// selectedIndex indexes the package's Telcos, so it must be inside that list. Example:
			// send number 1234, code AB, package P1 and user 42 give sms:1234?body=AB P1 42.
			string telName = cacheSmsPackage.Telcos[selectedIndex];
			GameProtocol.PAY.SmsDetail detail = cacheSmsDetail.Where(x => x.Telco == telName).FirstOrDefault();
			if (detail != null)
			{
				string message = string.Format("Quý khách soạn tin nhắn với cú pháp\n{0} {1} {2} Gửi {3}",
					                 detail.Code, cacheSmsPackage.PakageId, AppConfig.ClientConfig.UserInfo.USER_ID, detail.Sendnumber);
				string uriString = string.Format("sms:{0}?body={1} {2} {3}",
					                   detail.Sendnumber, detail.Code, cacheSmsPackage.PakageId, AppConfig.ClientConfig.UserInfo.USER_ID);

				Application.OpenURL(uriString);
			}
		}

		private void BtnCancelClicked()
		{
			ShowPopup(false);
			OnSelectTelcoClicked(0);
		}

		#endregion

		/// <summary>
		/// selectedIndex changes only for an index inside listTelco.
		/// </summary>
		private void OnSelectTelcoClicked(int index)
		{
			for (int i = 0; i < listTelco.Length; i++)
			{
				if (i == index)
				{
					listTelco[i].transform.Find("iconSelected").gameObject.SetActive(true);
					selectedIndex = index;
				} else
				{
					listTelco[i].transform.Find("iconSelected").gameObject.SetActive(false);
				}
			}
		}
	}
}
