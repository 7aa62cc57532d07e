/*
 * Drives the home screen by turning registered event requests and server pushes into network
 * operations and view updates, each sent to the view as a string command name with an object array
 * of arguments. On start it registers three request handlers and asks the view for scene data.
 * Each request sends a protocol operation whose response coroutine either shows an error dialog or
 * passes the result to the view. Pushes for the ATH, MSG and ACC codes, and APP broadcasts, are
 * routed to per-code coroutines. Most network-state overrides only defer to the base class, but a
 * lost session or a reconnect reloads scene data or jumps into a game.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using CoreBase.Controller;
namespace BrareVo.Home.Controller{
	public class HomeController: ScreenController {
		//-------------------------------------------------------------------
		public HomeController(Interface.IView view): base(view){}
		//-------------------------------------------------------------------
		public override void StartController ()
		{
			base.StartController ();

			 // Registration comes before the scene-data update below, so a request the view raises
			 // in reply can already find its handler.
			 RegisterEventHandler (this.Request_LogoutATH2);
			 RegisterEventHandler (this.Request_GetListGameATH8);
			 RegisterEventHandler (this.Request_EVN1);

            this.View.OnUpdateView("RequestGetSceneData", new object[]{});
		}
		//-------------------------------------------------------------------
		public override void StopController ()
		{
			base.StopController ();
		}
		//-------------------------------------------------------------------
		protected override void RegisterPushHandlers ()
		{
			base.RegisterPushHandlers ();
			// Each registration here is paired with a removal in UnregisterPushHandlers, so a code
			// added in one place must also be added in the other.
			Network.PushManager.Instance.RegisterPushHandler (AppConfig.GameConfig.RequestCode.ATH, this);
			Network.PushManager.Instance.RegisterPushHandler (AppConfig.GameConfig.RequestCode.MSG, this);
			Network.PushManager.Instance.RegisterPushHandler (AppConfig.GameConfig.RequestCode.ACC, this);
			Broadcast.BroadcastReceiver.Instance.AddMessenger (Broadcast.MessageCode.APP, this);
		}
		//-------------------------------------------------------------------
		public override void UnregisterPushHandlers ()
		{
			base.UnregisterPushHandlers ();
			Network.PushManager.Instance.UnRegisterPushHandler (AppConfig.GameConfig.RequestCode.ATH, this);
			Network.PushManager.Instance.UnRegisterPushHandler (AppConfig.GameConfig.RequestCode.MSG, this);
			Network.PushManager.Instance.UnRegisterPushHandler (AppConfig.GameConfig.RequestCode.ACC, this);
			Broadcast.BroadcastReceiver.Instance.RemoveMessenger (Broadcast.MessageCode.APP, this);
		}
		//-------------------------------------------------------------------
		public override IEnumerator HandlePush (string coderun, Dictionary<byte, object> data)
		{
			// Any code string not listed here gets no handling, and the coroutine ends without
			// yielding anything.
			switch(coderun)
			{
				case "ATH0":
					yield return this.OnPush_LoginOnOtherDeviceATH0(data);
					break;
				case "MSG2":
					yield return this.OnPush_GetBroadCastMSG2(data);
					break;
				case "ACC5":
					yield return this.OnPush_GiveCashACC5(data);
					break;
			}
		}
		//-------------------------------------------------------------------
		protected override void HandleAppMessage (Broadcast.MessageType Type, object Msg)
		{
			base.HandleAppMessage (Type, Msg);

			// Only CashChanged gets extra handling here; every other message type gets only the
			// base handling.
			switch (Type)
			{
			case Broadcast.MessageType.CashChanged:
                    this.View.OnUpdateView("UpdateCashAfterReceive", new object[]{});
					break;
			}
		}

		//-------------------------------------------------------------------
		IEnumerator OnPush_LoginOnOtherDeviceATH0(Dictionary<byte, object> data)
		{
			var push = new GameProtocol.ATH.ATH0_Push (data);

			// The push text is wrapped as the single argument to the view command.
			this.View.OnUpdateView("OnLoginOnOtherDeviceATH0", new object[]{push.Message});

			yield return null;
		}

		//-------------------------------------------------------------------
		IEnumerator OnPush_GetBroadCastMSG2(Dictionary<byte, object> data)
		{
			var push = new GameProtocol.MSG.MSG2_Push (data);
			// Messages is passed as the argument array itself, not wrapped in a new array as in
			// the other handlers.
			this.View.OnUpdateView("OnGetBroadCastMSG2", push.Messages);	
			
			yield return null;
		}
		//--------------------------------------------------------------------
		IEnumerator OnPush_GiveCashACC5(Dictionary<byte, object> data)
		{
			var push = new GameProtocol.ACC.ACC5_Push(data);
			// The cached user info is written before the view is refreshed, so
			// UpdateCashAfterReceive can read the new cash, VIP and VIP point values. The push
			// message is then shown through the error dialog command.
			AppConfig.ClientConfig.UserInfo.CASH_GOLD = push.Cash;
            AppConfig.ClientConfig.UserInfo.VIP = push.VipId;
            AppConfig.ClientConfig.UserInfo.VIP_POINT = push.VipPoint;
            this.View.OnUpdateView("UpdateCashAfterReceive", new object[]{});
            this.View.OnUpdateView("ShowErrorDialog", new object[]{push.Message});
			yield return null;
		}


		//--------------------------------------------------------------------
		void Request_EVN1(params object[] param)
		{
			Listener.DataListener listener = new Listener.DataListener(OnResponse_EVN1);

			GameProtocol.EVN.EVN1_Request request = new GameProtocol.EVN.EVN1_Request();
			Network.Network.SendOperation(request, listener);
		}

		//-------------------------------------------------------------------
		void Request_LogoutATH2(params object[] param)
		{
            // The logged-in flag is cleared before the request is sent and whatever the reply,
            // because OnResponse_LogoutATH2 does not inspect the response.
            AppConfig.ClientConfig.UserInfo.IS_LOGGED_IN = false;
			Listener.DataListener listener = new Listener.DataListener(OnResponse_LogoutATH2);

			GameProtocol.ATH.ATH2_Request request = new GameProtocol.ATH.ATH2_Request();
			Network.Network.SendOperation(request, listener);
		}

		//--------------------------------------------------------------------
		void Request_GetListGameATH8(params object[] param)
		{
			Listener.DataListener listener = new Listener.DataListener(OnResponse_GetListGameATH8);

			GameProtocol.ATH.ATH8_Request request = new GameProtocol.ATH.ATH8_Request();
			Network.Network.SendOperation(request, listener);
		}

		//-------------------------------------------------------------------
		IEnumerator OnResponse_EVN1(string CodeRun, Dictionary<byte, object> data)
		{
            var response = new GameProtocol.EVN.EVN1_Response(data);
            
            // Any nonzero ErrorCode counts as failure: the error text is shown and the popups are
            // not displayed.
            if (response.ErrorCode != 0) {
                    this.View.OnUpdateView("ShowErrorDialog", new object[] { response.ErrorMsg });                    
                    yield break;
            }

            // Popups is passed as the argument array itself.
            this.View.OnUpdateView("DisplayPopupEVN1", response.Popups);
            yield return null;
		}

		//-------------------------------------------------------------------
		IEnumerator OnResponse_LogoutATH2(string coderun, Dictionary<byte, object> data)
		{
			// The logout response data is not read.
			yield return null;
		}

		//--------------------------------------------------------------------
		IEnumerator OnResponse_GetListGameATH8(string coderun, Dictionary<byte, object> data)
		{
			var response = new GameProtocol.ATH.ATH8_Response(data);
			// On a nonzero ErrorCode the error dialog is shown and the game list is left as it
			// was.
			if (response.ErrorCode != 0) {
				this.View.OnUpdateView("ShowErrorDialog", new object[]{response.ErrorMsg});
				yield break;
			}
		
			// The whole Games value is wrapped as one argument.
			this.View.OnUpdateView("DisplayListGame", new object[]{response.Games});
			yield return null;
		}


		//---------------------------------------------------------------
		protected override void HandleNetworkDisconnect (object Msg)
		{
			base.HandleNetworkDisconnect (Msg);
		}
		//----------------------------------------------
		protected override void HandleNetworkDeath (object Msg)
		{
			base.HandleNetworkDeath (Msg);
		}
		//---------------------------------------------------------------
		protected override void HandleNetworkLostSession (object Msg)
		{
			base.HandleNetworkLostSession (Msg);
            // After the base handling, scene data is requested again, just as on start.
            this.View.OnUpdateView("RequestGetSceneData", new object[]{});
		}
		//---------------------------------------------------------------
		protected override void HandleNetworkConnecting (object Msg)
		{
			base.HandleNetworkConnecting (Msg);
		}
		//---------------------------------------------------------------
		protected override void HandleNetworkReconnected (object Msg)
		{
			base.HandleNetworkReconnected (Msg);

			// This direct cast throws InvalidCastException if Msg is not an ATH0_Response.
			var response = (GameProtocol.ATH.ATH0_Response)Msg;
			// The game scene is entered only when both GameId and the game server host are
			// non-empty. For example, a GameId with an empty host falls to the else branch and
			// reloads home scene data.
			if(!string.IsNullOrEmpty(response.GameId) && !string.IsNullOrEmpty(AppConfig.ServerConfig.GAMESERVER_HOST)){
				Debug.LogError("RECONNECT to GAME: " + response.GameId + ", Host: " + AppConfig.ServerConfig.GAMESERVER_HOST);
				this.View.OnUpdateView ("GoToGameScene", new object[]{response.GameId});
			}else
				this.View.OnUpdateView("RequestGetSceneData", new object[]{});
		}
		//---------------------------------------------------------------
		protected override void HandleNetworkReady (object Msg)
		{
			base.HandleNetworkReady (Msg);
		}
	}
}
