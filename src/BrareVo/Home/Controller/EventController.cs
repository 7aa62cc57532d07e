using System.Collections;
using System.Collections.Generic;
using CoreBase.Controller;

namespace BrareVo.Home.Controller
{
    /// <summary>
    /// Controller of the events box: EVN0 fetches the list of events.
    /// </summary>
    public class EventController : PopupController
    {
        public EventController(Interface.IView view) : base(view)
        {
        }

        public override void StartController()
        {
            base.StartController();
            RegisterEventHandler(this.Request_GetListEventEVN0);
        }

        void Request_GetListEventEVN0(params object[] param)
        {
            Listener.DataListener listener = new Listener.DataListener(OnResponse_GetListEventEVN0);

            GameProtocol.EVN.EVN0_Request request = new GameProtocol.EVN.EVN0_Request();
            Network.Network.SendOperation(request, listener);
        }

        IEnumerator OnResponse_GetListEventEVN0(string coderun, Dictionary<byte, object> data)
        {
            var response = new GameProtocol.EVN.EVN0_Response(data);
            // A nonzero ErrorCode shows the error text; an answer without events shows an empty box.
            if (response.ErrorCode != 0)
            {
                this.View.OnUpdateView("ShowErrorDialog", new object[] { response.ErrorMsg });
                yield break;
            }

            this.View.OnUpdateView("DisplayListEvent", new object[] { response.Events ?? new GameProtocol.EVN.EventDetail[0] });
            yield return null;
        }
    }
}
