/*
 * Wraps the four network calls of the one-to-one chat. Listing sends MSG3 and passes the reply to
 * OnUpdateListMessage. Sending sends MSG2 and passes an MSG0_Response to OnMessageSended. Joining
 * and leaving both send MSG4, with Type 1 and Type 2, and ignore the reply. The view triggers all
 * four calls; the controller keeps no state of its own.
 */
using System.Collections;
using System.Collections.Generic;
using CoreBase.Controller;
using epic.popup;
using GameProtocol.MSG;
using Interface;
using Listener;
using Network;
using UnityEngine;


namespace epic.popup
{
    public class PopupChatWithOtherUserController : UIController
    {
        private PopupChatWithOtherUser view;

        public PopupChatWithOtherUserController(IView view) : base(view)
        {
            // The cast throws if the view is not a PopupChatWithOtherUser.
            this.view = (PopupChatWithOtherUser)view;
        }

        public override void StartController()
        {
            base.StartController();
        }


        public void Request_ListChatMSG1(long userId)
        {
            // Asks for the message list with the peer's id. The view rebuilds all rows from the
            // reply.
            var opRequest = new MSG3_Request { UserId = userId };
            DataListener handleResponse = new DataListener(OnResponse_ListChatMSG1);
            Network.Network.SendOperation(opRequest, handleResponse);
        }
        private IEnumerator OnResponse_ListChatMSG1(string CodeRun, System.Collections.Generic.Dictionary<byte, object> data)
        {
            var response = new MSG3_Response(data);
            view.OnUpdateListMessage(response);
            yield return null;
        }

        #region SEND
        public void Request_SendChatMSG0(string msg, long userId)
        {
            // Sends an MSG2 request with Type 2, the trimmed text, and the peer id. The reply is
            // decoded as MSG0_Response.
            var opRequest = new MSG2_Request { Type = 2, Message = msg, UserId = userId };
            DataListener handleResponse = new DataListener(OnResponse_SendChatMSG0);
            Network.Network.SendOperation(opRequest, handleResponse);
        }
        private IEnumerator OnResponse_SendChatMSG0(string CodeRun, System.Collections.Generic.Dictionary<byte, object> data)
        {
            var response = new MSG0_Response(data);
            view.OnMessageSended(response);
            yield return null;
        }
        #endregion

        #region Listen new messages
        public void Request_JoinChatMSG4(long userId)
        {
            // Sent when the popup has finished showing. The reply is ignored.
            var opRequest = new MSG4_Request { Type = 1, UserId = userId };
            DataListener handleResponse = new DataListener(OnResponse_JoinMSG4);
            Network.Network.SendOperation(opRequest, handleResponse);
        }
        private IEnumerator OnResponse_JoinMSG4(string CodeRun, System.Collections.Generic.Dictionary<byte, object> data)
        {
            yield return null;
        }

        public void Request_OutChatMSG4(long userId)
        {
            // Sent on dismissal with the same request class as join, but with Type 2.
            var opRequest = new MSG4_Request { Type = 2, UserId = userId };
            DataListener handleResponse = new DataListener(OnResponse_OutMSG4);
            Network.Network.SendOperation(opRequest, handleResponse);
        }
        private IEnumerator OnResponse_OutMSG4(string CodeRun, System.Collections.Generic.Dictionary<byte, object> data)
        {
            yield return null;
        }
        #endregion
    }
}
