/*
 * Sends account requests for the profile popup and passes each reply to PopupProfileScript. Every
 * Request_ method builds a GameProtocol request, wraps the matching handler in a DataListener and
 * sends it with Network.SendOperation. Each handler is an IEnumerator that builds the typed
 * response from the raw byte-keyed dictionary, forwards it to the view and yields once. The
 * handlers for the OTP reply and the info-change reply also act on the result themselves: one
 * updates cached cash and broadcasts a change, and the other shows an alert and fetches the
 * profile again.
 */
using System.Collections;
using System.Collections.Generic;
using Broadcast;

namespace epic.popup
{
    public class PopupProfileController : CoreBase.Controller.UIController
    {
        /// <summary>
        /// The view passed to the base constructor is cast here, so the controller only works with
        /// a PopupProfileScript and throws InvalidCastException for any other view.
        /// </summary>
        private PopupProfileScript view;

        // Nếu true thì coi như là lúc đầu chưa có nickname
        private bool is_update_nickname_first_time = false;

        public PopupProfileController(Interface.IView view) : base(view)
        {
            this.view = (PopupProfileScript)view;
        }

        /// <summary>
        /// userId is sent as given. The view passes its stored id, and the info-change handler
        /// passes an empty string.
        /// </summary>
        public void Request_GetDataProfileACC0(string userId)
        {
            GameProtocol.ACC.ACC0_Request data = new GameProtocol.ACC.ACC0_Request()
            {
                UserId = userId
            };
            Listener.DataListener listener = new Listener.DataListener(OnResponseACC0);
            Network.Network.SendOperation(data, listener);
        }
        /// <summary>
        /// Passes the response on whatever its ErrorCode is; OnResponseGetProfile makes the error
        /// check.
        /// </summary>
        IEnumerator OnResponseACC0(string CodeRun, Dictionary<byte, object> data)
        {
            GameProtocol.ACC.ACC0_Response response = new GameProtocol.ACC.ACC0_Response(data);
            view.OnResponseGetProfile(response);
            yield return null;
        }

        //THÊM BẠN
        public void RequestAddFriend_ACC10(long userId)
        {
            GameProtocol.ACC.ACC10_Request data = new GameProtocol.ACC.ACC10_Request()
            {
                UserId = userId
            };
            Listener.DataListener listener = new Listener.DataListener(OnResponseACC10);
            Network.Network.SendOperation(data, listener);
        }
        /// <summary>
        /// The view gets the reply even on error, and it fetches the profile again in both cases.
        /// </summary>
        IEnumerator OnResponseACC10(string CodeRun, Dictionary<byte, object> data)
        {
            GameProtocol.ACC.ACC10_Response response = new GameProtocol.ACC.ACC10_Response(data);
            view.OnResponseAddFriend(response);
            yield return null;
        }

        //OTP
        public void Request_GetOtpACC6(string phoneNumber)
        {
            Listener.DataListener listener = new Listener.DataListener(this.OnResponse_GetOtpACC6);
            GameProtocol.ACC.ACC6_Request request = new GameProtocol.ACC.ACC6_Request()
            {
                PhoneNumber = phoneNumber
            };
            Network.Network.SendOperation(request, listener);
        }
        /// <summary>
        /// On success the cached gold and safe cash are overwritten from the reply. Other listeners
        /// are told through a CashChanged broadcast, and then the view refreshes from that cache.
        /// Any other code only shows the error message.
        /// </summary>
        private IEnumerator OnResponse_GetOtpACC6(string coderun, Dictionary<byte, object> data)
        {
            GameProtocol.ACC.ACC6_Response response = new GameProtocol.ACC.ACC6_Response(data);
            if (response.ErrorCode == 0)
            {
                AppConfig.ClientConfig.UserInfo.CASH_GOLD = response.Cash;
                AppConfig.ClientConfig.UserInfo.CASH_SAFE = response.CashSafe;
                view.UpdateInfo(response.ErrorMsg);

                Broadcast.BroadcastReceiver.Instance.BroadcastMessage(Broadcast.MessageCode.APP, Broadcast.MessageType.CashChanged, null);

            }
            else
            {
                view.ShowAlertDialog(response.ErrorMsg);
            }

            yield return null;
        }

        //CHANGE INFO
        public void Request_ChangeInforACC1(string nickname, string oldPass, string newPass, string phone, string avatarUrl, int otp)
        {
            is_update_nickname_first_time = !string.IsNullOrEmpty(nickname);


            Listener.DataListener listener = new Listener.DataListener(OnResponse_ChangeInforACC1);
            GameProtocol.ACC.ACC1_Request request = new GameProtocol.ACC.ACC1_Request()
            {
                Nickname = nickname,
                OldPassword = oldPass,
                Password = newPass,
                PhoneNumber = phone,
                Avatar = avatarUrl,
                Otp = otp
            };

            Network.Network.SendOperation(request, listener);
        }
        /// <summary>
        /// Both branches show ErrorMsg in an alert. Only the success branch fetches the profile
        /// again, so the popup shows the saved changes.
        /// </summary>
        private IEnumerator OnResponse_ChangeInforACC1(string coderun, Dictionary<byte, object> data)
        {
            GameProtocol.ACC.ACC1_Response response = new GameProtocol.ACC.ACC1_Response(data);

            if (response.ErrorCode != 0)
            {
                view.ShowAlertDialog(response.ErrorMsg);
                yield break;
            }
            else
            {
                // Update success
                view.ShowAlertDialog(response.ErrorMsg);

                // The refetch sends an empty id rather than the view's stored userId.
                Request_GetDataProfileACC0(string.Empty);
            }


            yield return null;
        }

        //CONFIRM FRIEND
        public void Request_ConfirmFriendRequestACC15(long userId)
        {
            GameProtocol.ACC.ACC15_Request data = new GameProtocol.ACC.ACC15_Request()
            {
                UserId = userId
            };
            Listener.DataListener listener = new Listener.DataListener(OnResponse_ACC15);
            Network.Network.SendOperation(data, listener);
        }
        /// <summary>
        /// The reply is forwarded without a check; OnResponse_ConfirmFriends decides between an
        /// alert alone or an alert with a refetch.
        /// </summary>
        IEnumerator OnResponse_ACC15(string CodeRun, Dictionary<byte, object> data)
        {
            GameProtocol.ACC.ACC15_Response response = new GameProtocol.ACC.ACC15_Response(data);

            view.OnResponse_ConfirmFriends(response);
            yield return null;
        }

        //CANCEL FRIEND
        public void Request_CancelFriendRequestACC17(long userId, bool isFriend)
        {
            GameProtocol.ACC.ACC17_Request data = new GameProtocol.ACC.ACC17_Request()
            {
                UserId = userId,
                IsFriend = isFriend,
            };
            Listener.DataListener listener = new Listener.DataListener(OnResponse_ACC17);
            Network.Network.SendOperation(data, listener);
        }
        IEnumerator OnResponse_ACC17(string CodeRun, Dictionary<byte, object> data)
        {
            GameProtocol.ACC.ACC17_Response response = new GameProtocol.ACC.ACC17_Response(data);

            view.OnResponse_CancelFriends(response);
            yield return null;
        }

        //LIKE
        public void Request_LikeACC16(long userId)
        {
            GameProtocol.ACC.ACC16_Request data = new GameProtocol.ACC.ACC16_Request()
            {
                UserId = userId
            };
            Listener.DataListener listener = new Listener.DataListener(OnResponse_ACC16);
            Network.Network.SendOperation(data, listener);

        }
        /// <summary>
        /// The view clears loading and fetches the profile again on every reply, so the like button
        /// hides once the server reports IsLiked.
        /// </summary>
        IEnumerator OnResponse_ACC16(string CodeRun, Dictionary<byte, object> data)
        {
            GameProtocol.ACC.ACC16_Response response = new GameProtocol.ACC.ACC16_Response(data);

            view.OnResponse_Like(response);
            yield return null;
        }
    }
}
