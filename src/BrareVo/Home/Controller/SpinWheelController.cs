/*
 * Turns the wheel popup's two UI requests into network operations and hands each reply back to the
 * view as a named update. "Request_SPN0" loads the prize list and remaining spin count, and
 * "Request_SPN1" performs one spin. Each request is sent with a listener that builds the typed
 * response from the reply's byte-keyed data.
 */
using CoreBase.Controller;
using System.Collections;
using System.Collections.Generic;
using Interface;
using GameProtocol.SPN;
namespace BrareVo.Home.Controller
{
    public class SpinWheelController : PopupController
    {
        public SpinWheelController(IView view)
            : base(view)
        {
        }

        public override void StartController()
        {
            base.StartController();
			// The view raises these through OnHandleUIEvent, using strings that match the method
			// names.
			this.RegisterEventHandler(Request_SPN0);
            
			this.RegisterEventHandler(Request_SPN1);
            
			
        }
        private void Request_SPN0(object[] parameters)
        {
            Listener.DataListener responeHandle = new Listener.DataListener(OnResponse_SPN0);
			SPN0_Request request = new SPN0_Request();
            Network.Network.SendOperation(request, responeHandle);
        }
        private void Request_SPN1(object[] parameters)
        {
            Listener.DataListener responeHandle = new Listener.DataListener(OnResponse_SPN1);
            SPN1_Request request = new SPN1_Request();
            Network.Network.SendOperation(request, responeHandle);
        }
		
		private IEnumerator OnResponse_SPN1(string CodeRun, Dictionary<byte, object> Data)
		{
			SPN1_Response response = new SPN1_Response(Data);
			// A nonzero error code shows the server message and also sends SpinError, so the view
			// clears its spin lock and re-enables its buttons; no balance changes.
			if (response.ErrorCode != 0)
			{
				this.View.OnUpdateView("ShowErrorDialog", response.ErrorMsg);
				this.View.OnUpdateView("SpinError");
				yield break;
			}
			
			// The gold balance is stored before the view is told. The argument order fixes the
			// view's indexes: prize first, then cash as a long, then spin count as an int.
			AppConfig.ClientConfig.UserInfo.CASH_GOLD = response.CurrentCash;
			
			this.View.OnUpdateView("OnSpin2", response.RollGame, response.CurrentCash, response.TotalSpin);
			
			yield return null;
		}
		
		private IEnumerator OnResponse_SPN0(string CodeRun, Dictionary<byte, object> Data)
		{
			SPN0_Response response = new SPN0_Response(Data);
			if (response.ErrorCode != 0)
			{
				this.View.OnUpdateView("ShowErrorDialog", response.ErrorMsg);
				yield break;
			}
			
			this.View.OnUpdateView("OnDisplaySpinData2", response.RollGames, response.TotalSpin);
			yield return null;
		}
	}
}
