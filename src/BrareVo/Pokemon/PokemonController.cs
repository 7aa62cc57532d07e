/*
 * Controls the slot game screen. It registers view events for bet change, spin, demo spin and
 * jackpot refresh, then tells the view it is ready. It also subscribes to the ATH, ACC and SLF
 * push groups and routes known push codes to handlers. Each network request sends a protocol
 * object with a DataListener. That listener's coroutine parses the reply and forwards it to the
 * view, either as a named update event or as a direct call on PokemonScript. Cash changes are
 * broadcast app-wide so other screens can refresh.
 */
using Utilities.Custom;
using GameProtocol.ACC;
using GameProtocol.ATH;
using GameProtocol.SLF;
using GameProtocol.SLT;
using Interface;
using Broadcast;
using CoreBase.Controller;
using Listener;
using Network;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BrareVo.Pokemon
{
    public class PokemonController : ScreenController
    {

        /// <summary>
        /// The same view as the base class's View, kept typed for direct calls; the constructor
        /// cast throws if the view is not a PokemonScript.
        /// </summary>
        private PokemonScript view;

        public PokemonController(IView view) : base(view)
        {
            this.view = (PokemonScript)view;
        }

        public override void StartController()
        {
            base.StartController();            
            
            RegisterEventHandler(Request_ChangeBet);
            RegisterEventHandler(Request_SpinSLF2);
            RegisterEventHandler(Request_TestSpinSLF2);
            RegisterEventHandler(Request_UpdateJackpotSLT0);
            // Sent after the handlers are registered, so the view can safely send requests once it
            // hears this.
            View.OnUpdateView("Response_ControllerStarted");
        }

        protected override void HandleNetworkReconnected(object Msg)
        {
            base.HandleNetworkReconnected(Msg);
            // After a reconnect the view is told to reset, since game state may have changed while
            // offline.
            View.OnUpdateView("ResetGame");
        }

        protected override void RegisterPushHandlers()
        {
            base.RegisterPushHandlers();
            // Subscribes by prefix; of the SLF group only SLF4 and SLF5 are handled below.
            PushManager.Instance.RegisterPushHandler("ATH", this);
            PushManager.Instance.RegisterPushHandler("ACC", this);

            PushManager.Instance.RegisterPushHandler("SLF", this);
        }

        public override void UnregisterPushHandlers()
        {
            base.UnregisterPushHandlers();
            PushManager.Instance.UnRegisterPushHandler("ATH", this);
            PushManager.Instance.UnRegisterPushHandler("ACC", this);

            PushManager.Instance.UnRegisterPushHandler("SLF", this);
        }

        public override IEnumerator HandlePush(string coderun, Dictionary<byte, object> data)
        {
            // Any other code falls through to the final yield and is ignored.
            switch (coderun)
            {
                case "ATH0":
                    yield return MonoInstance.Instance.StartCoroutine(HandlerPush_ATH0(coderun, data));
                    break;
                case "ACC5":
                    yield return MonoInstance.Instance.StartCoroutine(HandlerPush_ACC5(coderun, data));
                    break;
                case "SLF4":
                    yield return MonoInstance.Instance.StartCoroutine(OnPush_UpdateListPlayerSLF4(data));
                    break;
                case "SLF5":
                    yield return MonoInstance.Instance.StartCoroutine(OnPush_EffectSLF5(data));
                    break;
            }
            yield return null;
        }

        IEnumerator HandlerPush_ATH0(string coderun, Dictionary<byte, object> data)
        {
            GameProtocol.ATH.ATH0_Push push = new GameProtocol.ATH.ATH0_Push(data);
            // Unsubscribes from all push groups before telling the view, so no further pushes
            // reach this controller.
            UnregisterPushHandlers();

            View.OnUpdateView("Push_ATH0", push.Message);
            yield return null;
        }

        IEnumerator HandlerPush_ACC5(string coderun, Dictionary<byte, object> data)
        {
            GameProtocol.ACC.ACC5_Push push = new GameProtocol.ACC.ACC5_Push(data);
            // Passes cash and message to the view, but this handler does not write the stored cash
            // itself.
            View.OnUpdateView("Push_ACC5", push.Cash, push.Message);

            BroadcastReceiver.Instance.BroadcastMessage(MessageCode.APP, MessageType.CashChanged);

            yield return null;
        }

        private void Request_ChangeBet(params object[] param)
        {
            // Sends nothing over the network; it only echoes the event back to the view.
            View.OnUpdateView("Response_ChangeBet");
        }

        private void Request_SpinSLF2(params object[] param)
        {
            // param[0] may be any value convertible to int; param[1] must be the byte[] of
            // selected lines, or the cast throws.
            int blind = System.Convert.ToInt32(param[0]);
            byte[] lines = (byte[])param[1];

            SLF2_Request request = new SLF2_Request()
            {
                Blind = blind,
                Lines = lines,
            };

            DataListener listener = new DataListener(OnResponse_SpinSLF2);
            Network.Network.SendOperation(request, listener);
        }

        /// <summary>
        /// The parsed response goes to the view unchanged, including error codes, as
        /// "Response_SpinSLF2".
        /// </summary>
        IEnumerator OnResponse_SpinSLF2(string coderun, Dictionary<byte, object> data)
        {
            SLF2_Response response = new SLF2_Response(data);

            View.OnUpdateView("Response_SpinSLF2", response);
            yield return null;
        }

        private void Request_UpdateJackpotSLT0(params object[] param)
        {
            int blind = System.Convert.ToInt32(param[0]);

            SLT0_Request request = new SLT0_Request()
            {
                Blind = blind,
                GameId = "SLOT5"
            };

            DataListener listener = new DataListener(OnResponse_UpdateJackpotSLT0);
            Network.Network.SendOperation(request, listener);
        }

        IEnumerator OnResponse_UpdateJackpotSLT0(string coderun, Dictionary<byte, object> data)
        {
            SLT0_Response response = new SLT0_Response(data);

            View.OnUpdateView("Response_UpdateJackpotSLT0", response);
            yield return null;
        }

        private void Request_TestSpinSLF2(params object[] param)
        {
            int blind = System.Convert.ToInt32(param[0]);
            byte[] lines = (byte[])param[1];
            // The unboxing cast needs a boxed long; an int or other boxed type throws
            // InvalidCastException.
            long currentCash = (long)param[2];
             // Builds the result locally through PokemonSpinDemo, with no network request.
             SLF2_Response response = PokemonSpinDemo.GetInstance().GetResult(blind, lines, currentCash);

            View.OnUpdateView("Response_TestSpinSLF2", response);
        }


        /// <summary>
        /// Called directly by the view; the reply goes to OnResponse_JoinGame rather than through a
        /// named event.
        /// </summary>
        public void Request_JoinGameSLF4()
        {
            SLF4_Request request = new SLF4_Request();

            DataListener listener = new DataListener(OnResponse_SLF4);
            Network.Network.SendOperation(request, listener);
        }

        IEnumerator OnResponse_SLF4(string coderun, Dictionary<byte, object> data)
        {
            SLF4_Response response = new SLF4_Response(data);

            view.OnResponse_JoinGame(response);
            yield return null;
        }

        /// <summary>
        /// Leave-game request; its reply likewise goes straight to the view's OnResponse_OutGame.
        /// </summary>
        public void Request_OutGameSLF6()
        {
            SLF6_Request request = new SLF6_Request();

            DataListener listener = new DataListener(OnResponse_SLF6);
            Network.Network.SendOperation(request, listener);
        }

        IEnumerator OnResponse_SLF6(string coderun, Dictionary<byte, object> data)
        {
            SLF6_Response response = new SLF6_Response(data);

            view.OnResponse_OutGame(response);
            yield return null;
        }

        IEnumerator OnPush_UpdateListPlayerSLF4(Dictionary<byte, object> data)
        {
            SLF4_Push response = new SLF4_Push(data);

            view.OnPush_UpdateListPlayer(response);
            yield return null;
        }

        IEnumerator OnPush_EffectSLF5(Dictionary<byte, object> data)
        {
            SLF5_Push push = new SLF5_Push(data);

            view.OnPush_Effect(push);
            yield return null;
        }

        /// <summary>
        /// Sends an effect action aimed at the player with id toId.
        /// </summary>
        public void Request_EffectSLF5(long toId, string action)
        {
            DataListener listener = new DataListener(OnResponse_SLF5);

            SLF5_Request request = new SLF5_Request()
            {
                ToID = toId,
                Action = action
            };

            Network.Network.SendOperation(request, listener);
        }

        IEnumerator OnResponse_SLF5(string coderun, Dictionary<byte, object> data)
        {
            SLF5_Response response = new SLF5_Response(data);
            // Stored cash is updated and broadcast only for error code 0 with a non-negative
            // balance; the view still receives every response, including failures.
            if (response.ErrorCode == 0 && response.CurrentCash >= 0)
            {
                AppConfig.ClientConfig.UserInfo.CASH_GOLD = response.CurrentCash;
                BroadcastReceiver.Instance.BroadcastMessage(MessageCode.APP, MessageType.CashChanged);
            }

            view.OnResponse_Effect(response);
            yield return null;
        }
    }
}
