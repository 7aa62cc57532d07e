/*
 * Sends a paged ACC11 request for the trust list and passes each decoded ACC11_Response back to
 * the PopupWhoTrustScript view. The network layer calls the response handler as a coroutine-shaped
 * callback with the raw byte-keyed dictionary.
 */
using System.Collections;
using System.Collections.Generic;
using CoreBase.Controller;
using Interface;
using Listener;
using Network;
using UnityEngine;
using GameProtocol.ACC;

namespace epic.home
{
    public class PopupWhoTrustController : UIController
    {
        private PopupWhoTrustScript view;

        public PopupWhoTrustController(IView view) : base(view)
        {
            // The cast throws if the view is not a PopupWhoTrustScript.
            this.view = (PopupWhoTrustScript)view;
        }

        public override void StartController()
        {
            base.StartController();
        }


        /// <summary>
        /// Lấy danh sách WHOTRUST
        /// </summary>
        public void Request_ListWhoTrushACC11(int page)
        {
            var opRequest = new ACC11_Request { Page = page };
            // The listener decodes the reply and hands it to view.OnUpdateListWhoTrust, which
            // rebuilds the rows.
            DataListener handleResponse = new DataListener(OnResponse_ListWhoTrushACC11);
            Network.Network.SendOperation(opRequest, handleResponse);
        }
        private IEnumerator OnResponse_ListWhoTrushACC11(string CodeRun, System.Collections.Generic.Dictionary<byte, object> data)
        {
            var response = new ACC11_Response(data);
            view.OnUpdateListWhoTrust(response);
            yield return null;
        }
    }

}
