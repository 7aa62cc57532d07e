/*
 * Sends the gift code network requests and forwards the results to the view. StartController
 * registers the two request methods, which the view calls by name. Each response either reports
 * its error message through ShowErrorDialog and stops, or passes the captcha URL or the new cash
 * balance to the view.
 */
using DG.Tweening;
using GameProtocol;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BrareVo.Home.GiftCode
{
	public class GiftCodePopupController : CoreBase.Controller.PopupController
	{

		public GiftCodePopupController(Interface.IView view) : base(view){ }

		public override void StartController()
		{
			base.StartController();
			RegisterEventHandler(Request_GetCaptchaATH6);
			RegisterEventHandler(Request_ChargingGiftcodeACC9);
		}

		public override void StopController()
		{
			base.StopController();
		}

#region _REQUEST____
		private void Request_GetCaptchaATH6(params object[] param)
		{
			Listener.DataListener callback = new Listener.DataListener(OnResponse_GetCaptchaATH6);
			GameProtocol.ATH.ATH6_Request request = new GameProtocol.ATH.ATH6_Request();
			Network.Network.SendOperation(request, callback);
		}

		/// <summary>
		/// Expects param[0] to be the gift code and param[1] the captcha, both as strings. Fewer
		/// arguments, or arguments of another type, throw before anything is sent.
		/// </summary>
		private void Request_ChargingGiftcodeACC9(object[] param)
		{
			Listener.DataListener callback = new Listener.DataListener(OnResponse_ChargingGiftcodeACC9);
			GameProtocol.ACC.ACC9_Request request = new GameProtocol.ACC.ACC9_Request
			{
				GiftCode = (string)param[0],
				Captcha = (string)param[1]
			};
			Network.Network.SendOperation(request, callback);
		}
#endregion


#region _RESPONSE____

		IEnumerator OnResponse_GetCaptchaATH6(string coderun, Dictionary<byte, object> data)
		{

			GameProtocol.ATH.ATH6_Response response = new GameProtocol.ATH.ATH6_Response(data);

			if (response.ErrorCode != 0)
			{
				View.OnUpdateView("ShowErrorDialog", response.ErrorMsg);
				yield break;
			}
			View.OnUpdateView("ShowCaptchaImage", response.Url);
			yield return null;
		}

		IEnumerator OnResponse_ChargingGiftcodeACC9(string coderun, Dictionary<byte, object> data)
		{
			GameProtocol.ACC.ACC9_Response response = new GameProtocol.ACC.ACC9_Response(data);

			if (response.ErrorCode != 0)
			{
				View.OnUpdateView("ShowErrorDialog", response.ErrorMsg);
				yield break;
			}
			// The balance is stored in the shared user info before the view is told, so anything
			// reading CASH_GOLD during the update already sees the new value. The message is
			// passed on success as well.
			AppConfig.ClientConfig.UserInfo.CASH_GOLD = response.Cash;
			View.OnUpdateView("UpdateCashAfterCharging", response.Cash, response.ErrorMsg );
			yield return null;
		}
		#endregion
	}
}
