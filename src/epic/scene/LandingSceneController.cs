/*
 * Sends the landing screen's network requests and passes their typed responses back to
 * LandingSceneScript. Each request pairs a protocol request object with a DataListener wrapping
 * the matching handler, which builds the response from the raw byte-keyed dictionary. Only the
 * gift code handler and logout change shared client state.
 */
using GameProtocol.ACC;
using AppConfig;
using AssetBundles;
using Base.Utils;
using CoreBase.Controller;
using Interface;
using Listener;
using Network;
using System.Collections;
using System.Collections.Generic;
namespace epic.scene
{
    public class LandingSceneController : ScreenController
    {
        private LandingSceneScript view;

        public LandingSceneController(IView view) : base(view)
        {
            // The cast throws unless the view is a LandingSceneScript, whose callbacks the
            // handlers below depend on.
            this.view = (LandingSceneScript)view;
        }

        public void Request_ChargingGiftcodeACC9(string giftcode, string captcha)
        {
            DataListener listener = new DataListener(OnResponse_ACC9);

            ACC9_Request request = new ACC9_Request()
            {
                GiftCode = giftcode,
                Captcha = captcha,
                GiftcodeFromLanding = true
            };
            Network.Network.SendOperation(request, listener);
        }

        private IEnumerator OnResponse_ACC9(string coderun, Dictionary<byte, object> data)
        {
            ACC9_Response response = new ACC9_Response(data);

            // Zero means success; only then is the cash balance replaced by the server's value and
            // redrawn, while the view callback below runs on every outcome.
            if (response.ErrorCode == 0)
            {
                ClientConfig.UserInfo.CASH_GOLD = response.Cash;
                view.UpdateUserInfo();
            }

            view.OnResponseChargingGiftcode(response);
            yield return null;
        }

        public void Request_GetCaptchaATH6()
        {
            DataListener listener = new DataListener(OnResponse_ATH6);

            GameProtocol.ATH.ATH6_Request request = new GameProtocol.ATH.ATH6_Request();
            Network.Network.SendOperation(request, listener);
        }

        private IEnumerator OnResponse_ATH6(string coderun, Dictionary<byte, object> data)
        {
            GameProtocol.ATH.ATH6_Response response = new GameProtocol.ATH.ATH6_Response(data);

            view.OnResponseGetCaptcha(response);
            yield return null;
        }

        public void Request_LogoutATH2()
        {
            // The logged-in flag is cleared locally before sending, so it stays false even if no
            // reply arrives; the reply handler does nothing with the data.
            ClientConfig.UserInfo.IS_LOGGED_IN = false;
            DataListener listener = new DataListener(OnResponse_LogoutATH2);

            GameProtocol.ATH.ATH2_Request request = new GameProtocol.ATH.ATH2_Request();
            Network.Network.SendOperation(request, listener);
        }

        private IEnumerator OnResponse_LogoutATH2(string coderun, Dictionary<byte, object> data)
        {
            yield return null;
        }
    }
}
