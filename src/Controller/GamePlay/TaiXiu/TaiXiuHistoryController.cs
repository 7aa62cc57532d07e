/*
 * Loads history data for a popup. One view event sends a BSF7 request for the history, and another
 * sends a BSF8 request for the detail list. When the error code is zero, each response's Histories
 * array goes to the view.
 */
namespace Controller.GamePlay.TaiXiu
{
    using System.Collections;
    using System.Collections.Generic;
    using Co;
    using CoreBase.Controller;
    using GameProtocol.BSF;
    using Interface;
    using Listener;
    using UnityEngine;
    using View.GamePlay.TaiXiu;

    public class TaiXiuHistoryController : UIController
    {
        public TaiXiuHistoryController(IView view) : base(view)
        {

        }

        public override void StartController()
        {
            base.StartController();
            // Neither handler reads its param; each sends a request with no fields set.
            this.RegisterEventHandler(RequestHistory);
            this.RegisterEventHandler(GetDetail);


        }
        public override void StopController()
        {
            base.StopController();
        }




        private void RequestHistory(object[] param)
        {
            DataListener dataListener = new DataListener(HandlerResponseHistory);
            BSF7_Request request = new BSF7_Request();
            Network.Network.SendOperation(request, dataListener);
        }

        private void GetDetail(object[] param)
        {
            DataListener dataListener = new DataListener(HandlerResponseDetail);
            BSF8_Request request = new BSF8_Request();
            Network.Network.SendOperation(request, dataListener);
        }

        private IEnumerator HandlerResponseHistory(string coderun, Dictionary<byte, object> data)
        {
            BSF7_Response response = new BSF7_Response(data);
            // On a non-zero error code nothing is sent to the view, so it keeps whatever it last
            // showed.
            if (response.ErrorCode != 0)
            {
                yield break;
            }
            int lenght = response.Histories.Length;

            // The array is wrapped in an object[] so that it reaches the view as one argument
            // rather than being spread as separate values.
            View.OnUpdateView("ShowHistory", new object[] { response.Histories });
            yield return null;
        }

        private IEnumerator HandlerResponseDetail(string coderun, Dictionary<byte, object> data)
        {
            BSF8_Response response = new BSF8_Response(data);
            if (response.ErrorCode != 0)
            {
                yield break;
            }
            View.OnUpdateView("ShowDetail", new object[] { response.Histories });
            yield return null;
        }

    }

}
