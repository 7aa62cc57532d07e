/*
 * Drives the game client through its login, register, Facebook, Twitter and landing-screen flows
 * against a scripted local server, then checks both the requests the client sent and the user
 * state it stored. Each test starts from fresh frames and builds a JSON script mapping request
 * codes to replies. It wraps a ServerProcess set as the lobby in a using block, and reads the
 * server's request log through Sent and Field. ToLogin and ToHome walk the scenes in order, and
 * Dispose resets the shared static user data and environment variables between tests.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using AppConfig;
using epic.common;
using GameProtocol.ACC;
using GameProtocol.ATH;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>J02-J05: account login, play now, register, Facebook and Twitter, the landing screen.</summary>
    public class LoginTests : IDisposable
    {
        internal const string Udt0 = @"""UDT0"": { ""reply"": { ""LatestVersion"": ""4.0.2"", ""BundleUrl"": ""bundles"", ""IsEpicCard"": 1, ""GooglePurchase"": [] } }, ";
        /// <summary>
        /// Script entry giving ATH7 a trial account. ToHome and the landing test rely on it,
        /// because their play-now click sends ATH7 and then logs in with the returned name.
        /// </summary>
        internal const string PlayNow = @"""ATH7"": { ""reply"": { ""Username"": ""trial01"", ""Password"": ""pw1234"" } }, ";
        /// <summary>
        /// Bare field list with no braces, spliced into ATH0 replies. The first test checks that
        /// each value ends up in ClientConfig.UserInfo.
        /// </summary>
        const string User = @"""UserId"": 7, ""Nickname"": ""bob"", ""Cash"": 1000, ""CashSilver"": 5, ""CashSafe"": 20, ""VipId"": 2, ""Session"": ""s1""";

        /// <summary>
        /// Runs after each test. It clears the four account environment variables so that a
        /// Facebook or Twitter user set by one test cannot reach the next, and it clears the static
        /// user state that every test shares.
        /// </summary>
        public void Dispose()
        {
            Environment.SetEnvironmentVariable("FB_STANDIN_USER_ID", null);
            Environment.SetEnvironmentVariable("FB_STANDIN_USER_NAME", null);
            Environment.SetEnvironmentVariable("TWITTER_STANDIN_USER_ID", null);
            Environment.SetEnvironmentVariable("TWITTER_STANDIN_USER_NAME", null);
            Facebook.Unity.FB.LogOut();
            LogOut();
        }

        /// <summary>Forgets the logged-in user, or a later test's connection would log in again with it.</summary>
        internal static void LogOut()
        {
            ClientConfig.UserInfo.UNAME = string.Empty;
            ClientConfig.UserInfo.ClearUserInfo();
        }

        /// <summary>
        /// Returns the server's own list rather than a copy, so a caller holding it sees requests
        /// logged later as well.
        /// </summary>
        internal static List<string> Requests(ServerProcess server) { return server.Requests; }

        /// <summary>The fields of every request of one code run so far, keyed by parameter code.</summary>
        internal static List<JObject> Sent(List<string> log, string code)
        {
            // Scans the whole log on every call, so repeated calls inside Frames.Until see
            // requests as they arrive.
            List<JObject> found = new List<JObject>();
            // Reads under a lock on the list itself, so a writer that locks the same object cannot
            // change it in the middle of the loop.
            lock (log)
                foreach (string line in log)
                    if (line.StartsWith("<- " + code + " ")) found.Add(JObject.Parse(line.Substring(line.IndexOf('{'))));
            return found;
        }

        internal static List<JObject> Sent(ServerProcess server, string code) { return Sent(server.Requests, code); }

        /// <summary>The first request of one code run, once the server has logged it.</summary>
        internal static JObject First(List<string> log, string code)
        {
            // The assert fails if the wait gives up before the code appears, and only then is the
            // log read again for the first match.
            Assert.True(Frames.Until(() => Sent(log, code).Count > 0));
            return Sent(log, code)[0];
        }

        /// <summary>A script entry that answers with these fields.</summary>
        internal static object Reply(object fields) { return new { reply = fields }; }

        /// <summary>Has the server push a message of this code run with these fields.</summary>
        internal static void Push(ServerProcess server, string code, object fields) { server.Command("push " + code + " " + Newtonsoft.Json.JsonConvert.SerializeObject(fields)); }

        /// <summary>
        /// Requests are keyed by the enum's numeric value written as a string. A missing key comes
        /// back as null rather than throwing.
        /// </summary>
        internal static string Field(JObject request, Enum code) { return (string)request[Convert.ToInt32(code).ToString()]; }

        /// <summary>From the first scene to the login scene, with the lobby server already set.</summary>
        internal static void ToLogin()
        {
            // Scene index 0 is the first scene. The wait needs both the scene name and the
            // play-now button, and the short run after it lets the scene finish its start-up
            // frames before any click.
            SceneManager.LoadScene(0);
            Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "LoginScene" && Scene.Find("LoginScene/btnPlayNow") != null));
            EngineLoop.RunFor(0.2f);
        }

        /// <summary>Through "play now" (the script answers ATH7 and ATH0) to the home scene.</summary>
        internal static void ToHome()
        {
            // Needs a script that answers ATH7 and ATH0, as PlayNow and User provide, otherwise
            // the wait for HomeScene fails.
            ToLogin();
            Scene.Click("LoginScene/btnPlayNow");
            Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "HomeScene" && Scene.Find("HomeScene/textUserCash") != null));
            EngineLoop.RunFor(0.5f);
        }

        /// <summary>
        /// Collects alert texts in the order of their children under tfPopups, and skips any other
        /// popup such as a confirm dialog.
        /// </summary>
        internal static List<string> Alerts()
        {
            List<string> texts = new List<string>();
            foreach (Transform t in Static.Instance.transform.FindExisting("tfPopups"))
                if (t.name == "AlertDialog(Clone)") texts.Add(Scene.Text(t.gameObject, "txtMessage"));
            return texts;
        }

        /// <summary>
        /// Returns null when no alert is open, so a wait that compares against a message simply
        /// keeps polling.
        /// </summary>
        internal static string LastAlert() { List<string> a = Alerts(); return a.Count == 0 ? null : a[a.Count - 1]; }

        /// <summary>
        /// Sets the InputField text property directly, with no key events.
        /// </summary>
        internal static void Type(string path, string text) { Scene.Find(path).ExistingComponent<InputField>().text = text; }

        /// <summary>A 150x80 captcha picture on disk and the file URL the script hands out for it.</summary>
        internal static string CaptchaUrl()
        {
            // The "N" format gives 32 hex digits with no hyphens, so each call writes its own temp
            // file. The returned file URI is what the ATH6 reply hands to the client.
            string file = Path.Combine(Path.GetTempPath(), "captcha-" + Guid.NewGuid().ToString("N") + ".png");
            File.WriteAllBytes(file, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAJYAAABQCAIAAAB00hscAAAA90lEQVR4nO3OQQkAQBDEsPFvek9EH+WgEAHZbfmaPwjkDwL5g0D+IJA/COQPAvmDQP4gkD8I5A8C+YNA/iCQPwjkDwL5g0D+IJA/COQPAvmDQP4gkD8I5A8C+YNA/iCQPwjkDwL5g0D+IJA/COQPAvmDQP4gkD8I5A8C+YNA/iCQPwjkDwL5g0D+IJA/COQPAvmDQP4gkD8I5A8C+YNA/iCQPwjkDwL5g0D+IJA/COQPAvmDQP4gkD8I5A8C+YNA/iCQPwjkDwL5g0D+IJA/COQPAvmDQP4gkD8I5A8C+YNA/iCQPwjkDwL5g0D+IJA/COQPAvmDQA/d37PTVb6KzQAAAABJRU5ErkJggg=="));
            return new Uri(file).AbsoluteUri;
        }

        [Fact]
        public void AccountLoginSendsTheSavedSessionStoresTheUserAndLoadsHome()
        {
            Frames.Fresh();
            using (ServerProcess server = new ServerProcess("{" + Udt0 + @"""ATH0"": { ""reply"": { " + User + " } } }").UseAsLobby())
            {
                List<string> log = Requests(server);
                // Set before the login, so the ATH0 request has to carry it. After the reply,
                // SESSION is expected to be the server's "s1".
                ClientConfig.UserInfo.SESSION = "s0";
                ToLogin();
                Scene.Click("LoginScene/btnOpenLogin");
                Type("LoginScene/_loginScript/inputUsername", "alice01");
                Type("LoginScene/_loginScript/inputPassword", "secret1");
                Scene.Click("LoginScene/_loginScript/btnLogin");
                Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "HomeScene"));

                JObject ath0 = Sent(log, "ATH0")[0];
                Assert.Equal("alice01", Field(ath0, ATH_ParameterCode.Username));
                Assert.Equal("secret1", Field(ath0, ATH_ParameterCode.Password));
                Assert.Equal("s0", Field(ath0, ATH_ParameterCode.Session));
                // Assert.Equal compares the arrays element by element with Equals, so the types
                // matter as well as the values. A long 7 and an int 7 differ, which is why VIP is
                // compared as a byte.
                Assert.Equal(new object[] { 7L, "bob", 1000L, 5L, 20L, (byte)2, "s1", "alice01", ClientConfig.UserInfo.LoginType.GAME },
                    new object[] { ClientConfig.UserInfo.USER_ID, ClientConfig.UserInfo.DISPLAY_NAME, ClientConfig.UserInfo.CASH_GOLD, ClientConfig.UserInfo.CASH_SILVER,
                        ClientConfig.UserInfo.CASH_SAFE, ClientConfig.UserInfo.VIP, ClientConfig.UserInfo.SESSION, ClientConfig.UserInfo.UNAME, ClientConfig.UserInfo.LOGIN_TYPE });
                Assert.True(ClientConfig.UserInfo.IS_LOGGED_IN);
            }
        }

        [Fact]
        public void PlayNowLogsInWithTheTrialAccountTheServerReturns()
        {
            Frames.Fresh();
            using (ServerProcess server = new ServerProcess("{" + Udt0 + PlayNow + @"""ATH0"": { ""reply"": { " + User + " } } }").UseAsLobby())
            {
                List<string> log = Requests(server);
                ToHome();
                // Exactly one ATH7, so play now asks for a trial account once. ATH0 then uses the
                // name returned, not anything typed.
                Assert.Single(Sent(log, "ATH7"));
                Assert.Equal("trial01", Field(Sent(log, "ATH0")[0], ATH_ParameterCode.Username));
                Assert.Equal("trial01", ClientConfig.UserInfo.UNAME);
                Assert.Equal(ClientConfig.UserInfo.LoginType.TRIAL, ClientConfig.UserInfo.LOGIN_TYPE);
            }
        }

        [Fact]
        public void FormsRefuseBadFieldsLocallyAndAnAth0ErrorKeepsTheLoginScene()
        {
            Frames.Fresh();
            using (ServerProcess server = new ServerProcess("{" + Udt0 + @"""ATH0"": { ""reply"": { ""ErrorCode"": 1, ""ErrorMsg"": ""wrong password"" } } }").UseAsLobby())
            {
                List<string> log = Requests(server);
                ToLogin();
                Scene.Click("LoginScene/btnOpenLogin");
                Type("LoginScene/_loginScript/inputUsername", "abc");
                Type("LoginScene/_loginScript/inputPassword", "secret1");
                Scene.Click("LoginScene/_loginScript/btnLogin");
                // "abc" has three characters, under the six-character minimum the alert states, so
                // the client refuses it before sending anything.
                Assert.Equal("Tên đăng nhập phải từ 6-15 ký tự", LastAlert());
                Type("LoginScene/_loginScript/inputUsername", "alice01");
                Type("LoginScene/_loginScript/inputPassword", "abc");
                Scene.Click("LoginScene/_loginScript/btnLogin");
                // The three-character password is refused the same way.
                Assert.Equal("Mật khẩu từ 6-15 ký tự không trùng với tên đăng nhập", LastAlert());

                Type("LoginScene/_loginScript/inputPassword", "secret1");
                Scene.Click("LoginScene/_loginScript/btnLogin");
                Assert.True(Frames.Until(() => LastAlert() == "wrong password"));
                // Only the third click reached the server, which proves the first two were
                // rejected locally.
                Assert.Single(Sent(log, "ATH0"));
                EngineLoop.RunFor(1f);
                Assert.Equal("LoginScene", SceneManager.GetActiveScene().name);
                Assert.False(ClientConfig.UserInfo.IS_LOGGED_IN);
                // After a server error the loading overlay has to be hidden again and the scene
                // must stay on login.
                Assert.False(Static.Instance.transform.FindExisting("goLoading").gameObject.activeSelf);

                Scene.Click("LoginScene/btnOpenRegister");
                Type("LoginScene/_registerScript/inputUsername", "newuser1");
                Type("LoginScene/_registerScript/inputPassword", "pass123");
                Type("LoginScene/_registerScript/inputConfirmPassword", "pass124");
                Type("LoginScene/_registerScript/inputCaptcha", "abcd");
                Scene.Click("LoginScene/_registerScript/btnSignUp");
                Assert.Equal("Nhập lại mật khẩu không khớp", LastAlert());
                // Mismatched passwords raise the alert locally. Two captcha requests are expected
                // by now and no ATH1, so nothing is registered.
                Assert.True(Frames.Until(() => Sent(log, "ATH6").Count == 2));
                Assert.Empty(Sent(log, "ATH1"));
            }
        }

        [Fact]
        public void RegisterShowsTheCaptchaRefetchesItOnFailureAndLogsInWithTheNewAccount()
        {
            Frames.Fresh();
            // A JSON array makes the server answer ATH1 entry by entry: the first attempt fails
            // with a captcha error, and the second succeeds with a message.
            string script = "{" + Udt0 + @"""ATH6"": { ""reply"": { ""Url"": """ + CaptchaUrl() + @""" } },
                ""ATH1"": [ { ""reply"": { ""ErrorCode"": 2, ""ErrorMsg"": ""bad captcha"" } }, { ""reply"": { ""ErrorMsg"": ""registered"" } } ],
                ""ATH0"": { ""reply"": { " + User + " } } }";
            using (ServerProcess server = new ServerProcess(script).UseAsLobby())
            {
                List<string> log = Requests(server);
                ToLogin();
                Scene.Click("LoginScene/btnOpenRegister");
                Image captcha = Scene.Find("LoginScene/_registerScript/imgCaptcha").ExistingComponent<Image>();
                // Waits for the downloaded picture to become the sprite, and checks its width to
                // tell it from any placeholder.
                Assert.True(Frames.Until(() => captcha.sprite != null && captcha.sprite.texture.width == 150));

                Type("LoginScene/_registerScript/inputUsername", "newuser1");
                Type("LoginScene/_registerScript/inputPassword", "pass123");
                Type("LoginScene/_registerScript/inputConfirmPassword", "pass123");
                Type("LoginScene/_registerScript/inputCaptcha", "abcd");
                Scene.Click("LoginScene/_registerScript/btnSignUp");
                Assert.True(Frames.Until(() => LastAlert() == "bad captcha"));
                // The failed registration makes the client fetch a new captcha, which is the
                // second ATH6.
                Assert.True(Frames.Until(() => Sent(log, "ATH6").Count == 2));
                JObject ath1 = Sent(log, "ATH1")[0];
                Assert.Equal("newuser1", Field(ath1, ATH_ParameterCode.Username));
                Assert.Equal("abcd", Field(ath1, ATH_ParameterCode.Captcha));

                Type("LoginScene/_registerScript/inputCaptcha", "efgh");
                Scene.Click("LoginScene/_registerScript/btnSignUp");
                GameObject confirm = null;
                // The assignment inside the lambda keeps the dialog found by the last poll for the
                // steps that follow.
                Assert.True(Frames.Until(() => (confirm = Scene.Find("Static/tfPopups/ConfirmDialog(Clone)")) != null));
                Assert.Equal("registered", Scene.Text(confirm, "txtMessage"));
                // Lets half a second of frames pass before clicking confirm, as the landing test
                // also does.
                EngineLoop.RunFor(0.5f);
                Scene.Click(confirm.transform.FindExisting("btnConfirm").gameObject);
                Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "HomeScene"));
                // After confirming, the client logs in with the name it just registered.
                Assert.Equal("newuser1", Field(Sent(log, "ATH0")[0], ATH_ParameterCode.Username));
            }
        }

        [Fact]
        public void FacebookAndTwitterWithoutASignedInUserSendNothing()
        {
            Frames.Fresh();
            // Trimming the trailing comma and space leaves a valid object that holds only UDT0.
            using (ServerProcess server = new ServerProcess("{" + Udt0.TrimEnd(',', ' ') + "}").UseAsLobby())
            {
                List<string> log = Requests(server);
                ToLogin();
                Scene.Click("LoginScene/btnMainLoginFB");
                // Without a Facebook user in the environment, the click must not show the loading
                // overlay.
                Assert.False(Static.Instance.transform.FindExisting("goLoading").gameObject.activeSelf);
                Scene.Click("LoginScene/btnLoginWithTwitter");
                // Twitter with no user raises an alert. The text is not checked, only that one
                // exists.
                Assert.NotNull(LastAlert());
                Assert.False(Static.Instance.transform.FindExisting("goLoading").gameObject.activeSelf);
                // Four seconds of frames give any delayed request time to be sent before the log
                // is checked for none.
                EngineLoop.RunFor(4f);
                Assert.Empty(Sent(log, "ATH5"));
                Assert.Empty(Sent(log, "ATH10"));
                Assert.Equal("LoginScene", SceneManager.GetActiveScene().name);
            }
        }

        [Fact]
        public void FacebookUserLogsInThroughAth5()
        {
            Frames.Fresh();
            // The test sets these values and expects the same ones in the ATH5 request.
            Environment.SetEnvironmentVariable("FB_STANDIN_USER_ID", "1001");
            Environment.SetEnvironmentVariable("FB_STANDIN_USER_NAME", "Fb User");
            string script = "{" + Udt0 + @"""ATH5"": { ""reply"": { ""Username"": ""fb_1001"", ""Password"": ""fbpass"" } }, ""ATH0"": { ""reply"": { " + User + " } } }";
            using (ServerProcess server = new ServerProcess(script).UseAsLobby())
            {
                List<string> log = Requests(server);
                ToLogin();
                Scene.Click("LoginScene/btnMainLoginFB");
                Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "HomeScene"));
                JObject ath5 = Sent(log, "ATH5")[0];
                Assert.Equal("1001", Field(ath5, ATH_ParameterCode.FacebookID));
                Assert.Equal("Fb User", Field(ath5, ATH_ParameterCode.Fullname));
                Assert.Equal("fb_1001", Field(Sent(log, "ATH0")[0], ATH_ParameterCode.Username));
                Assert.Equal(ClientConfig.UserInfo.LoginType.FACEBOOK, ClientConfig.UserInfo.LOGIN_TYPE);
            }
        }

        [Fact]
        public void TwitterUserIsResentUntilAth10AnswersThenLogsIn()
        {
            Frames.Fresh();
            Environment.SetEnvironmentVariable("TWITTER_STANDIN_USER_ID", "2002");
            Environment.SetEnvironmentVariable("TWITTER_STANDIN_USER_NAME", "twuser");
            // The first ATH10 gets no reply, so the client has to send again. The second request
            // gets the account.
            string script = "{" + Udt0 + @"""ATH10"": [ { ""noreply"": true }, { ""reply"": { ""Username"": ""tw_2002"", ""Password"": ""twpass"" } } ],
                ""ATH0"": { ""reply"": { " + User + " } } }";
            using (ServerProcess server = new ServerProcess(script).UseAsLobby())
            {
                List<string> log = Requests(server);
                ToLogin();
                Scene.Click("LoginScene/btnLoginWithTwitter");
                Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "HomeScene"));
                List<JObject> ath10 = Sent(log, "ATH10");
                Assert.Equal(2, ath10.Count);
                // The fields are checked on the resent request, which must repeat the same Twitter
                // id and name.
                Assert.Equal("2002", Field(ath10[1], ATH_ParameterCode.TwitterID));
                Assert.Equal("twuser", Field(ath10[1], ATH_ParameterCode.Fullname));
                Assert.Equal("tw_2002", Field(Sent(log, "ATH0")[0], ATH_ParameterCode.Username));
            }
        }

        /// <summary>
        /// Each time field holds two Text children, one per digit. Texts "0" and "1" give "01".
        /// </summary>
        static string Digits(string field)
        {
            Transform t = Scene.Find("LandingScene/" + field).transform;
            return t.GetChild(0).GetComponent<Text>().text + t.GetChild(1).GetComponent<Text>().text;
        }

        [Fact]
        public void LoginWithACountDownLandsCountsDownToTheUpdateRedeemsAGiftCodeAndLogsOut()
        {
            Frames.Fresh();
            // CountDown 61 is one minute and one second, which the landing screen shows as minutes
            // "01" and seconds "01".
            string script = "{" + Udt0 + PlayNow + @"""ATH0"": { ""reply"": { ""UserId"": 7, ""Nickname"": ""Alexander"", ""Cash"": 1000, ""Session"": ""s5"", ""CountDown"": 61, ""UrlUpdate"": ""http://update.invalid/"" } },
                ""ATH6"": { ""reply"": { ""Url"": """ + CaptchaUrl() + @""" } },
                ""ACC9"": [ { ""reply"": { ""ErrorCode"": 4, ""ErrorMsg"": ""wrong code"" } }, { ""reply"": { ""Cash"": 6000, ""ErrorMsg"": ""redeemed"" } } ] }";
            using (ServerProcess server = new ServerProcess(script).UseAsLobby())
            {
                List<string> log = Requests(server);
                ToLogin();
                Scene.Click("LoginScene/btnPlayNow");
                Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "LandingScene"));
                Assert.True(Frames.Until(() => Scene.Find("LandingScene/tfSeconds") != null && Digits("tfMinutes") + Digits("tfSeconds") == "0101"));
                Assert.True(Scene.Find("LandingScene/goCountDown").activeSelf);
                // The nine-letter nickname is cut to its first six letters followed by two dots.
                Assert.Equal("Alexan..", Scene.Find("LandingScene/textFullname").ExistingComponent<Text>().text);
                // Reaching the landing screen fetches one captcha for the gift-code form.
                Assert.True(Frames.Until(() => Sent(log, "ATH6").Count == 1));

                Scene.Click("LandingScene/btnChargingCode");
                // Clicking with an empty code is refused locally with this alert, and no ACC9 is
                // sent.
                Assert.Equal("Bạn chưa nhập mã Giftcode.", LastAlert());
                Type("LandingScene/inputCode", "GIFT123");
                Type("LandingScene/inputCaptcha", "abcd");
                Scene.Click("LandingScene/btnChargingCode");
                Assert.True(Frames.Until(() => LastAlert() == "wrong code"));
                Scene.Click("LandingScene/btnChargingCode");
                Assert.True(Frames.Until(() => LastAlert() == "redeemed"));
                // 6000 is shown with a dot as the thousands separator. Both the label and UserInfo
                // take the Cash from the reply.
                Assert.Equal("6.000", Scene.Find("LandingScene/textCash").ExistingComponent<Text>().text);
                Assert.Equal(6000L, ClientConfig.UserInfo.CASH_GOLD);
                // The second ACC9, the successful one, is checked for the code typed earlier.
                Assert.Equal("GIFT123", Field(Sent(log, "ACC9")[1], ACC_ParameterCode.GiftCode));
                // The captcha count goes from one to three across the two redeem attempts.
                Assert.True(Frames.Until(() => Sent(log, "ATH6").Count == 3));

                // Sixty-two seconds run past the 61-second countdown, so the digits reach zero and
                // the update panel replaces the countdown.
                EngineLoop.RunFor(62f);
                Assert.Equal("0000", Digits("tfMinutes") + Digits("tfSeconds"));
                Assert.True(Scene.Find("LandingScene/goUpdate").activeSelf);
                Assert.False(Scene.Find("LandingScene/goCountDown").activeSelf);
                Scene.Click("LandingScene/btnUpdate");
                // The update button must open the UrlUpdate value from the ATH0 reply.
                Assert.Equal("http://update.invalid/", Application.LastOpenedURL);

                Scene.Click("LandingScene/btnBack");
                GameObject confirm = null;
                Assert.True(Frames.Until(() => (confirm = Scene.Find("Static/tfPopups/ConfirmDialog(Clone)")) != null));
                EngineLoop.RunFor(0.5f);
                Scene.Click(confirm.transform.FindExisting("btnConfirm").gameObject);
                Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "LoginScene"));
                // Confirming the back dialog sends one ATH2, returns to the login scene and clears
                // the user, so the cash reads zero.
                Assert.True(Frames.Until(() => Sent(log, "ATH2").Count == 1));
                Assert.False(ClientConfig.UserInfo.IS_LOGGED_IN);
                Assert.Equal(0L, ClientConfig.UserInfo.CASH_GOLD);
            }
        }
    }
}
