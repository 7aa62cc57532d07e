namespace BrareVo.CaoThap
{
    using System.Collections;
    using System.Collections.Generic;
    using CoreBase.Controller;
    using GameProtocol.HOL;
    using GameProtocol.SLT;
    using Interface;
    using Listener;
    using Network;

    /// <summary>
    /// Controller of the high-low card game: HOL0 state, HOL1 start, HOL2 choice and the SLT0
    /// jackpot; each reply and the HOL5 push reach the view by name.
    /// </summary>
    public class CaoThapController : UIController
    {
        public CaoThapController(IView view) : base(view) { }

        public override void StartController()
        {
            base.StartController();

            //Binding UI-Controller event
            RegisterEventHandler(Request_HOL0);
            RegisterEventHandler(Request_HOL1);
            RegisterEventHandler(Request_HOL2);
            RegisterEventHandler(Request_UpdateJackpotSLT0);

            // The panel's first open (right after the prefab loads) asks for HOL0 before this start.
            Request_HOL0();
            View.OnUpdateView("Response_ControllerStarted");
        }

        protected override void RegisterPushHandlers()
        {
            base.RegisterPushHandlers();
            PushManager.Instance.RegisterPushHandler("HOL", this);
        }

        public override void UnregisterPushHandlers()
        {
            base.UnregisterPushHandlers();
            PushManager.Instance.UnRegisterPushHandler("HOL", this);
        }

        /// <summary>
        /// Only HOL5 (the round was closed and paid out by the server) is handled.
        /// </summary>
        public override IEnumerator HandlePush(string coderun, Dictionary<byte, object> data)
        {
            switch (coderun)
            {
                case "HOL5":
                    View.OnUpdateView("Push_HOL5", new HOL5_Push(data));
                    break;
            }

            yield return null;
        }

        /// <summary>
        /// Asks for the game state, which may be a round still in progress.
        /// </summary>
        private void Request_HOL0(params object[] param)
        {
            HOL0_Request request = new HOL0_Request();
            Network.SendOperation(request, new DataListener(OnResponse_HOL0));
        }

        private IEnumerator OnResponse_HOL0(string coderun, Dictionary<byte, object> data)
        {
            View.OnUpdateView("Response_HOL0", new HOL0_Response(data));
            yield return null;
        }

        /// <summary>
        /// Starts a round: param[0] is the stake, param[1] the money type (0 gold, -1 silver).
        /// </summary>
        private void Request_HOL1(params object[] param)
        {
            HOL1_Request request = new HOL1_Request
            {
                Blind = System.Convert.ToInt64(param[0]),
                CashType = System.Convert.ToInt32(param[1])
            };
            Network.SendOperation(request, new DataListener(OnResponse_HOL1));
        }

        private IEnumerator OnResponse_HOL1(string coderun, Dictionary<byte, object> data)
        {
            View.OnUpdateView("Response_HOL1", new HOL1_Response(data));
            yield return null;
        }

        /// <summary>
        /// param[0] is the choice byte: 2 higher, 1 lower, 0 take the money.
        /// </summary>
        private void Request_HOL2(params object[] param)
        {
            HOL2_Request request = new HOL2_Request
            {
                Choose = (byte)param[0]
            };
            Network.SendOperation(request, new DataListener(OnResponse_HOL2));
        }

        private IEnumerator OnResponse_HOL2(string coderun, Dictionary<byte, object> data)
        {
            View.OnUpdateView("Response_HOL2", new HOL2_Response(data));
            yield return null;
        }

        private void Request_UpdateJackpotSLT0(params object[] param)
        {
            SLT0_Request request = new SLT0_Request
            {
                Blind = System.Convert.ToInt32(param[0]),
                GameId = "CAO_THAP",
                CashType = System.Convert.ToInt32(param[1])
            };
            Network.SendOperation(request, new DataListener(OnResponse_UpdateJackpotSLT0));
        }

        /// <summary>
        /// The view takes the jackpot value itself; a failed reply leaves the shown jackpot as it is.
        /// </summary>
        private IEnumerator OnResponse_UpdateJackpotSLT0(string coderun, Dictionary<byte, object> data)
        {
            SLT0_Response response = new SLT0_Response(data);
            if (response.ErrorCode != 0)
            {
                yield break;
            }

            View.OnUpdateView("Response_UpdateJackpotSLT0", response.Jackpot);
            yield return null;
        }
    }
}
