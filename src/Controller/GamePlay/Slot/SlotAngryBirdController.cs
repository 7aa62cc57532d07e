/*
 * Runs a slot game screen: it sends spin, jackpot, join, leave and effect requests to the server
 * and hands each decoded response to the view. Responses reach the view either as string commands
 * through OnUpdateView or as direct calls on the typed view. Once registered, it also receives
 * pushes on the ATH, ACC and SLT channels and APP broadcasts, and gives each known push code its
 * own coroutine. The gold balance in ClientConfig.UserInfo.CASH_GOLD is overwritten by the ACC5
 * push and by a successful SLT6 response. Each overwrite is followed by a CashChanged broadcast,
 * which returns through HandleAppMessage and makes the view redraw the cash.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CoreBase.Controller;
using GameProtocol;
using Network;
using Listener;
using Broadcast;
using GameProtocol.SLT;
using View.GamePlay.Slot;
using GameProtocol.ACC;
using GameProtocol.ATH;
using AppConfig;
namespace Controller.GamePlay.Slot
{
    public class SlotAngryBirdController : ScreenController
    {
        /// <summary>
        /// Typed copy of the view, kept beside the base View so the slot-specific join, leave,
        /// player list and effect methods can be called directly.
        /// </summary>
        private SlotAngryBirdViewScript view;
        public SlotAngryBirdController(Interface.IView view) : base(view)
        {
            // The cast throws InvalidCastException if the controller is built with any other view
            // type.
            this.view = (SlotAngryBirdViewScript)view;
        }

        /// <summary>
        /// CashChanged broadcasts arrive here, including the ones this controller sends after a
        /// balance change, and ask the view to redraw the cash.
        /// </summary>
        protected override void HandleAppMessage(MessageType Type, object Msg)
        {
            base.HandleAppMessage(Type, Msg);
            switch (Type)
            {
                case MessageType.CashChanged:
                    {
                        this.View.OnUpdateView("UpdateCashChange");
                        break;
                    }
            }
        }


        protected override void HandleNetworkDeath(object Msg)
        {
            base.HandleNetworkDeath(Msg);
        }

        protected override void HandleNetworkDisconnect(object Msg)
        {
            base.HandleNetworkDisconnect(Msg);
        }

        protected override void HandleNetworkLostSession(object Msg)
        {
            base.HandleNetworkLostSession(Msg);
        }
        protected override void HandleNetworkConnected(object Msg)
        {
            base.HandleNetworkConnected(Msg);
        }
        public override void StartController()
        {
            base.StartController();
            // Wires the three events the view uses to spin, query the jackpot and start the
            // network, so these work only after StartController has run.
            RegisterEvent();
        }

        public override void StopController()
        {
            base.StopController();
        }

        /// <summary>
        /// Subscribes to the three push channels HandlePush switches on, and to APP broadcasts,
        /// which carry CashChanged.
        /// </summary>
        protected override void RegisterPushHandlers()
        {
            base.RegisterPushHandlers();
            PushManager.Instance.RegisterPushHandler("ATH", this);
            PushManager.Instance.RegisterPushHandler("ACC", this);
            PushManager.Instance.RegisterPushHandler("SLT", this); 

            BroadcastReceiver.Instance.AddMessenger(MessageCode.APP, this);

        }
        /// <summary>
        /// Mirrors RegisterPushHandlers; it is also called from the ATH0 push, so after a login on
        /// another device this controller stops getting pushes and broadcasts.
        /// </summary>
        public override void UnregisterPushHandlers()
        {
            base.UnregisterPushHandlers();

            PushManager.Instance.UnRegisterPushHandler("ATH", this);
            PushManager.Instance.UnRegisterPushHandler("ACC", this);
            PushManager.Instance.UnRegisterPushHandler("SLT", this);



            BroadcastReceiver.Instance.RemoveMessenger(MessageCode.APP, this);


        }
        protected override void RegisterMessengers()
        {
            base.RegisterMessengers();
        }
        protected override void UnregisterMessengers()
        {
            base.UnregisterMessengers();
        }

        private void RegisterEvent()
        {
            RegisterEventHandler(RequestRollCell);
            RegisterEventHandler(StartNetWork);
            RegisterEventHandler(RequestJackpot);
        }
        /// <summary>
        /// Sends an SLT2 spin at the current SlotData.BLIND stake; the result is handled in
        /// HandleResponseRollCellResult.
        /// </summary>
        private void RequestRollCell(params object[] param)
        {
            DataListener paramListener = new DataListener(HandleResponseRollCellResult);
            var Request = new GameProtocol.SLT.SLT2_Request()
            {
                Blind = global::View.GamePlay.Slot.SlotData.BLIND
            };
            Network.Network.SendOperation(Request, paramListener);
        }
        private void StartNetWork(params object[] param)
        {
            Network.Network.StartNetwork();
        }
        /// <summary>
        /// SLT0 asks for the jackpot of the current blind and game id; the answer goes to
        /// HandleResponseJackpot.
        /// </summary>
        private void RequestJackpot(params object[] param)
        {
            DataListener paramListener = new DataListener(HandleResponseJackpot);
            var Request = new GameProtocol.SLT.SLT0_Request()
            {
                Blind = global::View.GamePlay.Slot.SlotData.BLIND,
                GameId = AppConfig.GameConfig.GameID.CURRENT_GAME_ID
            };
            Network.Network.SendOperation(Request, paramListener);
        }

        /// <summary>
        /// A nonzero ErrorCode shows the server message and ends the coroutine. Otherwise the view
        /// gets win cash, main slots, win lines, win type, sub slots and current cash, in that
        /// order, and its ShowResultGame handler depends on that order.
        /// </summary>
        IEnumerator HandleResponseRollCellResult(string coderun, Dictionary<byte, object> data)
        {

            SLT2_Response response = new SLT2_Response(data);
            Debug.Log("HandleResponseRollCellResult : " + response.ErrorCode);
            if (response.ErrorCode != 0)
            {
                this.View.OnUpdateView("ShowErrorRollCell", response.ErrorMsg);
                yield break;
            }
            this.View.OnUpdateView("ShowResultGame", response.WinCash, response.MainSlots, response.WinLines, response.WinType, response.SubSlots, response.CurrentCash);

            yield return null;
        }

        IEnumerator HandleResponseJackpot(string coderun, Dictionary<byte, object> data)
        {
            SLT0_Response response = new SLT0_Response(data);
            // Jackpot value first, then the event icon, in the order the ShowJackPot handler reads
            // them.
            this.View.OnUpdateView("ShowJackPot", response.Jackpot, response.IconEvent);


            yield return null;
        }
        /// <summary>
        /// Each known code starts a separate coroutine on the shared MonoInstance instead of
        /// running inside this enumerator, which itself ends after one frame. A null or unknown
        /// code is ignored.
        /// </summary>
        public override IEnumerator HandlePush(string coderun, Dictionary<byte, object> data)
        {
            if (coderun != null)
            {
             switch (coderun)
                {
                    case "ATH0": Utilities.Custom.MonoInstance.Instance.StartCoroutine(this.OnPush_LoginOnOtherDeviceATH0(data)); break;
                    case "ACC5": Utilities.Custom.MonoInstance.Instance.StartCoroutine(this.PushACC5ADDKOIN(data)); break;
                    case "SLT5": Utilities.Custom.MonoInstance.Instance.StartCoroutine(this.OnPush_UpdateListPlayerSLT5(data)); break;
                    case "SLT6": Utilities.Custom.MonoInstance.Instance.StartCoroutine(this.OnPush_EffectSLT6(data)); break;


                }


            }

            yield return null;
        }
        IEnumerator OnPush_LoginOnOtherDeviceATH0(Dictionary<byte, object> data)
        {
            ATH0_Push push = new ATH0_Push(data);
            // Unregistering comes before the view update, so no further pushes are handled while
            // the view reacts to the login elsewhere.
            this.UnregisterPushHandlers();
            this.View.OnUpdateView("OnLoginOnOtherDeviceATH0", push.Message);
            yield return null;
        }


        IEnumerator PushACC5ADDKOIN(Dictionary<byte, object> data)
        {
            ACC5_Push push = new ACC5_Push(data);
            // The pushed value replaces the balance outright instead of being added to it. The
            // CashChanged broadcast below then refreshes the display through HandleAppMessage.
            ClientConfig.UserInfo.CASH_GOLD = push.Cash;

            this.View.OnUpdateView("ShowNoti", push.Message);
            BroadcastReceiver.Instance.BroadcastMessage(MessageCode.APP, MessageType.CashChanged, null);
            yield return null;
        }

        /// <summary>
        /// The response to this join request goes straight to the typed view as an SLT5_Response.
        /// </summary>
        public void Request_JoinGameSLT5()
        {

            SLT5_Request sendPack = new SLT5_Request();
            DataListener listener = new DataListener(OnResponse_SLT5);
            Network.Network.SendOperation(sendPack, listener);
        }

        IEnumerator OnResponse_SLT5(string coderun, Dictionary<byte, object> data)
        {

            SLT5_Response response = new SLT5_Response(data);
            this.view.OnResponse_JoinGame(response);
            yield return null;
        }

        public void Request_OutGameSLT7()
        {

            SLT7_Request sendPack = new SLT7_Request();
            DataListener listener = new DataListener(OnResponse_SLT7);
            Network.Network.SendOperation(sendPack, listener);
        }
        IEnumerator OnResponse_SLT7(string coderun, Dictionary<byte, object> data)
        {

            SLT7_Response response = new SLT7_Response(data);
            view.OnResponse_OutGame(response);
            yield return null;
        }
        /// <summary>
        /// The SLT5 code serves both as the join reply and as a pushed update of the player list;
        /// this is the push path, reached through HandlePush.
        /// </summary>
        IEnumerator OnPush_UpdateListPlayerSLT5(Dictionary<byte, object> data)
        {

            SLT5_Push response = new SLT5_Push(data);
            view.OnPush_UpdateListPlayer(response);
            yield return null;
        }

        IEnumerator OnPush_EffectSLT6(Dictionary<byte, object> data)
        {
            SLT6_Push push = new SLT6_Push(data);
            view.OnPush_Effect(push);
            yield return null;
        }

        /// <summary>
        /// Sends an effect action to player toId and takes its reply in OnResponse_SLT6; effects
        /// that other players send arrive as SLT6 pushes instead.
        /// </summary>
        public void Request_EffectSLT6(long toId, string action)
        {
            DataListener listener = new DataListener(OnResponse_SLT6);
            var Request = new SLT6_Request()
            {
                ToID = toId,
                Action = action       
            };
            Network.Network.SendOperation(Request, listener);
        }
        /// <summary>
        /// The balance changes only when ErrorCode is 0 and CurrentCash is not negative. For
        /// example, ErrorCode 0 with CurrentCash -1 leaves CASH_GOLD as it was and sends no
        /// broadcast. The view receives the response in every case.
        /// </summary>
        IEnumerator OnResponse_SLT6(string coderun, Dictionary<byte, object> data)
        {
            SLT6_Response response = new SLT6_Response(data);
            if (response.ErrorCode == 0)
            {
                if (response.CurrentCash >= 0)
                { 
                    ClientConfig.UserInfo.CASH_GOLD = response.CurrentCash;
                    BroadcastReceiver.Instance.BroadcastMessage(MessageCode.APP, MessageType.CashChanged, null);
                }    
            }    
            view.OnResponse_Effect(response);
            yield return null;
        }
    }
}
