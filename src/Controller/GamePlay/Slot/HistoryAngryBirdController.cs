/*
 * Fetches the slot's play history from the server and hands it to the view. StartController
 * registers RequestHistory and ShowDetail as UI event handlers. RequestHistory sends an SLT3
 * request. Its response handler stores the returned histories in slot3Historys and pushes
 * "ShowListHistory" to the view. ShowDetail later looks an entry up by index in that stored array,
 * so it relies on a successful response having arrived first.
 */
using System.Collections;
using System.Collections.Generic;
using CoreBase.Controller;
using UnityEngine;

namespace Controller.GamePlay.Slot
{
	public class HistoryAngryBirdController:ScreenController
    {
        private GameProtocol.SLT.Slot3History[] slot3Historys;

        public HistoryAngryBirdController(Interface.IView view)
            : base(view)
        { }

        public override void StartController()
        {
            base.StartController();
            this.RegisterEventHandler(RequestHistory);
            this.RegisterEventHandler(ShowDetail);
		}

        public override void StopController()
        {
            base.StopController();
        }

        #region HandleUIEvent
        /// <summary>
        /// Request API History
        /// </summary>
        /// <param name="param"></param>
        private void RequestHistory(object[] param)
        {
			Listener.DataListener _DataListener = new Listener.DataListener(HandlerResponseHistory);
			GameProtocol.SLT.SLT3_Request _request = new GameProtocol.SLT.SLT3_Request();
			Network.Network.SendOperation(_request, _DataListener);
        }


        private void ShowDetail(object[] param)
        {
            int index = (int)param[0];
            // Out-of-range indices are ignored; with 5 stored entries the valid range is 0 to 4,
            // so index 5 returns without updating the view.
            if (index < 0 || index >= slot3Historys.Length)
                return;
            View.OnUpdateView("ShowDetail", new object[] { slot3Historys[index] });
        }
        #endregion

        #region HandleResponse
        private IEnumerator HandlerResponseHistory(string coderun, Dictionary<byte, object> data)
        {
            GameProtocol.SLT.SLT3_Response response = new GameProtocol.SLT.SLT3_Response(data);
            // A non-zero error code ends the coroutine without touching slot3Historys or the view,
            // so any previously stored list stays in place for ShowDetail.
            if (response.ErrorCode != 0)
                yield break;
            slot3Historys = response.Histories;
            View.OnUpdateView("ShowListHistory", new object[] { slot3Historys });
            yield return null;
        }
        #endregion
    }
}
