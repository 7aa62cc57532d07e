/*
 * Requests a game's top list for a view. The game id given at construction goes into each request,
 * and the response's Tops are handed to the view as "Response_ListSLT4". Unlike the chat
 * controller, it sends nothing on start, so a request happens only when the registered handler is
 * triggered.
 */
using CoreBase.Controller;
using GameProtocol.SLT;
using Interface;
using Listener;
using Network;
using System.Collections;
using System.Collections.Generic;

namespace BrareVo
{
    public class PopupVinhDanhController : UIController
    {
        string gameId;
        public PopupVinhDanhController(IView view, string gameId) : base(view) { this.gameId = gameId; }

        public override void StartController()
        {
            base.StartController();
            RegisterEventHandler(RequestList_SLT4);
        }
        public override void StopController()
        {
            base.StopController();
        }


        void RequestList_SLT4(params object[] param)
        {
            var req = new SLT4_Request();
            req.GameId = gameId;
            var handle = new DataListener(OnResponse_ListSLT4);
            Network.Network.SendOperation(req, handle);
        }
        IEnumerator OnResponse_ListSLT4(string coderun, Dictionary<byte, object> data)
        {
            var reponse = new SLT4_Response(data);
            this.View.OnUpdateView("Response_ListSLT4", reponse.Tops);
            yield return null;
        }
    }
}
