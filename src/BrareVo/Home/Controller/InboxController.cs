/*
 * Turns inbox and charging UI events into network requests, and passes each server reply back to
 * the view as a named update. The view calls Request_ANN0 to get the announcement categories and
 * Request_ANN1 for each category. Every request is paired with a listener coroutine that builds
 * the response object. On a non-success code the coroutine shows an error dialog and stops;
 * otherwise it forwards the data. Announcement lists are kept per category, so returning to a tab
 * with a non-empty list skips the network. The two charging handlers store the new user cash
 * before telling the view.
 */
using CoreBase.Controller;
using System.Collections;
using System.Collections.Generic;

namespace BrareVo.Home.Controller
{
    public class InboxController : PopupController
    {
        /// <summary>
        /// Category of the ANN1 request now awaiting its reply. OnResponse_ANN1 files the result
        /// under this value, so the code relies on only one such request being outstanding at a
        /// time.
        /// </summary>
        private byte cacheCateId;
        /// <summary>
        /// Announcement lists by category id. OnResponse_ANN1 fills it and Request_ANN1 reads it. A
        /// stored empty array counts as not cached and is requested again.
        /// </summary>
        private Dictionary<byte, GameProtocol.ANN.Announce[]> cacheAnn = new Dictionary<byte, GameProtocol.ANN.Announce[]>();

        public InboxController(Interface.IView view) : base(view)
        {
        }

        public override void StartController()
        {
            base.StartController();
            // The view invokes these handlers by these exact names through OnHandleUIEvent.
            // Replies go back through View.OnUpdateView under names that InboxScript registers.
            RegisterEventHandler(Request_ANN0);
            RegisterEventHandler(Request_ANN1);

            RegisterEventHandler(Request_ChargingCardTelcomPAY2);
            RegisterEventHandler(Request_ChargingGiftCodeACC9);
        }

        private void Request_ANN0(params object[] param)
        {
            Listener.DataListener listener = new Listener.DataListener(OnResponse_ANN0);
            GameProtocol.ANN.ANN0_Request data = new GameProtocol.ANN.ANN0_Request();
            Network.Network.SendOperation(data, listener);
        }

        private void Request_ANN1(params object[] param)
        {
            // The view passes a byte here. Unboxing to byte throws InvalidCastException if a boxed
            // int arrives instead.
            byte cateId = (byte)param[0];
            // A hit answers from memory with no network call. For example, a second click on
            // category 2, after it returned three announcements, redraws those three at once.
            if (cacheAnn.ContainsKey(cateId) && cacheAnn[cateId].Length > 0)
            {
                View.OnUpdateView("OnDisplayContentLeft", cacheAnn[cateId]);
            }
            else
            {
                // The category is remembered before sending because the reply is matched back to
                // it only through this field.
                cacheCateId = cateId;
                Listener.DataListener listener = new Listener.DataListener(OnResponse_ANN1);
                GameProtocol.ANN.ANN1_Request data = new GameProtocol.ANN.ANN1_Request();
                data.CateId = cateId;
                Network.Network.SendOperation(data, listener);
            }
        }

        private IEnumerator OnResponse_ANN0(string CodeRun, Dictionary<byte, object> data)
        {
            GameProtocol.ANN.ANN0_Response response = new GameProtocol.ANN.ANN0_Response(data);
            if (response.ErrorCode != GameProtocol.ERROR_COMMON.SUCCESS)
            {
                View.OnUpdateView("ShowErrorDialog", response.ErrorMsg);
                yield break;
            }
            View.OnUpdateView("OnDisplayInboxTab", response.AnnCates);
            yield return null;
        }

        private IEnumerator OnResponse_ANN1(string CodeRun, Dictionary<byte, object> data)
        {
            GameProtocol.ANN.ANN1_Response response = new GameProtocol.ANN.ANN1_Response(data);
            if (response.ErrorCode != GameProtocol.ERROR_COMMON.SUCCESS)
            {
                View.OnUpdateView("ShowErrorDialog", response.ErrorMsg);
                yield break;
            }
            // The entry is overwritten as well as added, so a category whose cached list was
            // empty, and was therefore requested again, gets the new list.
            if (!cacheAnn.ContainsKey(cacheCateId))
            {
                cacheAnn.Add(cacheCateId, response.Announces);
            }
            else
            {
                cacheAnn[cacheCateId] = response.Announces;
            }
            View.OnUpdateView("OnDisplayContentLeft", response.Announces);
            yield return null;
        }

        private void Request_ChargingCardTelcomPAY2(object[] param)
        {
            Listener.DataListener listener = new Listener.DataListener(this.OnResponse_ChargingCardTelcomPAY2);
            GameProtocol.PAY.PAY2_Request data = new GameProtocol.PAY.PAY2_Request();
            data.Telco = (string)param[0];
            data.CardNumber = (string)param[1];
            data.Seri = (string)param[2];
            data.Cash = (int)param[3];
            Network.Network.SendOperation(data, listener);
        }

        private IEnumerator OnResponse_ChargingCardTelcomPAY2(string coderun, Dictionary<byte, object> data)
        {
            GameProtocol.PAY.PAY2_Response response = new GameProtocol.PAY.PAY2_Response(data);
            if (response.ErrorCode != GameProtocol.ERROR_COMMON.SUCCESS)
            {
                View.OnUpdateView("ShowErrorDialog", response.ErrorMsg);
                yield break;
            }
            // A negative Cash leaves the stored user info untouched and sends no CashChanged
            // broadcast. The view is still updated with the value and the message.
            if (response.Cash >= 0)
            {
                AppConfig.ClientConfig.UserInfo.CASH_GOLD = response.Cash;
                AppConfig.ClientConfig.UserInfo.VIP_POINT = response.VipPoint;
                AppConfig.ClientConfig.UserInfo.VIP = response.VipId;
                // Listeners of the APP broadcast learn of the new balance only after all three
                // user fields have been set.
                Broadcast.BroadcastReceiver.Instance.BroadcastMessage(Broadcast.MessageCode.APP, Broadcast.MessageType.CashChanged);
            }

            View.OnUpdateView("History_UpdateCashAfterCharging", response.Cash, response.Msg);
            yield return null;
        }

        private void Request_ChargingGiftCodeACC9(object[] param)
        {
            Listener.DataListener listener = new Listener.DataListener(this.OnResponse_ChargingGiftcodeACC9);
            GameProtocol.ACC.ACC9_Request data = new GameProtocol.ACC.ACC9_Request();
            data.GiftCode = (string)param[0];
            data.Captcha = (string)param[1];
            Network.Network.SendOperation(data, listener);
        }

        private IEnumerator OnResponse_ChargingGiftcodeACC9(string coderun, Dictionary<byte, object> data)
        {
            GameProtocol.ACC.ACC9_Response response = new GameProtocol.ACC.ACC9_Response(data);
            if (response.ErrorCode != GameProtocol.ERROR_COMMON.SUCCESS)
            {
                View.OnUpdateView("ShowErrorDialog", response.ErrorMsg);
                yield break;
            }
            // Unlike PAY2, the balance is written without a sign check, and the view is shown the
            // ErrorMsg field as its message.
            AppConfig.ClientConfig.UserInfo.CASH_GOLD = response.Cash;
            View.OnUpdateView("History_UpdateCashAfterCharging", response.Cash, response.ErrorMsg);
            yield return null;
        }
    }
}
