/*
 * Fetches history data for the SoiCau popup. The RequestList_MBS4 UI event sends an MBS4_Request,
 * and the reply is parsed into an MBS4_Response and handed to the view under Response_MBS4.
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
    public class TrenDuoiPopupSoiCauController: UIController
    {
        public TrenDuoiPopupSoiCauController(Interface.IView view) : base(view)
        {
        }

        public override void StartController()
        {
            base.StartController();
            RegisterEventHandler(RequestList_MBS4);
        }

        private void RequestList_MBS4(params object[] param)
        {
            MBS4_Request rq = new MBS4_Request();
            DataListener dl = new DataListener(OnResponse_ListMBS4);
            Network.Network.SendOperation(rq, dl);
        }
        
        private IEnumerator OnResponse_ListMBS4(string coderun, Dictionary<byte, object> data)
        {
            MBS4_Response response = new MBS4_Response(data);
            // Histories is wrapped as the only element of a new object array, so it reaches the
            // view as one argument rather than as the argument list itself.
            View.OnUpdateView("Response_MBS4", new object[] { response.Histories });
            yield return null;
        }
    }
}
