/*
 * Fetches and sends chat messages for a view through network requests. On start it registers both
 * request methods with the base controller and fetches the chat list at once. Responses come back
 * through listener coroutines that pass their results to the view by a named update.
 */
using CoreBase.Controller;

using GameProtocol.MSG;
using Interface;
using Listener;
using Network;
using System.Collections;
using System.Collections.Generic;

namespace BrareVo.Pokemon
{
    public class PokemonChatController : UIController
    {
        public static byte TYPE_CHAT     = 2;
        public PokemonChatController(IView view) : base(view) { }
        public override void StartController()
        {
            base.StartController();
            RegisterEventHandler(RequestGetListChat_MSG1);
            RegisterEventHandler(RequestChat_MSG0);
            RequestGetListChat_MSG1();
        }

        private void RequestGetListChat_MSG1(params object[] param)
        {
            DataListener Handle = new DataListener(OnResponse_MSG1);
            Network.Network.SendOperation(new MSG1_Request() {
                Type = TYPE_CHAT,
            }, Handle);
        }

        private IEnumerator OnResponse_MSG1(string CodeRun, Dictionary<byte, object> data)
        {
            var response = new MSG1_Response(data);
            // A non-zero error code shows the server message in an error dialog and stops, so the
            // view receives the list only on success.
            if (response.ErrorCode != 0)
            {
                this.View.OnUpdateView("ShowErrorDialog", new object[] { response.ErrorMsg });
                yield break;
            }
            this.View.OnUpdateView("Response_MSG1", response.Chats);
            yield return null;
        }

        private void RequestChat_MSG0(params object[] param)
        {
            // Expects the message text as the first argument; a missing argument throws.
            var message = (string)param[0];
            DataListener Handle = new DataListener(OnResponse_MSG0);
            Network.Network.SendOperation(new MSG0_Request()
            {
                Type = TYPE_CHAT,
                Message = message,
            }, Handle);
        }

        private IEnumerator OnResponse_MSG0(string CodeRun, Dictionary<byte, object> data)
        {
            var response = new MSG0_Response(data);
            // The view is told that the send finished, with no payload.
            this.View.OnUpdateView("Response_MSG0");
            yield return null;
        }
    }
}
