/*
 * Drives the account box and the safes popup end to end against a scripted lobby server. Each test
 * builds a JSON script of canned replies keyed by request name (UDT0 and ATH0 to log in, then ACC,
 * PAY and COU replies) and starts a ServerProcess with it. It then clicks and types through scene
 * paths and checks both the UI text and the requests the server logged. Script and Acc0 assemble
 * the replies by string concatenation, and Arg reads a logged request field by the request class's
 * property name. Each test begins with Frames.Fresh, waits with Frames.Until or EngineLoop.RunFor,
 * and Dispose logs out afterwards.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using AppConfig;
using Broadcast;
using epic.common;
using epic.popup;
using GameProtocol.ACC;
using GameProtocol.PAY;
using Newtonsoft.Json.Linq;
using Photon.SocketServer.Rpc;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.LoginTests;

namespace Game.Tests
{
    /// <summary>J18-J23: the account box from the home profile button: profile, avatar, nickname, password,
    /// profile details, phone binding, both safeboxes, VIP and histories.</summary>
    public class AccountBoxTests : IDisposable
    {
        /// <summary>
        /// Path prefix of the account box; every profile, tab and popup path checked in the box
        /// starts with it.
        /// </summary>
        const string Box = "AccountBoxInitializer/AccountBoxPopup/";
        /// <summary>
        /// Five VIP levels with the points each needs (0, 100, 200, 1200, 5000); the array index
        /// equals VipId, which the listVip_N checks rely on.
        /// </summary>
        const string Vips = @"[ { ""VipId"": 0, ""VipName"": ""Da"", ""MinVip"": 0 }, { ""VipId"": 1, ""VipName"": ""Dong"", ""MinVip"": 100 }, { ""VipId"": 2, ""VipName"": ""Bac"", ""MinVip"": 200 },
            { ""VipId"": 3, ""VipName"": ""Vang"", ""MinVip"": 1200 }, { ""VipId"": 4, ""VipName"": ""KC"", ""MinVip"": 5000 } ]";

        /// <summary>
        /// xUnit disposes each test class instance after its test, so logging out here lets the
        /// next test log in from the start.
        /// </summary>
        public void Dispose() { LogOut(); }

        /// <summary>UDT0 with these switches (IsExChange, IsHisExChange...), play now, ATH0 for user 77 with the extra fields, then the rest.</summary>
        internal static string Script(string switches, string ath0, string rest)
        {
            // switches lands inside the UDT0 reply after GooglePurchase and ath0 inside the ATH0
            // reply after PhoneNumber, so each must be empty or start with a comma; a key given
            // there, such as Nickname, appears twice in that object. rest is followed only by the
            // closing brace, so it must hold complete members with no trailing comma. The ATH0
            // values (user 77, cash 100000, safe 5000, VIP 2, avatar 3) are the starting state the
            // tests check against.
            return @"{ ""UDT0"": { ""reply"": { ""LatestVersion"": ""4.0.2"", ""BundleUrl"": ""bundles"", ""GooglePurchase"": [] " + switches + " } }, " + PlayNow
                + @"""ATH0"": { ""reply"": { ""UserId"": 77, ""Nickname"": ""bob"", ""Cash"": 100000, ""CashSafe"": 5000, ""VipId"": 2, ""Avatar"": ""3"", ""Session"": ""s1"", ""PhoneNumber"": """" " + ath0 + " } }, " + rest + "}";
        }

        /// <summary>An ACC0 entry for user 77 with this nickname, avatar and balances, plus extra fields.</summary>
        internal static string Acc0(string nickname, string avatar, string more = "", long cash = 100000, long silver = 20)
        {
            // more goes after Online, so it is empty or starts with a comma; cash and silver are
            // spliced as bare numbers, and the string arguments sit inside quotes, so they must
            // not contain a quote themselves.
            return @"{ ""reply"": { ""UserId"": 77, ""Username"": ""trial01"", ""Nickname"": """ + nickname + @""", ""Cash"": " + cash + @", ""CashSafe"": 5000, ""CashSilver"": " + silver + @", ""VipId"": 2,
                ""VipPoint"": 300, ""Avatar"": """ + avatar + @""", ""PhoneNumber"": """", ""Games"": [], ""VipDetails"": [], ""Language"": ""vi"", ""Online"": ""online"" " + more + " } }";
        }

        /// <summary>A field of a logged request, by the property name of its request class.</summary>
        internal static JToken Arg<T>(JObject request, string property)
        {
            // Logged requests are keyed by the DataMember Code of each property, not by its name,
            // so the name is mapped through reflection; a misspelt property makes GetProperty
            // return null and the lookup throw.
            return request[typeof(T).GetProperty(property).GetCustomAttribute<DataMember>().Code.ToString()];
        }

        /// <summary>The newest open confirm dialog, or null.</summary>
        static Transform LastConfirm()
        {
            Transform last = null;
            // Children are scanned in sibling order and the last active ConfirmDialog clone is
            // kept, so with several open the one latest in that order is returned; inactive ones
            // are skipped.
            foreach (Transform t in Static.Instance.transform.FindExisting("tfPopups"))
                if (t.name == "ConfirmDialog(Clone)" && t.gameObject.activeSelf) last = t;
            return last;
        }

        /// <summary>
        /// Gives null while no confirm dialog is open, which lets Frames.Until poll for a dialog
        /// that has not appeared yet.
        /// </summary>
        internal static string ConfirmText() { Transform t = LastConfirm(); return t == null ? null : Scene.Text(t.gameObject, "txtMessage"); }

        /// <summary>Confirms the newest confirm dialog and answers its message.</summary>
        internal static string Confirm()
        {
            // Gives the dialog 0.3 s of frames to open before its message is read; if none opened,
            // LastConfirm is null and the click below throws.
            EngineLoop.RunFor(0.3f);
            string message = ConfirmText();
            Scene.Click(LastConfirm().FindExisting("btnConfirm").gameObject);
            // Half a second after the click lets the confirm action start, such as the ACC6 or
            // PAY2 request in these tests, before the caller checks results.
            EngineLoop.RunFor(0.5f);
            return message;
        }

        internal static string TextOf(string path) { return Scene.Find(path).ExistingComponent<Text>().text; }

        internal static string InputOf(string path) { return Scene.Find(path).ExistingComponent<InputField>().text; }

        /// <summary>
        /// Unlike TextOf and InputOf, a missing object counts as hidden; activeInHierarchy also
        /// counts it hidden when any parent is inactive.
        /// </summary>
        internal static bool Shown(string path) { GameObject go = Scene.Find(path); return go != null && go.activeInHierarchy; }

        /// <summary>Home, then the profile button; waits until ACC0 has filled the profile.</summary>
        static void OpenProfile()
        {
            ToHome();
            Scene.Click("HomeScene/btnProfile");
            // The profile tab is filled from the ACC0 reply, so seeing user id 77 in textId shows
            // that reply arrived; the null check covers frames before the box is built.
            Assert.True(Frames.Until(() => Scene.Find(Box + "_profile/textId") != null && TextOf(Box + "_profile/textId").Contains("77")));
        }

        [Fact]
        public void ProfileShowsAcc0AndAvatarAndPasswordChangesGoThroughAcc1AndOtp()
        {
            Frames.Fresh();
            // ACC0 is an array: the test expects the first entry for the opening fetch and the
            // second (nickname bobby, avatar 5) for the refresh that follows a successful ACC1.
            string script = Script("", "", @"""ACC0"": [ " + Acc0("bob", "3") + ", " + Acc0("bobby", "5") + @" ],
                ""ACC1"": { ""reply"": { ""ErrorMsg"": ""Cập nhật thành công"" } },
                ""ACC6"": { ""reply"": { ""ErrorMsg"": ""Mã OTP đã được gửi"", ""Cash"": 99000, ""CashSafe"": 5000 } }");
            using (ServerProcess server = new ServerProcess(script).UseAsLobby())
            {
                OpenProfile();
                Assert.Equal("bob", TextOf(Box + "_profile/textFullName"));
                // Cash 100000 is shown with dots between thousands.
                Assert.Equal("100.000", TextOf(Box + "_profile/textCash"));

                Scene.Click(Box + "_profile/btnAvatar");
                Scene.Click(Box + "_changeAvatar/listAvatars_5");
                // The home name and avatar change only once the second ACC0 entry is in use;
                // avatar "5" is expected as sprite img_avatar_05.
                Assert.True(Frames.Until(() => TextOf("HomeScene/txtUsername") == "bobby"));
                Assert.True(Frames.Until(() => Scene.Find("HomeScene/imgAvatar").ExistingComponent<Image>().sprite.name == "img_avatar_05"));
                Assert.Equal("Cập nhật thành công", LastAlert());
                // The avatar change goes out as ACC1 with Avatar 5 and an empty Password.
                JObject avatar = Sent(server.Requests, "ACC1")[0];
                Assert.Equal("5", (string)Arg<ACC1_Request>(avatar, "Avatar"));
                Assert.Equal("", (string)Arg<ACC1_Request>(avatar, "Password"));

                Scene.Click(Box + "_profile/btnChangePass");
                Scene.Click(Box + "_changePassword/btnGetOTP");
                // Asking for an OTP first opens a confirm dialog quoting the 1000 Epic fee; the
                // ACC6 sent after confirming carries the empty phone number from ATH0.
                Assert.Contains("1000 Epic", Confirm());
                Assert.True(Frames.Until(() => LastAlert() == "Mã OTP đã được gửi"));
                Assert.Equal("", (string)Arg<ACC6_Request>(Sent(server.Requests, "ACC6")[0], "PhoneNumber"));
                // The cash in the ACC6 reply replaces the user's cash: 99000, which is 100000 less
                // the 1000 fee.
                Assert.Equal(99000L, ClientConfig.UserInfo.CASH_GOLD);

                Type(Box + "_changePassword/inputOldPassword", "oldpw1");
                Type(Box + "_changePassword/inputNewPassword", "newpw123");
                Type(Box + "_changePassword/inputConfirmPassword", "newpw123");
                Type(Box + "_changePassword/inputOTP", "4321");
                Scene.Click(Box + "_changePassword/btnSubmit");
                // A successful password change sends the second ACC1 and then a third ACC0; both
                // counts are checked together so the wait ends only after the refresh went out.
                Assert.True(Frames.Until(() => Sent(server.Requests, "ACC1").Count == 2 && Sent(server.Requests, "ACC0").Count == 3));
                JObject password = Sent(server.Requests, "ACC1")[1];
                Assert.Equal("oldpw1", (string)Arg<ACC1_Request>(password, "OldPassword"));
                Assert.Equal("newpw123", (string)Arg<ACC1_Request>(password, "Password"));
                // The typed OTP "4321" is sent as the number 4321.
                Assert.Equal(4321, (int)Arg<ACC1_Request>(password, "Otp"));
                // An emptied old-password field is taken as the sign that the form reset after
                // success.
                Assert.True(Frames.Until(() => InputOf(Box + "_changePassword/inputOldPassword") == ""));
            }
        }

        [Fact]
        public void PasswordChecksRefuseInOrderAndSendNothing()
        {
            Frames.Fresh();
            using (ServerProcess server = new ServerProcess(Script("", "", @"""ACC0"": " + Acc0("bob", "3"))).UseAsLobby())
            {
                OpenProfile();
                Scene.Click(Box + "_profile/btnChangePass");
                string form = Box + "_changePassword/";
                Action submit = () => Scene.Click(form + "btnSubmit");
                // Each submit below fills only the field named by the previous alert, so the
                // messages prove both each check and their order: old, new and repeated password,
                // OTP, length, then match.
                submit();
                Assert.Equal("Mật khẩu cũ không được bỏ trống", LastAlert());
                Type(form + "inputOldPassword", "oldpw1");
                submit();
                Assert.Equal("Mật khẩu mới không được bỏ trống", LastAlert());
                Type(form + "inputNewPassword", "abc");
                submit();
                Assert.Equal("Nhập lại mật khẩu không được bỏ trống", LastAlert());
                Type(form + "inputConfirmPassword", "abc");
                submit();
                Assert.Equal("Mã xác thực không được bỏ trống", LastAlert());
                Type(form + "inputOTP", "4321");
                // "abc" is 3 characters, under the 6-15 range; both entries match here, so the
                // length check comes before the match check.
                submit();
                Assert.Equal("Mật khẩu mới từ 6-15 ký tự không trùng với tên đăng nhập", LastAlert());
                // 16 characters, one over the upper bound.
                Type(form + "inputNewPassword", "abcdefghijklmnop");
                Type(form + "inputConfirmPassword", "abcdefghijklmnop");
                submit();
                Assert.Equal("Mật khẩu mới từ 6-15 ký tự không trùng với tên đăng nhập", LastAlert());
                // Valid length with a differing repeat reaches the last check.
                Type(form + "inputNewPassword", "newpw123");
                Type(form + "inputConfirmPassword", "newpw124");
                submit();
                Assert.Equal("Nhập lại mật khẩu không khớp", LastAlert());
                // The condition is never true, so this only runs frames for half a second, giving
                // any request time to reach the server before asserting none did.
                Frames.Until(() => false, 0.5f);
                Assert.Empty(Sent(server.Requests, "ACC1"));
            }
        }

        [Fact]
        public void AnEmptyDisplayNameAsksForANicknameThatAcc1Saves()
        {
            Frames.Fresh();
            // The ath0 fragment gives Nickname a second, empty value; the test expects that empty
            // name to take effect, so the home screen opens the nickname form at once.
            string script = Script("", @", ""Nickname"": """"", @"""ACC0"": " + Acc0("bobby", "3") + @", ""ACC1"": { ""reply"": { ""ErrorMsg"": ""Cập nhật thành công"" } }");
            using (ServerProcess server = new ServerProcess(script).UseAsLobby())
            {
                ToHome();
                Assert.True(Shown("HomeScene/_changeNickname"));
                Scene.Click("HomeScene/_changeNickname/btnSubmit");
                Assert.Equal("Tên hiển thị không được bỏ trống.", LastAlert());
                // Blanks alone are refused too; only the alert count is checked, one more than
                // after the empty submit.
                Type("HomeScene/_changeNickname/inputNickname", "  ");
                Scene.Click("HomeScene/_changeNickname/btnSubmit");
                Assert.Equal(2, Alerts().Count);

                Type("HomeScene/_changeNickname/inputNickname", "bobby");
                Scene.Click("HomeScene/_changeNickname/btnSubmit");
                // After ACC1 saves the name, the home label shows it and the form closes; the ACC0
                // entry holds bobby as well.
                Assert.True(Frames.Until(() => TextOf("HomeScene/txtUsername") == "bobby"));
                Assert.True(Frames.Until(() => !Shown("HomeScene/_changeNickname")));
                Assert.Equal("bobby", (string)Arg<ACC1_Request>(Sent(server.Requests, "ACC1")[0], "Nickname"));
            }
        }

        [Fact]
        public void ServerRefusalsShowTheirMessageAndAPhoneRefusalLeadsToTheSecurityTab()
        {
            Frames.Fresh();
            // Replies with a non-zero ErrorCode are refusals; ACC6 is an array, so the first OTP
            // request fails for lack of money and the second asks for a phone number with
            // ErrorCode 2.
            string script = Script("", "", @"""ACC0"": " + Acc0("bob", "3") + @",
                ""ACC1"": { ""reply"": { ""ErrorCode"": 1, ""ErrorMsg"": ""Sai mật khẩu cũ"" } },
                ""ACC6"": [ { ""reply"": { ""ErrorCode"": 3, ""ErrorMsg"": ""Không đủ tiền"", ""Cash"": 1 } },
                            { ""reply"": { ""ErrorCode"": 2, ""ErrorMsg"": ""Cập nhật số điện thoại"" } } ]");
            using (ServerProcess server = new ServerProcess(script).UseAsLobby())
            {
                OpenProfile();
                Scene.Click(Box + "_profile/btnAvatar");
                Scene.Click(Box + "_changeAvatar/listAvatars_2");
                // A refused avatar change shows the server text, sends no ACC0 refresh and leaves
                // the name; the half-second run gives a stray refresh time to appear.
                Assert.True(Frames.Until(() => LastAlert() == "Sai mật khẩu cũ"));
                Frames.Until(() => false, 0.5f);
                Assert.Single(Sent(server.Requests, "ACC0"));
                Assert.Equal("bob", TextOf("HomeScene/txtUsername"));

                Scene.Click(Box + "_profile/btnChangePass");
                Scene.Click(Box + "_changePassword/btnGetOTP");
                Confirm();
                Assert.True(Frames.Until(() => LastAlert() == "Không đủ tiền"));
                // The refusal carries Cash 1, yet the user's cash stays 100000, so cash in a
                // refused reply is not applied.
                Assert.Equal(100000L, ClientConfig.UserInfo.CASH_GOLD);

                Scene.Click(Box + "_changePassword/btnGetOTP");
                Confirm();
                // ErrorCode 2 shows its message in a confirm dialog rather than an alert, and only
                // confirming it switches the box from the profile tab to the security tab.
                Assert.True(Frames.Until(() => ConfirmText() == "Cập nhật số điện thoại"));
                Assert.False(Shown(Box + "goTabSecure"));
                Assert.Equal("Cập nhật số điện thoại", Confirm());
                Assert.True(Shown(Box + "goTabSecure"));
                Assert.False(Shown(Box + "goTabProfile"));
            }
        }

        [Fact]
        public void ProfileDetailsSaveThroughAcc1ThenAcc0RefreshesAndTheWarningBadgeFollows()
        {
            Frames.Fresh();
            // The second ACC0 entry holds what the popup sends, so the refresh after a successful
            // save shows age 25.
            string complete = @", ""Age"": 25, ""Gender"": ""Nữ"", ""Married"": ""Độc thân"", ""PhoneNumber"": ""0912345678"", ""UrlFacebook"": ""http://f/x"", ""UrlTwitter"": ""http://t/x""";
            // IsProfileComplete 0 in ATH0 makes the home warning badge show; the first ACC0 entry
            // carries status hi, male, alone and public, with no Age.
            string script = Script("", @", ""IsProfileComplete"": 0", @"""ACC0"": [ " + Acc0("bob", "3", @", ""Description"": ""hi"", ""GenderValue"": ""male"", ""MarriedValue"": ""alone"", ""PublicProfile"": 1")
                + ", " + Acc0("bob", "3", complete) + @" ],
                ""ACC1"": [ { ""reply"": { ""ErrorCode"": 1, ""ErrorMsg"": ""Tuổi không hợp lệ"" } }, { ""reply"": { ""ErrorMsg"": ""Cập nhật thành công"" } } ]");
            using (ServerProcess server = new ServerProcess(script).UseAsLobby())
            {
                ToHome();
                Assert.True(Shown("HomeScene/goWarningUpdateInfo"));
                Scene.Click("HomeScene/btnProfile");
                Assert.True(Frames.Until(() => Scene.Find(Box + "_profile/textId") != null && TextOf(Box + "_profile/textId").Contains("77")));
                // Opening the profile alone does not clear the badge.
                Assert.True(Shown("HomeScene/goWarningUpdateInfo"));

                string popup = Box + "popupUpdateInfo/";
                Scene.Click(Box + "BtnUpdateInfo");
                // Half a second of frames for the update popup to open before IsShow is read.
                EngineLoop.RunFor(0.5f);
                PopupUpdateInfo info = Scene.Find(Box + "popupUpdateInfo").ExistingComponent<PopupUpdateInfo>();
                Assert.True(info.IsShow);
                Assert.Equal("hi", InputOf(popup + "inputStatus"));
                // ACC0 has no Age, so the age field starts empty.
                Assert.Equal("", InputOf(popup + "inputAge"));
                Assert.Equal("bob", TextOf(popup + "textFullname"));

                Scene.Click(popup + "btnFemales");
                Scene.Click(popup + "btnMarried");
                Type(popup + "inputAge", "25");
                Type(popup + "inputLinkFacebook", "http://f/x");
                Type(popup + "inputLinkTwitter", "http://t/x");
                Scene.Click(popup + "btnUpdate");
                // The first ACC1 reply refuses with an age error; the popup stays open and keeps
                // its entries, so the same click below retries with them.
                Assert.True(Frames.Until(() => LastAlert() == "Tuổi không hợp lệ"));
                Assert.True(info.IsShow);

                Scene.Click(popup + "btnUpdate");
                // Success closes the popup and the ACC0 refresh fills age 25; after it the badge
                // is hidden.
                Assert.True(Frames.Until(() => TextOf(Box + "_profile/textAge") == "25" && !info.IsShow));
                Assert.Equal("Cập nhật thành công", LastAlert());
                Assert.False(Shown("HomeScene/goWarningUpdateInfo"));
                // In the accepted save the button choices are sent as female and married (ACC0 had
                // male and alone), age as a number, and PublicProfile stays 1 from ACC0 because
                // the test never changes it.
                JObject sent = Sent(server.Requests, "ACC1")[1];
                Assert.Equal("female", (string)Arg<ACC1_Request>(sent, "GenderValue"));
                Assert.Equal("married", (string)Arg<ACC1_Request>(sent, "MarriedValue"));
                Assert.Equal(25, (int)Arg<ACC1_Request>(sent, "Age"));
                Assert.Equal("http://t/x", (string)Arg<ACC1_Request>(sent, "UrlTwitter"));
                Assert.Equal(1, (int)Arg<ACC1_Request>(sent, "PublicProfile"));
            }
        }

        [Fact]
        public void SecurityTabGetsAnOtpForThePhoneBindsItAndShowsItMasked()
        {
            Frames.Fresh();
            string script = Script("", "", @"""ACC0"": [ " + Acc0("bob", "3") + ", " + Acc0("bob", "3", @", ""PhoneNumber"": ""0912345678""") + @" ],
                ""ACC1"": { ""reply"": { ""ErrorMsg"": ""Cập nhật thành công"" } },
                ""ACC6"": { ""reply"": { ""ErrorMsg"": ""Mã OTP đã được gửi"", ""Cash"": 99000, ""CashSafe"": 5000 } }");
            using (ServerProcess server = new ServerProcess(script).UseAsLobby())
            {
                OpenProfile();
                string secure = Box + "_secure/";
                Scene.Click(Box + "BtnTabSecure");
                Assert.True(Shown(Box + "goTabSecure"));
                Scene.Click(secure + "btnGetOTP");
                // Asking for an OTP without a phone is refused before any request.
                Assert.Equal("Quý khách chưa nhập Số điện thoại", LastAlert());
                Type(secure + "inputPhoneNumber", "0912345678");
                Scene.Click(secure + "btnSubmit");
                // Submit needs the OTP as well as the phone; the first ACC6 sent is the one after
                // this.
                Assert.Equal("Quý khách chưa nhập Mã xác thực", LastAlert());

                Scene.Click(secure + "btnGetOTP");
                Confirm();
                Assert.True(Frames.Until(() => LastAlert() == "Mã OTP đã được gửi"));
                // This ACC6 carries the typed phone, unlike the empty one sent from the password
                // tab.
                Assert.Equal("0912345678", (string)Arg<ACC6_Request>(Sent(server.Requests, "ACC6")[0], "PhoneNumber"));
                Type(secure + "inputOTP", "9999");
                Scene.Click(secure + "btnSubmit");
                // After ACC1 binds the phone, the second ACC0 entry holds it and the field masks
                // it: of 0912345678 the first two and last two digits stay and the six between
                // become asterisks.
                Assert.True(Frames.Until(() => InputOf(secure + "inputPhoneNumber") == "09******78"));
                // A bound phone makes the field read-only and hides the submit button and the OTP
                // group.
                Assert.True(Scene.Find(secure + "inputPhoneNumber").ExistingComponent<InputField>().readOnly);
                Assert.False(Shown(secure + "btnSubmit"));
                Assert.False(Shown(secure + "goOTP"));
                // The bind is ACC1 with the phone and the OTP as a number, and the user's PHONE
                // takes the new number.
                JObject bind = Sent(server.Requests, "ACC1")[0];
                Assert.Equal("0912345678", (string)Arg<ACC1_Request>(bind, "PhoneNumber"));
                Assert.Equal(9999, (int)Arg<ACC1_Request>(bind, "Otp"));
                Assert.Equal("0912345678", ClientConfig.UserInfo.PHONE);
            }
        }

        [Fact]
        public void SafeboxTabDepositsAndWithdrawsWithAnOtpAndKeepsBalancesOnARefusal()
        {
            Frames.Fresh();
            string script = Script("", "", @"""ACC0"": " + Acc0("bob", "3") + @",
                ""ACC3"": [ { ""reply"": { ""ErrorMsg"": ""Gửi két thành công"", ""Cash"": 90000, ""CashSafe"": 15000 } }, { ""reply"": { ""ErrorCode"": 1, ""ErrorMsg"": ""Số dư không đủ"" } } ],
                ""ACC6"": { ""reply"": { ""ErrorMsg"": ""Mã OTP đã được gửi"", ""Cash"": 89000, ""CashSafe"": 15000 } },
                ""ACC4"": { ""reply"": { ""ErrorMsg"": ""Rút két thành công"", ""Cash"": 94000, ""CashSafe"": 10000 } }");
            using (ServerProcess server = new ServerProcess(script).UseAsLobby())
            {
                OpenProfile();
                string safe = Box + "_safebox/";
                Scene.Click(Box + "BtnTabSafebox");
                // Both balances from ACC0 are shown with dots between thousands.
                Assert.Equal("100.000", InputOf(safe + "inputCash"));
                Assert.Equal("5.000", InputOf(safe + "inputSafeCash"));
                Scene.Click(safe + "btnDepositSubmit");
                // An empty amount and an amount of 0 are both refused before any ACC3; for 0 only
                // the count of two alerts is checked.
                Assert.Equal("Số tiền không hợp lệ.", LastAlert());
                Type(safe + "inputDepositCash", "0");
                Scene.Click(safe + "btnDepositSubmit");
                Assert.Equal(2, Alerts().Count);

                // Started before the deposit so it records the APP broadcast raised when cash
                // changes.
                Recorder app = new Recorder(MessageCode.APP);
                // Typed with a dot separator; the ACC3 check below shows it is sent as 10000.
                Type(safe + "inputDepositCash", "10.000");
                Scene.Click(safe + "btnDepositSubmit");
                // Both balances follow the ACC3 reply: 90000 cash, 15000 safe.
                Assert.True(Frames.Until(() => InputOf(safe + "inputSafeCash") == "15.000"));
                Assert.Equal("90.000", InputOf(safe + "inputCash"));
                Assert.Equal("Gửi két thành công", LastAlert());
                Assert.True(app.Has(MessageType.CashChanged));
                Assert.Equal(10000L, (long)Arg<ACC3_Request>(Sent(server.Requests, "ACC3")[0], "Cash"));

                // Deposit-all fills in the whole current cash, 90000, and the refused second ACC3
                // leaves both balances as they were.
                Scene.Click(safe + "btnDepositAll");
                Scene.Click(safe + "btnDepositSubmit");
                Assert.True(Frames.Until(() => LastAlert() == "Số dư không đủ"));
                Assert.Equal(90000L, (long)Arg<ACC3_Request>(Sent(server.Requests, "ACC3")[1], "Cash"));
                Assert.Equal(90000L, ClientConfig.UserInfo.CASH_GOLD);
                Assert.Equal(15000L, ClientConfig.UserInfo.CASH_SAFE);

                Scene.Click(safe + "BtnTabWithdraw");
                Assert.True(Shown(safe + "goTabWithdraw"));
                Scene.Click(safe + "btnWithdrawSubmit");
                // Withdraw checks the amount first, then the OTP.
                Assert.Equal("Quý khách chưa nhập Epic", LastAlert());
                Type(safe + "inputWithdrawCash", "99.000");
                Scene.Click(safe + "btnWithdrawSubmit");
                Assert.Equal("Quý khách chưa nhập Mã xác thực", LastAlert());
                // After the OTP is sent, the amount shows 15.000, the safe balance, in place of
                // the 99.000 typed before.
                Scene.Click(safe + "btnWithdrawGetOTP");
                Confirm();
                Assert.True(Frames.Until(() => LastAlert() == "Mã OTP đã được gửi"));
                Assert.Equal("15.000", InputOf(safe + "inputWithdrawCash"));

                // The withdrawal sends ACC4 with 15000 and OTP 1234 as numbers; the reply sets
                // safe 10000 and cash 94000, and the home safe label shows 10000 as 10K.
                Type(safe + "inputWithdrawOTP", "1234");
                Scene.Click(safe + "btnWithdrawSubmit");
                Assert.True(Frames.Until(() => InputOf(safe + "inputSafeCash") == "10.000"));
                Assert.Equal("94.000", InputOf(safe + "inputCash"));
                JObject withdraw = Sent(server.Requests, "ACC4")[0];
                Assert.Equal(15000L, (long)Arg<ACC4_Request>(withdraw, "Cash"));
                Assert.Equal(1234L, (long)Arg<ACC4_Request>(withdraw, "OTP"));
                Assert.True(Frames.Until(() => TextOf("HomeScene/textSafesCash") == "10K"));
            }
        }

        [Fact]
        public void PopupSafesTransfersAddsQuickAmountsAndWithdrawsWithAnOtp()
        {
            Frames.Fresh();
            // No ACC0 here, so the popup starts from the ATH0 balances (100000 cash, 5000 safe);
            // ACC4 refuses first, then accepts.
            string script = Script("", "", @"""ACC3"": { ""reply"": { ""ErrorMsg"": ""Gửi két thành công"", ""Cash"": 80000, ""CashSafe"": 25000 } },
                ""ACC6"": { ""reply"": { ""ErrorMsg"": ""Mã OTP đã được gửi"", ""Cash"": 79000, ""CashSafe"": 25000 } },
                ""ACC4"": [ { ""reply"": { ""ErrorCode"": 1, ""ErrorMsg"": ""Sai OTP"" } }, { ""reply"": { ""ErrorMsg"": ""Rút két thành công"", ""Cash"": 84000, ""CashSafe"": 20000 } } ]");
            using (ServerProcess server = new ServerProcess(script).UseAsLobby())
            {
                ToHome();
                // PopupSafes is opened directly, not through the account box, and is found under
                // Static/tfPopupFeatures.
                PopupSafes.Create();
                string popup = "Static/tfPopupFeatures/PopupSafes/";
                Assert.True(Frames.Until(() => Scene.Find(popup + "textCurrentCash") != null && TextOf(popup + "textCurrentCash") == "100.000"));
                Assert.Equal("5.000", TextOf(popup + "textSafesCash"));
                Assert.True(Shown(popup + "tfTabContents/transfer"));

                // Sending with no amount is refused before any ACC3.
                Scene.Click(popup + "transferView.btnSend");
                Assert.Equal("Số epic không hợp lệ", LastAlert());
                // Quick-amount buttons add up: 100000 + 1000000 shows as 1.100.000.
                Scene.Click(popup + "transferView.tfGrid/100000");
                Scene.Click(popup + "transferView.tfGrid/1000000");
                Assert.Equal("1.100.000", InputOf(popup + "transferView.ifCash"));
                // Typing replaces the summed amount; ACC3 carries 20000 and the labels follow its
                // reply of 80000 and 25000.
                Type(popup + "transferView.ifCash", "20.000");
                Scene.Click(popup + "transferView.btnSend");
                Assert.True(Frames.Until(() => TextOf(popup + "textSafesCash") == "25.000"));
                Assert.Equal("80.000", TextOf(popup + "textCurrentCash"));
                Assert.Equal(20000L, (long)Arg<ACC3_Request>(Sent(server.Requests, "ACC3")[0], "Cash"));

                Scene.Click(popup + "tfTabs/withdraw");
                Assert.True(Shown(popup + "tfTabContents/withdraw"));
                Assert.False(Shown(popup + "tfTabContents/transfer"));
                // Withdraw-all fills in the safe balance, 25.000.
                Scene.Click(popup + "withdrawView.btnWithdrawAll");
                Assert.Equal("25.000", InputOf(popup + "withdrawView.ifCash"));
                // Counted here so the next two refusals show as two new alerts.
                int alerts = Alerts().Count;
                Scene.Click(popup + "withdrawView.btnSend");
                Assert.Equal("Mã OTP không hợp lệ", LastAlert());
                // An OTP with a letter is refused as well; only the alert count shows it.
                Type(popup + "withdrawView.ifOtp", "12a");
                Scene.Click(popup + "withdrawView.btnSend");
                Assert.Equal(alerts + 2, Alerts().Count);
                Scene.Click(popup + "withdrawView.btnGetOTP");
                Confirm();
                Assert.True(Frames.Until(() => LastAlert() == "Mã OTP đã được gửi"));
                // The cash in the ACC6 reply, 79000, is shown at once.
                Assert.Equal("79.000", TextOf(popup + "textCurrentCash"));

                // The first ACC4 refuses with a wrong-OTP message and the safe stays at 25.000.
                Type(popup + "withdrawView.ifCash", "5.000");
                Type(popup + "withdrawView.ifOtp", "1234");
                Scene.Click(popup + "withdrawView.btnSend");
                Assert.True(Frames.Until(() => LastAlert() == "Sai OTP"));
                Assert.Equal("25.000", TextOf(popup + "textSafesCash"));
                // The amount is typed again before the retry while the OTP is not retyped.
                Type(popup + "withdrawView.ifCash", "5.000");
                Scene.Click(popup + "withdrawView.btnSend");
                // The accepted second ACC4 sends 5000 and OTP 1234, and cash takes the reply's
                // 84000.
                Assert.True(Frames.Until(() => TextOf(popup + "textSafesCash") == "20.000"));
                Assert.Equal(84000L, ClientConfig.UserInfo.CASH_GOLD);
                JObject withdraw = Sent(server.Requests, "ACC4")[1];
                Assert.Equal(5000L, (long)Arg<ACC4_Request>(withdraw, "Cash"));
                Assert.Equal(1234L, (long)Arg<ACC4_Request>(withdraw, "OTP"));
            }
        }

        [Fact]
        public void VipRowsFollowAcc0AndAcc2AndTheExchangeButtonOpensTheExchangeTab()
        {
            Frames.Fresh();
            // IsExChange 1 is set in both UDT0 and ATH0; ACC0 and ACC2 both return the five VIP
            // levels, and PAY0 and COU0 answer the charging box that the exchange button opens.
            string script = Script(@", ""IsExChange"": 1", @", ""IsExChange"": 1", @"""ACC0"": " + Acc0("bob", "3", @", ""VipDetails"": " + Vips)
                + @", ""ACC2"": { ""reply"": { ""VipDetails"": " + Vips + @" } }, ""PAY0"": { ""reply"": { ""Cates"": [ 2 ] } }, ""COU0"": { ""reply"": { ""Items"": [] } }");
            using (ServerProcess server = new ServerProcess(script).UseAsLobby())
            {
                OpenProfile();
                // listVip_N shows level N: row 2 is Bac, and level 3's 1200 points show as 1.200.
                Assert.Equal("Bac", TextOf(Box + "_profile/listVip_2/name"));
                Assert.Equal("1.200", TextOf(Box + "_profile/listVip_3/value"));
                // The user is at level 2 with 300 points; the expected 0.525 fits (2 + (300 − 200)
                // / (1200 − 200)) / 4, a tenth of the way through the third of four steps between
                // five levels.
                Assert.Equal(0.525f, Scene.Find(Box + "_profile/progressVip").ExistingComponent<Slider>().value, 3);
                // The VIP tab's own list appears later than the profile's, so its last row is
                // waited for.
                Assert.True(Frames.Until(() => Scene.Find(Box + "goTabVIP/listVip_4/name") != null));
                Assert.Equal("KC", TextOf(Box + "goTabVIP/listVip_4/name"));
                Assert.Equal("2", TextOf(Box + "goTabVIP/txtVipLevel"));
                Assert.Equal("300", TextOf(Box + "goTabVIP/txtVipPoint"));
                Assert.Equal("1.200", TextOf(Box + "goTabVIP/listVip_3/value"));
                Assert.Equal(0.525f, Scene.Find(Box + "goTabVIP/progressVip").ExistingComponent<Slider>().value, 3);

                // The exchange button opens the charging box on its exchange tab and closes the
                // account box; the PAY0 it leads to has Type 1.
                Scene.Click(Box + "goTabVIP/btnExchange");
                Assert.True(Frames.Until(() => Shown("ChargingBoxInitializer/ChargingBoxPopup/goTabExchange")));
                Assert.True(Frames.Until(() => Scene.Find("AccountBoxInitializer/AccountBoxPopup") == null));
                Assert.True(Frames.Until(() => Sent(server.Requests, "PAY0").Count == 1));
                Assert.Equal(1, (int)Arg<PAY0_Request>(Sent(server.Requests, "PAY0")[0], "Type"));
            }
        }

        [Fact]
        public void SwitchesOffHideTheHistoryTabAndTheVipExchangeButton()
        {
            Frames.Fresh();
            // Both switches are 0, set in UDT0 only.
            using (new ServerProcess(Script(@", ""IsExChange"": 0, ""IsHisExChange"": 0", "", @"""ACC0"": " + Acc0("bob", "3"))).UseAsLobby())
            {
                OpenProfile();
                // The object is found but switched off itself, hence activeSelf rather than Shown.
                Assert.False(Scene.Find(Box + "BtnTabHistory").activeSelf);
                Assert.False(Scene.Find(Box + "goTabVIP/btnExchange").activeSelf);
            }
        }

        static int Rows(string holder)
        {
            // Counts only active children, so inactive rows in a holder are not counted.
            int n = 0;
            foreach (Transform t in Scene.Find(Box + "_history/" + holder).transform) if (t.gameObject.activeSelf) n++;
            return n;
        }

        [Fact]
        public void HistoriesListExchangeTopUpAndTransfersCachedChargeACardRowAndCopyACode()
        {
            Frames.Fresh();
            // COU2 lists three exchange rows: a pending one with no code, a gift code, and a card
            // with seri SER9 and number CARD9. ACC50 returns no transfers first, then one, and
            // PAY2 refuses the first charge and accepts the second.
            string script = Script(@", ""IsHisExChange"": 1", "", @"""ACC0"": " + Acc0("bob", "3") + @",
                ""COU2"": { ""reply"": { ""CashoutHistories"": [
                    { ""ItemId"": ""VIETTEL"", ""Price"": 100000, ""TimeCashout"": ""01/02"", ""Seri"": """", ""NumberCard"": """", ""Status"": ""Đang chờ"" },
                    { ""ItemId"": ""Thẻ quà"", ""Price"": 50000, ""TimeCashout"": ""02/02"", ""Seri"": ""code"", ""NumberCard"": ""GIFT-123"", ""Status"": """" },
                    { ""ItemId"": ""20000"", ""Price"": 20000, ""TimeCashout"": ""03/02"", ""Seri"": ""SER9"", ""NumberCard"": ""CARD9"", ""Status"": """" } ] } },
                ""PAY20"": { ""reply"": { ""Histories"": [ { ""CreateTime"": ""04/02"", ""Amount"": 20000, ""Seri"": ""S1"", ""NumberCard"": ""N1"", ""CurrentCash"": 120000, ""Telco"": ""VIETTEL"" } ] } },
                ""ACC50"": [ { ""reply"": { ""Histories"": [] } },
                    { ""reply"": { ""Histories"": [ { ""CreateTime"": ""05/02"", ""Transaction"": 1234, ""Amount"": 3000, ""CurrentCash"": 97000, ""Receiver"": ""alice"" } ] } } ],
                ""PAY2"": [ { ""reply"": { ""ErrorCode"": 1, ""ErrorMsg"": ""Thẻ đã dùng"" } }, { ""reply"": { ""Msg"": ""Nạp thẻ thành công"", ""Cash"": 120000, ""VipPoint"": 320, ""VipId"": 3 } } ]");
            using (ServerProcess server = new ServerProcess(script).UseAsLobby())
            {
                OpenProfile();
                string history = Box + "_history/";
                Scene.Click(Box + "BtnTabHistory");
                // History rows arrive after the tab opens, so the count is waited for.
                Assert.True(Frames.Until(() => Rows("holderExchanger") == 3));
                Transform[] rows = new Transform[3];
                int i = 0;
                // Rows are taken in child order, and the checks below expect it to match the COU2
                // order.
                foreach (Transform t in Scene.Find(history + "holderExchanger").transform) rows[i++] = t;
                Assert.Equal("Đang chờ", Scene.Text(rows[0].gameObject, "txtState"));
                // The pending row, with no code, has no detail button.
                Assert.False(rows[0].FindExisting("btnDetail").gameObject.activeSelf);

                // A gift row's detail shows its code in a confirm dialog, and after confirming the
                // code is on the clipboard.
                Scene.Click(rows[1].FindExisting("btnDetail").gameObject);
                Assert.Equal("Bạn đã tạo thành công Thẻ quà\nMã: GIFT-123\nChúc bạn chơi game vui vẻ!", Confirm());
                Assert.Equal("GIFT-123", UniClipboard.GetText());

                // A card row's detail asks to charge the card; confirming sends PAY2, whose first
                // reply refuses and leaves cash at 100000.
                Scene.Click(rows[2].FindExisting("btnDetail").gameObject);
                Assert.Contains("Seri: SER9", Confirm());
                Assert.True(Frames.Until(() => LastAlert() == "Thẻ đã dùng"));
                Assert.Equal(100000L, ClientConfig.UserInfo.CASH_GOLD);
                Scene.Click(rows[2].FindExisting("btnDetail").gameObject);
                Confirm();
                // The accepted charge sets cash to 120000 and VIP to 3 from the reply.
                Assert.True(Frames.Until(() => LastAlert() == "Nạp thẻ thành công"));
                Assert.Equal(120000L, ClientConfig.UserInfo.CASH_GOLD);
                Assert.Equal(3, (int)ClientConfig.UserInfo.VIP);
                // PAY2 takes the row's ItemId as Telco, its NumberCard and Seri, and its Price as
                // Cash.
                JObject charge = Sent(server.Requests, "PAY2")[1];
                Assert.Equal("20000", (string)Arg<PAY2_Request>(charge, "Telco"));
                Assert.Equal("CARD9", (string)Arg<PAY2_Request>(charge, "CardNumber"));
                Assert.Equal("SER9", (string)Arg<PAY2_Request>(charge, "Seri"));
                Assert.Equal(20000, (int)Arg<PAY2_Request>(charge, "Cash"));

                Scene.Click(history + "BtnCharging");
                Assert.True(Frames.Until(() => Rows("holderCharging") == 1));
                // A charging row shows the telco and the card number joined by " - ".
                Assert.Equal("VIETTEL - N1", TextOf(history + "holderCharging/startupPools_10.prefab(Clone)/txtState"));
                Scene.Click(history + "BtnTransfer");
                // The first ACC50 reply is empty, so the no-data marker shows.
                Assert.True(Frames.Until(() => Shown(history + "goNoData")));
                // Clicking the tab again sends a second ACC50 and gets the entry with one row.
                Scene.Click(history + "BtnTransfer");
                Assert.True(Frames.Until(() => Rows("holderTransfer") == 1));
                // Transaction 1234 is shown with a leading #.
                Assert.Equal("#1234", TextOf(history + "holderTransfer/startupPools_11.prefab(Clone)/txtSTT"));
                Assert.Equal("alice", TextOf(history + "holderTransfer/startupPools_11.prefab(Clone)/txtState"));
                Scene.Click(history + "BtnCharging");
                Scene.Click(history + "BtnTransfer");
                Scene.Click(history + "BtnExchange");
                Frames.Until(() => false, 0.5f);
                // After the half-second run, switching tabs has sent nothing more: one COU2, one
                // PAY20, and ACC50 still at two now that transfers have rows.
                Assert.Single(Sent(server.Requests, "COU2"));
                Assert.Single(Sent(server.Requests, "PAY20"));
                Assert.Equal(2, Sent(server.Requests, "ACC50").Count);
            }
        }
    }
}
