/*
 * Fetches history records for the history popup. When the view raises the RequestList_MBS3 UI
 * event, it sends an MBS3_Request over the network. The reply is parsed and its Histories are
 * passed to the view under the update name Response_MBS3, which the view registers as its handler.
 */
using System.Collections;
using System.Collections.Generic;
using CoreBase.Controller;
using GameProtocol;
using GameProtocol.MBS;
using Listener;
using Network;

namespace BrareVo.TrenDuoi
{
    public class TrenDuoiPopupHistoryController: UIController
    {
        public TrenDuoiPopupHistoryController(Interface.IView view) : base(view)
        {
        }

        public override void StartController()
        {
            base.StartController();
            RegisterEventHandler(RequestList_MBS3);
        }

        private void RequestList_MBS3(params object[] param)
        {
            MBS3_Request rq = new MBS3_Request();
            DataListener dl = new DataListener(OnResponse_ListMBS3);
            Network.Network.SendOperation(rq, dl);
        }
        
        private IEnumerator OnResponse_ListMBS3(string coderun, Dictionary<byte, object> data)
        {
            MBS3_Response response = new MBS3_Response(data);
            View.OnUpdateView("Response_MBS3", response.Histories);
            yield return null;
        }
    }
}
