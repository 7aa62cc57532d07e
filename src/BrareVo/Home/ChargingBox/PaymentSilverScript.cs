/*
 * Converts Epic into Epic Bạc at ten to one. Typing in the input field updates a preview of the
 * amount received. Submit checks the typed amount against CASH_GOLD before asking
 * ChargingBoxViewScript to charge it.
 */
using UnityEngine;
using UnityEngine.UI;
using CoUp.View;
using Utilites;
using epic.common;

namespace BrareVo.Home.ChargingBox
{
	public class PaymentSilverScript : MonoBehaviour 
	{
		[SerializeField]
		private Text txtCurrentGold;
		[SerializeField]
		private Text txtReceivedSilver;
		[SerializeField]
		private InputField inputGoldMoney;
		[SerializeField]
		private UIButton btnSubmit;

		private void Start()
		{
			if(btnSubmit)
			{
				btnSubmit.onClick.AddListener(BtnSubmitClicked);
			}

			inputGoldMoney.onValueChanged.AddListener(
				delegate(string money)
				{
					OnChangeValueInput(money);
				});
			UpdateUserCurrentMoney();
		}

		public void UpdateUserCurrentMoney()
		{
			txtCurrentGold.text = string.Format("{0} Epic", MoneyHelper.FormatAbsoluteWithoutUnit(AppConfig.ClientConfig.UserInfo.CASH_GOLD));
		}

		/// <summary>
		/// Refreshes the balance label, resets the preview to 0 and empties the input field.
		/// </summary>
		public void ClearForm()
		{
			txtCurrentGold.text = string.Format("{0} Epic", MoneyHelper.FormatAbsoluteWithoutUnit(AppConfig.ClientConfig.UserInfo.CASH_GOLD));
			txtReceivedSilver.text = string.Format("{0} Epic Bạc", 0);
			inputGoldMoney.text = string.Empty;
		}

		private void OnChangeValueInput(string txtMoney)
		{
			try{
				// Typing 25 previews 250; empty or non-numeric text leaves the previous preview in
				// place.
				long money = long.Parse(txtMoney.Trim());
				txtReceivedSilver.text = string.Format("{0} Epic Bạc", Utilites.MoneyHelper.FormatAbsoluteWithoutUnit(money*10));
			}catch{
			}
		}

		private void BtnSubmitClicked()
		{
			try{
				string txtMoney = inputGoldMoney.text.Trim();
				// Empty input shows an alert, and so does an amount above CASH_GOLD; any other
				// whole number goes to RequestChargingSilverMoney. Text that is not a whole number
				// does nothing.
				if(string.IsNullOrEmpty(txtMoney)){
					epic.common.AlertDialog.Create("Chưa nhập số tiền").Show(epic.common.PopupViewScript.Effect.NORMAL);
				}else{
					long money = long.Parse(txtMoney);
					if(money > AppConfig.ClientConfig.UserInfo.CASH_GOLD){
						epic.common.AlertDialog.Create("Bạn không đủ tiền").Show(epic.common.PopupViewScript.Effect.NORMAL);
					}else{
						ChargingBoxViewScript.Instance.RequestChargingSilverMoney(money);
					}
				}
			}catch{
			}
		}
	}
}
