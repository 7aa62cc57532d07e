/*
 * Sends the login screen's authentication requests to the server and turns each reply into view
 * updates and stored user data. StartController registers six request handlers. Each handler
 * builds a protocol request, pairs it with a DataListener that wraps the matching response
 * coroutine, and sends both through the network layer. Each response coroutine rebuilds a typed
 * response from the reply dictionary; if the error code is not Ok, it shows the server's message
 * and stops, and otherwise it notifies the view by event name. Username and password are held in
 * fields between a password login or registration request and its reply, so those flows share
 * state across the round trip.
 */
using epic.scene;
using GameProtocol;
using GameProtocol.ATH;
using Listener;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BrareVo.LoginScene.Controller
{
    public class LoginSceneController : CoreBase.Controller.ScreenController
    {
        private BrareVo.LoginScene.View.LoginSceneViewScript view;
        /// <summary>
        /// Set by the login and register requests and read by their replies. They are cleared only
        /// after a successful login, so after a failed attempt the old values stay until the next
        /// request overwrites them.
        /// </summary>
        private String cacheUsername = string.Empty;
        private String cachePassword = string.Empty;

        public LoginSceneController(Interface.IView view) : base(view)
        {
            // The cast requires the view passed in to be a LoginSceneViewScript; any other IView
            // type throws here.
            this.view = (BrareVo.LoginScene.View.LoginSceneViewScript)view;
        }

        public override void StartController()
        {
            // The base setup runs first, then each request method is registered with the base
            // controller's event handling so the view can raise it.
            base.StartController();
            //========= REQUEST EVENT =========
            RegisterEventHandler(Request_LoginATH0);
            RegisterEventHandler(Request_RegisterATH1);
            RegisterEventHandler(Request_LoginFacebookATH5);
            RegisterEventHandler(Request_LoginTwitterATH10);
            RegisterEventHandler(Request_GetCaptchaATH6);
            RegisterEventHandler(Request_PlayNowATH7);
        }

        public override void StopController()
        {
            base.StopController();
        }

        private void Request_LoginATH0(params object[] param)
        {
            // Expects param as username, password, then a LoginType; a different order or type
            // fails the casts.
            String username = (String)param[0];
            String password = (String)param[1];

            AppConfig.ClientConfig.UserInfo.LoginType login_type = (AppConfig.ClientConfig.UserInfo.LoginType)param[2];
            // The login type is stored globally before sending, so it is set even if the server
            // rejects the login.
            AppConfig.ClientConfig.UserInfo.LOGIN_TYPE = login_type;

            cacheUsername = username;
            cachePassword = password;

            // The listener's hash code goes in SenderId, tying the reply to this listener; the
            // request also carries the current session and language.
            DataListener listener = new DataListener(new HandleResponse(OnResponse_LoginATH0));
            ATH0_Request request = new ATH0_Request
            {
                Username        = username,
                Password        = password,
                Session         = AppConfig.ClientConfig.UserInfo.SESSION,
                Language        = AppConfig.ClientConfig.Language.LANGUAGE_CODE,
                SenderId        = listener.GetHashCode(),
            };
            Network.Network.SendOperation(request, listener);
        }

        private void Request_RegisterATH1(params object[] param)
        {
            String username = (String)param[0];
            String password = (String)param[1];
            // Expects username, password and the captcha text the user typed.
            String captcha = (String)param[2];

            cacheUsername = username;
            cachePassword = password;

            DataListener listener = new DataListener(new HandleResponse(OnResponse_RegisterATH1));
            ATH1_Request request = new ATH1_Request
            {
                Username        = username,
                Password        = password,
                Captcha     = captcha,
                SenderId        = listener.GetHashCode(),
            };
            Network.Network.SendOperation(request, listener);
        }

        private void Request_LoginFacebookATH5(params object[] param)
        {
            // Expects five strings: id, full name, first name, last name and avatar; the Twitter
            // request uses the same order.
            String facebook_id  = (String)param[0];
            String fullname     = (String)param[1];
            String firstname    = (String)param[2];
            String lastname     = (String)param[3];
            String avatar       = (String)param[4];

            DataListener listener = new DataListener(new HandleResponse(OnResponse_LoginFacebookATH5));
            ATH5_Request request = new ATH5_Request
            {
                FacebookID = facebook_id,
                Fullname = fullname,
                Firstname = firstname,
                Lastname = lastname,
                Avatar = avatar,
                Platform = AppConfig.ClientConfig.HardWare.PLATFORM,
                SenderId = listener.GetHashCode(),
            };
            Network.Network.SendOperation(request, listener);
        }
        private void Request_LoginTwitterATH10(params object[] param)
        {
            String twitter_id = (String)param[0];
            String fullname = (String)param[1];
            String firstname = (String)param[2];
            String lastname = (String)param[3];
            String avatar = (String)param[4];

            DataListener listener = new DataListener(new HandleResponse(OnResponse_LoginTwitterATH10));
            ATH10_Request request = new ATH10_Request
            {
                TwitterID = twitter_id,
                Fullname = fullname,
                Firstname = firstname,
                Lastname = lastname,
                Avatar = avatar,
                Platform = AppConfig.ClientConfig.HardWare.PLATFORM,
                SenderId = listener.GetHashCode(),
            };
            Network.Network.SendOperation(request, listener);
        }

        private void Request_GetCaptchaATH6(params object[] param)
        {
            DataListener listener = new DataListener(new HandleResponse(OnResponse_GetCaptchaATH6));
            // Captcha and play-now requests carry no fields and ignore their params, which lets
            // the register reply call Request_GetCaptchaATH6 with no arguments.
            ATH6_Request request = new ATH6_Request
            {
            };
            Network.Network.SendOperation(request, listener);
        }

        private void Request_PlayNowATH7(params object[] param)
        {
            DataListener listener = new DataListener(new HandleResponse(OnResponse_PlayNowATH7));
            ATH7_Request request = new ATH7_Request
            {
            };
            Network.Network.SendOperation(request, listener);
        }

        private IEnumerator OnResponse_LoginATH0(String coderun, Dictionary<byte, object> data)
        {
            ATH0_Response response = new ATH0_Response(data);
            // Any code other than Ok shows the server message and ends the coroutine, leaving
            // stored user info untouched.
            if (response.ErrorCode != (int)ErrorCode.Ok)
            {
                view.ShowAlertDialog(response.ErrorMsg);
                yield break;
            }

            Debug.Log("OnResponse_LoginATH0: "+cacheUsername);
            // Credentials are copied into global user info only after success, and then the cache
            // is emptied.
            AppConfig.ClientConfig.UserInfo.UNAME = cacheUsername;
            AppConfig.ClientConfig.UserInfo.PASSWORD = cachePassword;
            cacheUsername = string.Empty;
            cachePassword = string.Empty;

            AppConfig.ClientConfig.UserInfo.USER_ID = response.UserId;
            AppConfig.ClientConfig.UserInfo.DISPLAY_NAME = response.Nickname;
            AppConfig.ClientConfig.UserInfo.AVATAR = response.Avatar;
            AppConfig.ClientConfig.UserInfo.CASH_GOLD = response.Cash;
            AppConfig.ClientConfig.UserInfo.CASH_SILVER = response.CashSilver;
            AppConfig.ClientConfig.UserInfo.CASH_SAFE = response.CashSafe;
            AppConfig.ClientConfig.UserInfo.VIP = response.VipId;
            AppConfig.ClientConfig.UserInfo.IS_LOGGED_IN = true;
            // The session sent with the request is replaced by the one the server returns.
            AppConfig.ClientConfig.UserInfo.SESSION = response.Session;
            AppConfig.ClientConfig.UserInfo.PHONE = response.PhoneNumber;
            AppConfig.ClientConfig.UserInfo.TOTAL_SPIN = response.TotalSpin;
            AppConfig.ClientConfig.UserInfo.GIFTCODE_BADGER_NUMBER = response.GiftCodeCount;
            // Flags arrive as integers and only 1 counts as true; for example, an IsExChange of 0
            // or 2 becomes false.
            AppConfig.ClientConfig.UserInfo.IS_ACTIVE_EXCHANGE = (response.IsExChange == 1);
            AppConfig.ClientConfig.UserInfo.IS_INFO_COMPLETED = (response.IsProfileComplete == 1);
            // The update link and countdown are stored on LandingSceneScript's static fields for
            // use elsewhere.
            LandingSceneScript.URL_UPDATE = response.UrlUpdate;
            LandingSceneScript.TIME_COUNTDOWN = response.CountDown;
            // The view is told only after all user fields are written, so its success handling
            // sees complete data.
            this.View.OnUpdateView("OnLoginSuccess");
            yield return null;
        }

        private IEnumerator OnResponse_RegisterATH1(String coderun, Dictionary<byte, object> data)
        {
            ATH1_Response response = new ATH1_Response(data);
            if (response.ErrorCode != (int)ErrorCode.Ok)
            {
                // A failed registration first asks for a new captcha, whose reply shows the new
                // image through ShowCaptchaImage, and then shows the error.
                Request_GetCaptchaATH6();
                view.ShowAlertDialog(response.ErrorMsg);
                yield break;
            }

            // On success the server message and the cached credentials go to the view; the cache
            // is not cleared here.
            this.View.OnUpdateView("OnRegisterSuccess", response.ErrorMsg, cacheUsername, cachePassword);
            yield return null;
        }

        private IEnumerator OnResponse_LoginFacebookATH5(String coderun, Dictionary<byte, object> data)
        {
            ATH5_Response response = new ATH5_Response(data);
            if (response.ErrorCode != (int)ErrorCode.Ok)
            {
                view.ShowAlertDialog(response.ErrorMsg);
                yield break;
            }
            // The server returns a username and password for the Facebook account, and these are
            // passed to the view instead of being stored here.
            this.View.OnUpdateView("OnRegisterFBSuccess", response.Username, response.Password);
            yield return null;
        }

        private IEnumerator OnResponse_LoginTwitterATH10(String coderun, Dictionary<byte, object> data)
        {
            ATH10_Response response = new ATH10_Response(data);
            // No error check happens here; the whole response goes to the view's own Twitter
            // handler.
            view.OnRegisterTwitterSuccess(response);
            yield return null;
        }

        private IEnumerator OnResponse_GetCaptchaATH6(String coderun, Dictionary<byte, object> data)
        {
            ATH6_Response response = new ATH6_Response(data);
            if (response.ErrorCode != (int)ErrorCode.Ok)
            {
                view.ShowAlertDialog(response.ErrorMsg);
                yield break;
            }
            // The captcha image is delivered as a URL for the view to load.
            this.View.OnUpdateView("ShowCaptchaImage", response.Url);
            yield return null;
        }

        private IEnumerator OnResponse_PlayNowATH7(String coderun, Dictionary<byte, object> data)
        {
            ATH7_Response response = new ATH7_Response(data);
            if (response.ErrorCode != (int)ErrorCode.Ok)
            {
                view.ShowAlertDialog(response.ErrorMsg);
                yield break;
            }
            // Play-now also returns a username and password from the server, passed to the view
            // under its own event name.
            this.View.OnUpdateView("OnRegisterTrialSuccess", response.Username, response.Password);
            yield return null;
        }

        /// <summary>
        /// These overrides only delegate to the base controller, so connection events are handled
        /// the same way as in any ScreenController.
        /// </summary>
        protected override void HandleNetworkDisconnect(object Msg)
        {
            base.HandleNetworkDisconnect(Msg);
        }

        protected override void HandleNetworkDeath(object Msg)
        {
            base.HandleNetworkDeath(Msg);
        }

        protected override void HandleNetworkLostSession(object Msg)
        {
            base.HandleNetworkLostSession(Msg);
        }

        protected override void HandleNetworkConnecting(object Msg)
        {
            base.HandleNetworkConnecting(Msg);
        }

        protected override void HandleNetworkReconnected(object Msg)
        {
            base.HandleNetworkReconnected(Msg);
        }

        protected override void HandleNetworkReady(object Msg)
        {
            base.HandleNetworkReady(Msg);
        }
    }
}
