/*
 * Drives the account popup's server traffic. Each handler registered in StartController builds a
 * protocol request from its positional object arguments and sends it with a DataListener, whose
 * coroutine callback parses the response. Callbacks check ErrorCode first and show the error
 * message through the view on failure. On success they copy fields into
 * AppConfig.ClientConfig.UserInfo and push named updates to the view. Three history lists are kept
 * in fields after a nonempty fetch, so later requests answer from memory until ClearControllerData
 * resets them, and a successful profile change triggers a fresh ACC0 fetch so the shared user info
 * is reloaded.
 */
using System.Collections;
using System.Collections.Generic;
using AssetBundles;
using Chat;
using CoreBase.Controller;
using GameProtocol.ACC;
using GameProtocol.BOX;
using GameProtocol.COU;
using GameProtocol.EXC;
using GameProtocol.NOT;
using GameProtocol.PAY;
using BrareVo.Common;
using BrareVo.Notification;
using Listener;
using Network;
using UnityEngine;

namespace BrareVo.Home.AccountBox
{
    public class AccountBoxController : PopupController
    {

        /// <summary>
        /// Cached history arrays. Null means not fetched yet; a null or empty array makes the next
        /// request for that history go back to the server.
        /// </summary>
        private CashoutHistory[] cacheExchangeHistories = null;
        private GiveCashHistory[] cacheTransferHistories = null;
        private ChargingHistory[] cacheChargingHistories = null;

        /// <summary>
        /// The same object the base class exposes as View, kept with its concrete type so the
        /// controller can call AccountBoxViewScript members such as Profile_ShowUserInfor and
        /// popupUpdateInfo directly.
        /// </summary>
        private AccountBoxViewScript view;

        public AccountBoxController(Interface.IView view)
            : base(view)
        {
            // The cast throws InvalidCastException if the given view is not an
            // AccountBoxViewScript, so this controller only works with that view type.
            this.view = (AccountBoxViewScript)view;
        }

        public override void StartController()
        {
            base.StartController();

            // Registered alongside the request handlers so callers can drop all three cached
            // histories in one step.
            RegisterEventHandler(ClearControllerData);

            RegisterEventHandler(Request_GetUserInforACC0);
            RegisterEventHandler(Request_ChangeInforACC1);
            RegisterEventHandler(Request_GetListVipACC2);
            RegisterEventHandler(Request_SubmitDepositACC3);
            RegisterEventHandler(Request_SubmitWithdrawACC4);
            RegisterEventHandler(Request_GetOtpACC6);

            RegisterEventHandler(Request_GetExchageHistoryCOU2);
            RegisterEventHandler(Request_GetTransferHistoryACC50);
            RegisterEventHandler(Request_GetChargingHistoryPAY20);
            RegisterEventHandler(Request_ChargingCardTelcomPAY2);

        }

        public override void StopController()
        {
            base.StopController();
        }

        #region CLEAR DATA CONTROLER
        private void ClearControllerData(params object[] param)
        {
            cacheExchangeHistories = null;
            cacheTransferHistories = null;
            cacheChargingHistories = null;
        }
        #endregion
        
        /// <summary>
        /// Asks the server for the logged-in user's profile by the stored user name. It is also
        /// called with no arguments after a successful profile change, which the params signature
        /// allows.
        /// </summary>
        private void Request_GetUserInforACC0(params object[] param)
        {
            DataListener listener = new DataListener(OnResponse_GetUserInforACC0);
            ACC0_Request request = new ACC0_Request()
            {
                Username = AppConfig.ClientConfig.UserInfo.UNAME
            };
            Network.Network.SendOperation(request, listener);
        }

        private void Request_ChangeInforACC1(params object[] param)
        {
            // Expects six arguments in this order: nickname, old password, new password, phone
            // number, avatar, and an int OTP. A shorter array throws IndexOutOfRangeException, and
            // a wrongly typed box throws InvalidCastException.
            string nickname = (string) param[0];
            string oldpassword = (string)param[1];
            string password = (string)param[2];
            string phonenumber = (string)param[3];
            string avatar = (string)param[4];
            int otp = (int)param[5];
            // Kept until the response arrives. A non-empty nickname means the nickname is being
            // set, and the callback then raises OnUpdateNicknameSuccess. The field holds the value
            // from the latest call only.
            is_update_nickname_first_time = !string.IsNullOrEmpty(nickname);
            DataListener listener = new DataListener(OnResponse_ChangeInforACC1);
            ACC1_Request request = new ACC1_Request()
            {
                Nickname = nickname,
                OldPassword = oldpassword,
                Password = password,
                PhoneNumber = phonenumber,
                Avatar = avatar,
                Otp = otp
            };
            Network.Network.SendOperation(request, listener);
        }

        private void Request_GetListVipACC2(params object[] param)
        {
            DataListener listener = new DataListener(OnResponse_GetListVipACC2);
            ACC2_Request request = new ACC2_Request();
            Network.Network.SendOperation(request, listener);
        }

        /// <summary>
        /// param[0] must be a boxed long. A boxed int such as 5000 fails this unboxing cast, so
        /// callers must pass 5000L.
        /// </summary>
        private void Request_SubmitDepositACC3(params object[] param)
        {
            DataListener listener = new DataListener(OnResponse_SubmitDepositACC3);
            ACC3_Request request = new ACC3_Request()
            {
                Cash = (long)param[0]
            };
            Network.Network.SendOperation(request, listener);
        }

        /// <summary>
        /// Expects a boxed long amount followed by a boxed int OTP.
        /// </summary>
        private void Request_SubmitWithdrawACC4(params object[] param)
        {
            DataListener listener = new DataListener(OnResponse_SubmitWithdrawACC4);
            ACC4_Request request = new ACC4_Request()
            {
                Cash = (long)param[0],
                OTP = (int)param[1]
            };
            Network.Network.SendOperation(request, listener);
        }

        /// <summary>
        /// Requests an OTP for the given phone number string. The response also carries cash
        /// values, which the callback applies.
        /// </summary>
        private void Request_GetOtpACC6(params object[] param)
        {
            DataListener listener = new DataListener(OnResponse_GetOtpACC6);
            ACC6_Request request = new ACC6_Request
            {
                PhoneNumber = (string)param[0]
            };
            Network.Network.SendOperation(request, listener);
        }

        private void Request_GetExchageHistoryCOU2(params object[] param)
        {
            // Serves from the cache only when it holds at least one entry. An empty array returned
            // by the server counts as no cache, so it is fetched again on every call.
            if (cacheExchangeHistories != null && cacheExchangeHistories.Length > 0)
                this.View.OnUpdateView("History_ShowExchangeHistories", new object[] { cacheExchangeHistories });
            else
            {
                DataListener listener = new DataListener(OnResponse_GetExchageHistoryCOU2);
                COU2_Request request = new COU2_Request();
                Network.Network.SendOperation(request, listener);
            }
        }

        private void Request_GetTransferHistoryACC50(params object[] param)
        {
            // Uses the same cache-or-fetch rule as the exchange history, applied to the transfer
            // cache.
            if (cacheTransferHistories != null && cacheTransferHistories.Length > 0)
                this.View.OnUpdateView("History_ShowTransferHistories", new object[] { cacheTransferHistories });
            else
            {
                DataListener listener = new DataListener(OnResponse_GetTransferHistoryACC50);
                ACC50_Request request = new ACC50_Request();
                Network.Network.SendOperation(request, listener);
            }
        }

        private void Request_GetChargingHistoryPAY20(params object[] param)
        {
            // Uses the same cache-or-fetch rule, applied to the charging cache.
            if (cacheChargingHistories != null && cacheChargingHistories.Length > 0)
                this.View.OnUpdateView("History_ShowChargingHistories", new object[] { cacheChargingHistories });
            else
            {
                DataListener listener = new DataListener(OnResponse_GetChargingHistoryPAY20);
                PAY20_Request request = new PAY20_Request();
                Network.Network.SendOperation(request, listener);
            }
        }

        /// <summary>
        /// Expects telco, card number and serial as strings, then the card value as a boxed int, in
        /// that order.
        /// </summary>
        private void Request_ChargingCardTelcomPAY2(params object[] param)
        {
            DataListener listener = new DataListener(OnResponse_ChargingCardTelcomPAY2);
            PAY2_Request request = new PAY2_Request
            {
                Telco = (string)param[0],
                CardNumber = (string)param[1],
                Seri = (string)param[2],
                Cash = (int)param[3]
            };
            Network.Network.SendOperation(request, listener);
        }

        /// <summary>
        /// Coroutine callback. On a nonzero ErrorCode it shows the message and stops before
        /// touching any user info.
        /// </summary>
        private IEnumerator OnResponse_GetUserInforACC0(string coderun, Dictionary<byte, object> data)
        {
            ACC0_Response response = new ACC0_Response(data);
            if (response.ErrorCode != 0)
            {
                this.View.OnUpdateView("ShowErrorDialog", new object[] { response.ErrorMsg });
                yield break;
            }

            // Written before the view notifications below, so any screen that reads AppConfig
            // while handling them sees the server's values.
            AppConfig.ClientConfig.UserInfo.USER_ID = response.UserId;
            AppConfig.ClientConfig.UserInfo.DISPLAY_NAME = response.Nickname;
            AppConfig.ClientConfig.UserInfo.CASH_GOLD = response.Cash;
            AppConfig.ClientConfig.UserInfo.CASH_SILVER = response.CashSilver;
            AppConfig.ClientConfig.UserInfo.CASH_SAFE = response.CashSafe;
            AppConfig.ClientConfig.UserInfo.VIP = response.VipId;
            AppConfig.ClientConfig.UserInfo.VIP_POINT = response.VipPoint;
            AppConfig.ClientConfig.UserInfo.AVATAR = response.Avatar;
            AppConfig.ClientConfig.UserInfo.PHONE = response.PhoneNumber;

            view.Profile_ShowUserInfor(response);

            this.View.OnUpdateView("Secure_UpdatePhone", new object[] { response.PhoneNumber });
            this.View.OnUpdateView("Home_UpdateUserInfor");

            yield return null;
        }

        /// <summary>
        /// Set by Request_ChangeInforACC1 and read by its response callback. The profile-popup ACC1
        /// path neither sets nor reads it.
        /// </summary>
        private bool is_update_nickname_first_time;
        private IEnumerator OnResponse_ChangeInforACC1(string coderun, Dictionary<byte, object> data)
        {
            ACC1_Response response = new ACC1_Response(data);
            if (response.ErrorCode != 0)
            {
                this.View.OnUpdateView("ShowErrorDialog", new object[] { response.ErrorMsg });
                yield break;
            }

            // On success the server's message is shown with the same dialog used for errors. The
            // whole profile is then refetched rather than patched locally.
            this.View.OnUpdateView("ShowErrorDialog", new object[] { response.ErrorMsg });
            Request_GetUserInforACC0();

            if (is_update_nickname_first_time)
                this.View.OnUpdateView("OnUpdateNicknameSuccess");

            yield return null;
        }

        private IEnumerator OnResponse_GetListVipACC2(string coderun, Dictionary<byte, object> data)
        {
            ACC2_Response response = new ACC2_Response(data);
            if (response.ErrorCode != 0)
            {
                this.View.OnUpdateView("ShowErrorDialog", new object[] { response.ErrorMsg });
                yield break;
            }
            this.View.OnUpdateView("Vip_ShowVipDetails", new object[] { response.VipDetails });
            yield return null;
        }

        private IEnumerator OnResponse_SubmitDepositACC3(string coderun, Dictionary<byte, object> data)
        {
            ACC3_Response response = new ACC3_Response(data);
            // ErrorCode 2 has its own branch, which routes the message to the phone-update prompt.
            // Any other nonzero code falls through to the generic error dialog.
            if (response.ErrorCode == 2)
                this.View.OnUpdateView("ShowMessageAndUpdatePhone", new object[] { response.ErrorMsg });
            else if (response.ErrorCode == 0)
            {
                // Both balances are replaced with the server's totals, not adjusted by the
                // deposited amount, so the client mirrors the server after the move.
                AppConfig.ClientConfig.UserInfo.CASH_GOLD = response.Cash;
                AppConfig.ClientConfig.UserInfo.CASH_SAFE = response.CashSafe;
                this.View.OnUpdateView("Safebox_UpdateInfor", new object[] { response.ErrorMsg });
                this.View.OnUpdateView("Home_UpdateUserMoney");
            }
            else
                this.View.OnUpdateView("ShowErrorDialog", new object[] { response.ErrorMsg });

            yield return null;
        }

        private IEnumerator OnResponse_SubmitWithdrawACC4(string coderun, Dictionary<byte, object> data)
        {
            ACC4_Response response = new ACC4_Response(data);
            if (response.ErrorCode != 0)
            {
                this.View.OnUpdateView("ShowErrorDialog", new object[] { response.ErrorMsg });
                yield break;
            }

            // Applies the same balance refresh and view updates as the deposit callback.
            AppConfig.ClientConfig.UserInfo.CASH_GOLD = response.Cash;
            AppConfig.ClientConfig.UserInfo.CASH_SAFE = response.CashSafe;
            this.View.OnUpdateView("Safebox_UpdateInfor", new object[] { response.ErrorMsg });
            this.View.OnUpdateView("Home_UpdateUserMoney");
            yield return null;
        }

        private IEnumerator OnResponse_GetOtpACC6(string coderun, Dictionary<byte, object> data)
        {
            ACC6_Response response = new ACC6_Response(data);
            // Uses the same three-way ErrorCode handling as the deposit callback, including the
            // balance refresh on success.
            if (response.ErrorCode == 2)
                this.View.OnUpdateView("ShowMessageAndUpdatePhone", new object[] { response.ErrorMsg });
            else if (response.ErrorCode == 0)
            {
                AppConfig.ClientConfig.UserInfo.CASH_GOLD = response.Cash;
                AppConfig.ClientConfig.UserInfo.CASH_SAFE = response.CashSafe;
                this.View.OnUpdateView("Safebox_UpdateInfor", new object[] { response.ErrorMsg });
                this.View.OnUpdateView("Home_UpdateUserMoney");
            }
            else
                this.View.OnUpdateView("ShowErrorDialog", new object[] { response.ErrorMsg });
            yield return null;
        }

        private IEnumerator OnResponse_GetExchageHistoryCOU2(string coderun, Dictionary<byte, object> data)
        {
            COU2_Response response = new COU2_Response(data);
            if (response.ErrorCode != 0)
            {
                this.View.OnUpdateView("ShowErrorDialog", new object[] { response.ErrorMsg });
                yield break;
            }

            // Stored before display so that a repeat request is served from memory until the cache
            // is cleared.
            cacheExchangeHistories = response.CashoutHistories;
            this.View.OnUpdateView("History_ShowExchangeHistories", new object[] { cacheExchangeHistories });

            yield return null;
        }

        private IEnumerator OnResponse_GetTransferHistoryACC50(string coderun, Dictionary<byte, object> data)
        {
            ACC50_Response response = new ACC50_Response(data);
            if (response.ErrorCode != 0)
            {
                this.View.OnUpdateView("ShowErrorDialog", new object[] { response.ErrorMsg });
                yield break;
            }

            // Cached under the same rule as the exchange history.
            cacheTransferHistories = response.Histories;
            this.View.OnUpdateView("History_ShowTransferHistories", new object[] { cacheTransferHistories });

            yield return null;
        }

        private IEnumerator OnResponse_GetChargingHistoryPAY20(string coderun, Dictionary<byte, object> data)
        {
            PAY20_Response response = new PAY20_Response(data);
            if (response.ErrorCode != 0)
            {
                this.View.OnUpdateView("ShowErrorDialog", new object[] { response.ErrorMsg });
                yield break;
            }

            // Cached under the same rule as the exchange history.
            cacheChargingHistories = response.Histories;
            this.View.OnUpdateView("History_ShowChargingHistories", new object[] { cacheChargingHistories });

            yield return null;
        }

        private IEnumerator OnResponse_ChargingCardTelcomPAY2(string coderun, Dictionary<byte, object> data)
        {
            PAY2_Response response = new PAY2_Response(data);
            if (response.ErrorCode != 0)
            {
                this.View.OnUpdateView("ShowErrorDialog", new object[] { response.ErrorMsg });
                yield break;
            }

            // Only a Cash of zero or more is written back along with the VIP values and announced
            // with a CashChanged broadcast. For example, a Cash of -1 leaves CASH_GOLD untouched,
            // yet the view below still receives -1 and the message.
            if (response.Cash >= 0)
            {
                AppConfig.ClientConfig.UserInfo.CASH_GOLD = response.Cash;
                AppConfig.ClientConfig.UserInfo.VIP_POINT = response.VipPoint;
                AppConfig.ClientConfig.UserInfo.VIP = response.VipId;
                // Broadcast after the fields are written, so listeners reading UserInfo see the
                // new balance and VIP data.
                Broadcast.BroadcastReceiver.Instance.BroadcastMessage(Broadcast.MessageCode.APP, Broadcast.MessageType.CashChanged, null);
            }

            this.View.OnUpdateView("History_UpdateCashAfterCharging", new object[] { response.Cash, response.Msg });
            yield return null;
        }


        #region Update user profile

        /// <summary>
        /// Public entry for the profile popup. It sends the same ACC1 request type with only the
        /// profile fields set, and its answer goes to OnResponse_ACC1 instead of
        /// OnResponse_ChangeInforACC1.
        /// </summary>
        public void Request_UpdateInfoInPopupACC1(string gender, string marital, string statusMsg, int age,
                                                      string linkFacebook, string linkTwitter, bool shareInfo)
        {
            DataListener listener = new DataListener(OnResponse_ACC1);
            ACC1_Request req = new ACC1_Request()
            {
                GenderValue = gender,
                MarriedValue = marital,
                Description = statusMsg,
                Age = age,
                UrlTwitter = linkTwitter,
                UrlFacebook = linkFacebook,
                PublicProfile = shareInfo ? 1 : 0
            };
            Network.Network.SendOperation(req, listener);
        }

        /// <summary>
        /// Hands the parsed response to the popup without checking ErrorCode, leaving both the
        /// success and the failure display to OnInfoUpdated.
        /// </summary>
        private IEnumerator OnResponse_ACC1(string coderun, Dictionary<byte, object> data)
        {
            ACC1_Response response = new ACC1_Response(data);
            view.popupUpdateInfo.OnInfoUpdated(response);
            yield return null;
        }
        #endregion
    }
}
