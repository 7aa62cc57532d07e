/*
 * Sends the three safe-related network operations and handles their replies as coroutines. Each
 * Request_ method builds a typed request, wraps the matching handler in a DataListener and passes
 * both to Network.SendOperation. Each handler parses the reply dictionary into a typed response.
 * On success it writes Cash and CashSafe into the shared UserInfo, refreshes the view and
 * broadcasts CashChanged so other listeners can update.
 */
using UnityEngine;
using System.Collections;
using Interface;
using System.Collections.Generic;
using GameProtocol.ACC;

namespace epic.popup
{
    public class PopupSafesController : CoreBase.Controller.UIController
    {
        PopupSafes view;
        public PopupSafesController(IView view) : base(view)
        {
            // The cast throws InvalidCastException if the view is not a PopupSafes.
            this.view = (PopupSafes)view;
        }
        #region WITHDRAW MONEY
        public void Request_SubmitWithdrawACC4(long cash, int otp)
        {
            Listener.DataListener dataListener = new Listener.DataListener(new Listener.HandleResponse(this.OnResponse_SubmitWithdrawACC4));
            ACC4_Request request = new ACC4_Request
            {
                Cash = cash,
                OTP = otp
            };
            Network.Network.SendOperation(request, dataListener);
        }

        /// <summary>
        /// Unlike the deposit and OTP handlers, any non-zero code here just shows the error
        /// message; there is no phone-update prompt for code 2.
        /// </summary>
        IEnumerator OnResponse_SubmitWithdrawACC4(string coderun, Dictionary<byte, object> data)
        {
            ACC4_Response response = new ACC4_Response(data);
            if (response.ErrorCode != 0)
            {
                view.ShowAlertDialog(response.ErrorMsg);
                yield break;
            }
            else
            {
                // Balances must be written before UpdateInfo, because UpdateInfo reads them back
                // from UserInfo.
                AppConfig.ClientConfig.UserInfo.CASH_GOLD = response.Cash;
                AppConfig.ClientConfig.UserInfo.CASH_SAFE = response.CashSafe;
                view.UpdateInfo(response.ErrorMsg);

                // Broadcast after the popup refresh, so other screens showing cash can update as
                // well.
                Broadcast.BroadcastReceiver.Instance.BroadcastMessage(Broadcast.MessageCode.APP, Broadcast.MessageType.CashChanged);
            }

            yield return null;
        }
        #endregion
        #region GET OTP
        public void Request_GetOtpACC6(string phoneNumber)
        {
            Listener.DataListener dataListener = new Listener.DataListener(new Listener.HandleResponse(this.OnResponse_GetOtpACC6));
            ACC6_Request request = new ACC6_Request
            {
                PhoneNumber = phoneNumber
            };
            Network.Network.SendOperation(request, dataListener);
        }

        /// <summary>
        /// Three-way branch: code 2 opens the phone-update prompt, code 0 applies the balances
        /// returned with the reply, and any other code shows the error message.
        /// </summary>
        IEnumerator OnResponse_GetOtpACC6(string coderun, Dictionary<byte, object> data)
        {
            ACC6_Response response = new ACC6_Response(data);
            if (response.ErrorCode == 2)
            {
                view.OnShowMessageAndUpdatePhone(response.ErrorMsg);
            }
            else if (response.ErrorCode == 0)
            {
                AppConfig.ClientConfig.UserInfo.CASH_GOLD = response.Cash;
                AppConfig.ClientConfig.UserInfo.CASH_SAFE = response.CashSafe;
                view.UpdateInfo(response.ErrorMsg);
                Broadcast.BroadcastReceiver.Instance.BroadcastMessage(Broadcast.MessageCode.APP, Broadcast.MessageType.CashChanged);
            }
            else
            {
                view.ShowAlertDialog(response.ErrorMsg);
            }
            yield return null;
        }
        #endregion

        #region DEPOSIT MONEY
        /// <summary>
        /// Sends only the amount; the reply decides the new balances.
        /// </summary>
        public void Request_SubmitDepositACC3(long cash)
        {
            Listener.DataListener dataListener = new Listener.DataListener(new Listener.HandleResponse(this.OnResponse_SubmitDepositACC3));
            ACC3_Request request = new ACC3_Request
            {
                Cash = cash
            };
            Network.Network.SendOperation(request, dataListener);
        }

        IEnumerator OnResponse_SubmitDepositACC3(string coderun, Dictionary<byte, object> data)
        {
            ACC3_Response response = new ACC3_Response(data);
            // Same branching as the OTP reply: code 2 prompts for a phone update, code 0 applies
            // the balances and broadcasts, and anything else shows the error.
            if (response.ErrorCode == 2)
            {
                view.OnShowMessageAndUpdatePhone(response.ErrorMsg);
            }
            else if (response.ErrorCode == 0)
            {
                AppConfig.ClientConfig.UserInfo.CASH_GOLD = response.Cash;
                AppConfig.ClientConfig.UserInfo.CASH_SAFE = response.CashSafe;
                view.UpdateInfo(response.ErrorMsg);
                Broadcast.BroadcastReceiver.Instance.BroadcastMessage(Broadcast.MessageCode.APP, Broadcast.MessageType.CashChanged);
            }
            else
            {
                view.ShowAlertDialog(response.ErrorMsg);
            }
            yield return null;
        }
        #endregion
    }
}
