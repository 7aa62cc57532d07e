/*
 * Sends three paged account requests for the friends popup. ACC14 is the friend search, ACC12 is
 * the friend list, and ACC13 is the friend requests. Each reply is decoded into its response class
 * and passed to the matching PopupFriendsScript method. Only the page number is sent, and nothing
 * is cached between calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using epic.common;
using GameProtocol.TAC;
using GameProtocol;
using GameProtocol.ACC;
using CoreBase.Controller;
using Listener;

namespace epic.popup 
{
    public class PopupFriendsController : UIController
    {        
        private PopupFriendsScript view;

        public PopupFriendsController(Interface.IView view) : base(view)
        {
            // The cast throws if the view is not a PopupFriendsScript.
            this.view = (PopupFriendsScript)view;
        }

        /// <summary>
        /// tìm bạn bè.
        /// </summary>
        /// <param name="page"></param>
        public void Request_ListFindFriendsACC14(int page)
        {
            var opRequest = new ACC14_Request { Page = page };
            // The handler passed here decodes the reply as ACC14_Response and forwards it to
            // OnResponse_ListFindFriend.
            DataListener handleResponse = new DataListener(OnResponse_ListWhoTrushACC11);
            Network.Network.SendOperation(opRequest, handleResponse);
        }

        private IEnumerator OnResponse_ListWhoTrushACC11(string CodeRun, Dictionary<byte, object> data)
        {
            // Builds the typed response from the byte-keyed dictionary before handing it to the
            // view.
            var response = new ACC14_Response(data);            
            view.OnResponse_ListFindFriend(response);
            yield return null;
        }

        /// <summary>
        /// Friends
        /// </summary>
        /// <param name="page"></param>
        public void Request_ListFriendsACC12(int page)
        {
            var opRequest = new ACC12_Request { Page = page };
            DataListener handleResponse = new DataListener(OnResponse_ACC12);
            // The reply goes to view.OnResponse_ListFriends as an ACC12_Response.
            Network.Network.SendOperation(opRequest, handleResponse);
        }

        private IEnumerator OnResponse_ACC12(string CodeRun, Dictionary<byte, object> data)
        {
            var response = new ACC12_Response(data);
            view.OnResponse_ListFriends(response);
            yield return null;
        }

        /// <summary>
        /// FriendRequests
        /// </summary>
        /// <param name="page"></param>
        public void Request_ListFriendRequestsACC13(int page)
        {
            var opRequest = new ACC13_Request { Page = page };
            DataListener handleResponse = new DataListener(OnResponse_ACC13);
            // The reply goes to view.OnResponse_ListFriendRequests as an ACC13_Response.
            Network.Network.SendOperation(opRequest, handleResponse);
        }

        private IEnumerator OnResponse_ACC13(string CodeRun, Dictionary<byte, object> data)
        {
            var response = new ACC13_Response(data);
            view.OnResponse_ListFriendRequests(response);
            yield return null;
        }
    }

}
