/*
 * Sends the ACC18 VIP-list request and hands the parsed response to PopupVip, which checks the
 * error code itself.
 */
using UnityEngine;
using System.Collections;
using Interface;
using GameProtocol.ACC;
using Listener;
using System.Collections.Generic;
using Network;

namespace epic.popup
{
    public class PopupVipController : CoreBase.Controller.UIController
    {
        PopupVip view;

        public PopupVipController(IView view) : base(view)
        {
            this.view = (PopupVip)view;
        }

        #region ACC18 (Get list vip)
        public void Request_GetListVipACC18()
        {

            ACC18_Request request = new ACC18_Request();
            DataListener dataListener = new DataListener(new HandleResponse(this.HandlerResponse_ACC18));
            Network.Network.SendOperation(request, dataListener);
        }
        IEnumerator HandlerResponse_ACC18(string CodeRun, Dictionary<byte, object> data)
        {
            // The whole response is forwarded, including on an error, so the view decides what to
            // show.
            ACC18_Response response = new ACC18_Response(data);
            view.OnResponse_GetListVip(response);

            yield return null;
        }
        #endregion
    }
}
