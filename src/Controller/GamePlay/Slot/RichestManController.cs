namespace Controller.GamePlay.Slot
{
    using System.Collections;
    using System.Collections.Generic;
    using CoreBase.Controller;
    using GameProtocol.SLT;
    using Interface;
    using Listener;

    /// <summary>
    /// Controller of the richest-man panel: asks the server for a game's top players (SLT4) and
    /// hands the rows to the view as a "ShowDataRichestMan" update.
    /// </summary>
    public class RichestManController : UIController
    {
        public RichestManController(IView view) : base(view)
        {
        }

        public override void StartController()
        {
            base.StartController();
            // The view raises "RequestRichestMan" with the game id once its panel has opened.
            this.RegisterEventHandler(RequestRichestMan);
        }

        private void RequestRichestMan(object[] param)
        {
            DataListener dataListener = new DataListener(HandlerResponseRichestMan);
            SLT4_Request request = new SLT4_Request()
            {
                GameId = (string)param[0]
            };
            Network.Network.SendOperation(request, dataListener);
        }

        /// <summary>
        /// A nonzero error code leaves the panel as it is.
        /// </summary>
        private IEnumerator HandlerResponseRichestMan(string coderun, Dictionary<byte, object> data)
        {
            SLT4_Response response = new SLT4_Response(data);
            if (response.ErrorCode != 0)
            {
                yield break;
            }
            View.OnUpdateView("ShowDataRichestMan", new object[] { response.Tops ?? new TopGame[0] });
            yield return null;
        }
    }
}
