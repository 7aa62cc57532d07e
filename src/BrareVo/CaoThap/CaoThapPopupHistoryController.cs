namespace BrareVo.CaoThap
{
    using System.Collections;
    using System.Collections.Generic;
    using CoreBase.Controller;
    using GameProtocol.HOL;
    using Interface;
    using Listener;

    /// <summary>
    /// Loads the player's past high-low rounds (HOL3) for the history popup.
    /// </summary>
    public class CaoThapPopupHistoryController : UIController
    {
        public CaoThapPopupHistoryController(IView view) : base(view) { }

        public override void StartController()
        {
            base.StartController();
            // HighLowHistory travels inside HOL3_Response, so it has to be registered before the
            // reply can be read.
            Network.Network.RegisterPhotonObject(typeof(HighLowHistory), HighLowHistory.RegisterType, HighLowHistory.Serialize, HighLowHistory.Desserialize);

            //Binding UI-Controller event
            RegisterEventHandler(RequestList_HOL3);
        }

        private void RequestList_HOL3(params object[] param)
        {
            HOL3_Request request = new HOL3_Request();

            DataListener listenerResponse = new DataListener(OnResponse_ListHOL3);
            Network.Network.SendOperation(request, listenerResponse);
        }

        /// <summary>
        /// Errors leave the list as it is; a reply without histories shows an empty list.
        /// </summary>
        private IEnumerator OnResponse_ListHOL3(string coderun, Dictionary<byte, object> data)
        {
            HOL3_Response response = new HOL3_Response(data);
            if (response.ErrorCode != 0)
            {
                yield break;
            }

            View.OnUpdateView("Response_HOL3", response.Histories ?? new HighLowHistory[0]);

            yield return null;
        }
    }
}
