/*
 * Loads Tai Xiu round history for HistoryResultView. StartController registers RequestHistory, and
 * HistoryResultView raises "RequestHistory" once its panel has slid open. The handler sends a BSF7
 * request and turns the reply into one "ShowResult" view update per entry, and HistoryResultView
 * registers its ShowResult method to receive them.
 */
using System.Collections.Generic;
using Utilites;
using CoreBase.Controller;
using AppConfig;
using System.Collections;
using CoreBase;
using GameProtocol.BSF;
using Interface;
using Network;

namespace Controller.GamePlay.TaiXiu
{
    public class HistoryResultController : UIController
    {
        public HistoryResultController(IView view): base(view)
        {
        }

        public override void StartController()
        {
            base.StartController();
            this.RegisterEventHandler(RequestHistory);
        }

        public override void StopController()
        {
            base.StopController();
        }

        void RequestHistory(object[] param)
        {
            // The listener wraps an IEnumerator handler, so the network layer can run the reply as
            // a coroutine.
            Listener.DataListener dataListener = new Listener.DataListener(this.HandlerResponseHistory);
            BSF7_Request request = new BSF7_Request();
            Network.Network.SendOperation(request, dataListener);
        }

        IEnumerator HandlerResponseHistory(string coderun, System.Collections.Generic.Dictionary<byte, object> data)
        {
            BSF7_Response response = new BSF7_Response(data);
            
            // When the error code is non-zero the coroutine ends without updating the view, so the
            // grid stays empty.
            if (response.ErrorCode != 0)
            {
                yield break;
            }
            int lenght = response.Histories.Length;
            // Caps the output at ten entries: 25 histories send Histories[0] through Histories[9],
            // and 4 histories send all 4.
            if (lenght > 10)
            {
                lenght = 10;
            }
            for (int i = 0 ; i < lenght; i++)
            {
                this.View.OnUpdateView("ShowResult", new object[] { response.Histories[i] });
            }
            yield return null;
        }
    }
}
