/*
 * Turns Mini Poker UI events into server requests and passes the replies back to the view.
 * StartController binds three handlers. The spin and jackpot handlers each build a protocol
 * request and send it with a DataListener, and the matching OnResponse coroutine wraps the
 * byte-keyed reply dictionary in a response object and forwards it under a fixed event name. A bet
 * change never reaches the server.
 */
namespace BrareVo.MiniPoker
{
    using System.Collections;
    using System.Collections.Generic;
    using CoreBase.Controller;
    using GameProtocol.MPK;
    using GameProtocol.SLT;
    using Interface;
    using Listener;
    using Network;

    public class MiniPokerController : UIController
    {
        public MiniPokerController(IView view) : base(view) { }

        public override void StartController()
        {
            base.StartController();

            //Binding UI-Controller event
            RegisterEventHandler(Request_SpinMPK2);
            RegisterEventHandler(Request_ChangeBet);
            RegisterEventHandler(Request_UpdateJackpotSLT0);

            // The view is notified only after the handlers are registered, so a view that fires a
            // request in reaction finds its handler already bound.
            View.OnUpdateView("Response_ControllerStarted");
        }

        private void Request_SpinMPK2(params object[] param)
        {
            // Convert.ToInt32 accepts any convertible value for the blind, but cashType is unboxed
            // directly and must arrive as a boxed int.
            int blind = System.Convert.ToInt32(param[0]);
            int cashType = (int)param[1];
            MPK2_Request request = new MPK2_Request
            {
                Blind = blind,
                CashType = cashType
            };

            DataListener listenerResponse = new DataListener(OnResponse_SpinMPK2);

            Network.SendOperation(request, listenerResponse);
        }

        private IEnumerator OnResponse_SpinMPK2(string coderun, Dictionary<byte, object> data)
        {
            MPK2_Response response = new MPK2_Response(data);

            View.OnUpdateView("Response_Spin", response);

            yield return null;
        }

        private void Request_ChangeBet(params object[] param)
        {
            // param[0] must be a boxed int or this cast throws; the view then gets
            // Response_ChangeBet with no data and no request is sent.
            int arrangeIndex = (int)param[0];

            View.OnUpdateView("Response_ChangeBet");
        }

        private void Request_UpdateJackpotSLT0(params object[] param)
        {
            int blind = System.Convert.ToInt32(param[0]);
            int cashType = (int)param[1];

            SLT0_Request request = new SLT0_Request
            {
                Blind = blind,
                GameId = "MINI_POKER",
                CashType = cashType
            };

            DataListener listenerResponse = new DataListener(OnResponse_UpdateJackpotSLT0);

            Network.SendOperation(request, listenerResponse);
        }

        private IEnumerator OnResponse_UpdateJackpotSLT0(string coderun, Dictionary<byte, object> data)
        {
            SLT0_Response response = new SLT0_Response(data);

            View.OnUpdateView("Response_UpdateJackpotSLT0", response);

            yield return null;
        }
    }
}
