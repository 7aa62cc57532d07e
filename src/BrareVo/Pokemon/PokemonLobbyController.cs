/*
 * Controls the slot lobby. On start it registers the jackpot-list event and sends that request
 * once straight away. It subscribes only to ATH and ACC pushes. A login-from-elsewhere push and a
 * cash update go to the view under lobby-specific event names, and the cash update is also
 * broadcast app-wide. The network lifecycle overrides call the base handler and then only log.
 */
using GameProtocol.ACC;
using GameProtocol.ATH;
using GameProtocol.SLF;
using Interface;
using Utilities.Custom;
using Broadcast;
using CoreBase.Controller;
using Network;
using Listener;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BrareVo.Pokemon
{
    public class PokemonLobbyController : ScreenController
    {
        public PokemonLobbyController(IView view) : base(view)
        {
        }

        public override void StartController()
        {
            base.StartController();
            // Registering lets the view ask again later; the direct call below loads the list as
            // soon as the lobby starts.
            RegisterEventHandler(Request_ListJackpotSLF0);
            // Called with an empty params array, which is fine because the handler reads no
            // arguments.
            Request_ListJackpotSLF0();
        }

        public override void StopController()
        {
            base.StopController();
            
        }

        protected override void RegisterPushHandlers()
        {
            base.RegisterPushHandlers();
            // SLF is not subscribed here, so game pushes such as SLF4 and SLF5 are not received in
            // the lobby.
            PushManager.Instance.RegisterPushHandler("ATH", this);
            PushManager.Instance.RegisterPushHandler("ACC", this);

        }

        public override void UnregisterPushHandlers()
        {
            base.UnregisterPushHandlers();
            PushManager.Instance.UnRegisterPushHandler("ATH", this);
            PushManager.Instance.UnRegisterPushHandler("ACC", this);
        }

        public override IEnumerator HandlePush(string coderun, Dictionary<byte, object> data)
        {
            // Codes other than ATH0 and ACC5 are ignored.
            switch (coderun)
            {
                case "ATH0":
                    yield return MonoInstance.Instance.StartCoroutine(HandlerPush_UserLoginOtherDeviceATH0(coderun, data));
                    break;
                case "ACC5":
                    yield return MonoInstance.Instance.StartCoroutine(HandlerPush_UpdateUserCashACC5(coderun, data));
                    break;
                   
            }
            yield return null;
        }

        IEnumerator HandlerPush_UserLoginOtherDeviceATH0(string coderun, Dictionary<byte, object> data)
        {
            GameProtocol.ATH.ATH0_Push push = new GameProtocol.ATH.ATH0_Push(data);
            // Unsubscribes before notifying the view, so nothing more arrives after the
            // login-elsewhere notice.
            UnregisterPushHandlers();

            View.OnUpdateView("Push_UserLoginOtherDeviceATH0", push.Message);
            yield return null;
        }

        IEnumerator HandlerPush_UpdateUserCashACC5(string coderun, Dictionary<byte, object> data)
        {
            GameProtocol.ACC.ACC5_Push push = new GameProtocol.ACC.ACC5_Push(data);
            View.OnUpdateView("Push_UpdateUserCashACC5", push.Cash, push.Message);

            // Cash changes are also broadcast app-wide so other listeners refresh; the stored cash
            // is not written here.
            BroadcastReceiver.Instance.BroadcastMessage(MessageCode.APP, MessageType.CashChanged);
            
            yield return null;
        }


        private void Request_ListJackpotSLF0(params object[] param)
        {
            SLF0_Request request = new SLF0_Request();

            DataListener listener = new DataListener(OnResponse_ListJackpotSLF0);
            Network.Network.SendOperation(request, listener);
        }

        IEnumerator OnResponse_ListJackpotSLF0(string coderun, Dictionary<byte, object> data)
        {
            SLF0_Response response = new SLF0_Response(data);

            // The whole parsed response goes to the view, which reads the jackpot values from it.
            View.OnUpdateView("Response_ListJackpotSLF0", response);
            yield return null;
        }

        protected override void HandleNetworkConnected(object Msg)
        {
            // Each network override calls the base handler first, keeping its behaviour, and only
            // adds a log line.
            base.HandleNetworkConnected(Msg);
            Debug.Log("--Network: HandleNetworkConnected");
        }

        protected override void HandleNetworkConnecting(object Msg)
        {
            base.HandleNetworkConnecting(Msg);
            Debug.Log("--Network: HandleNetworkConnecting");
        }

        protected override void HandleNetworkDeath(object Msg)
        {
            base.HandleNetworkDeath(Msg);
            Debug.Log("--Network: HandleNetworkDeath");
        }

        protected override void HandleNetworkDisconnect(object Msg)
        {
            base.HandleNetworkDisconnect(Msg);
            Debug.Log("--Network: HandleNetworkDisconnect");
        }

        protected override void HandleNetworkReady(object Msg)
        {
            base.HandleNetworkReady(Msg);
            Debug.Log("--Network: HandleNetworkReady");
        }

        protected override void HandleNetworkReconnected(object Msg)
        {
            base.HandleNetworkReconnected(Msg);
            Debug.Log("--Network: HandleNetworkReconnected");
        }

        
    }

}
