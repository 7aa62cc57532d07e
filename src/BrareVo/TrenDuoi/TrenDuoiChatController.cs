/*
 * Sends chat requests to the server and hands the answers back to its view. StartController
 * registers the two request methods, which the view triggers by their method names as strings, and
 * then asks for the chat list at once. Each response coroutine wraps the server dictionary in a
 * typed response and calls OnUpdateView with a matching event name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CoreBase.Controller;
using Interface;
using CoreBase;
using GameProtocol.MSG;
using Listener;
using Network;

namespace BrareVo.TrenDuoi
{
    public class TrenDuoiChatController : UIController
    {
        /// <summary>
        /// Sent as the Type of both the list request and the send request.
        /// </summary>
        public static byte TYPE_CHAT = 0;

        public TrenDuoiChatController(IView view) : base(view)
        {

        }

        public override void StartController()
        {
            base.StartController();

            RegisterEventHandler(RequestGetListChat_MSG1);
            RegisterEventHandler(RequestChat_MSG0);

            RequestGetListChat_MSG1();
        }

        private void RequestGetListChat_MSG1(params object[] param)
        {
            DataListener listener = new DataListener(OnResponse_MSG1);
            MSG1_Request req = new MSG1_Request()
            {
                Type = TYPE_CHAT
            };

            Network.Network.SendOperation(req, listener);
        }

        private IEnumerator OnResponse_MSG1(string CodeRun, Dictionary<byte, object> data)
        {
            MSG1_Response response = new MSG1_Response(data);
            if (response.ErrorCode != 0)
            {
                // On a non-zero error code the view gets the error text instead, and no list
                // update is sent.
                View.OnUpdateView("ShowErrorDialog", response.ErrorMsg);
                yield break;
            }

            View.OnUpdateView("Response_MSG1", response.Chats);

            yield return null;
        }

        private void RequestChat_MSG0(params object[] param)
        {
            // param[0] must be a string; the chat view passes the trimmed message.
            string message = (string)param[0];

            DataListener listener = new DataListener(OnResponse_MSG0);
            MSG0_Request req = new MSG0_Request()
            {
                Type = TYPE_CHAT,
                Message = message
            };

            Network.Network.SendOperation(req, listener);
        }

        private IEnumerator OnResponse_MSG0(string CodeRun, Dictionary<byte, object> data)
        {
            MSG0_Response response = new MSG0_Response(data);

            // No data is passed along and the error code is not read, so the view only learns that
            // a reply arrived.
            View.OnUpdateView("Response_MSG0");

            yield return null;
        }
    }
}
