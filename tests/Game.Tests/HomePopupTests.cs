/*
 * Drives the home pop-ups end to end against a scripted server: the lucky wheel, the gift box and
 * gift code pop-ups, and the inbox. Each test builds a script from the login replies (Udt0,
 * PlayNow) plus an ATH0 reply with a chosen spin count and its own codes. It starts the server as
 * the lobby, walks to home, then clicks through the scene and checks what the client shows, what
 * it stores in ClientConfig.UserInfo and which requests the server logged. Dispose logs out after
 * every test so that the next one starts from login.
 */
using System;
using System.Collections.Generic;
using AppConfig;
using Broadcast;
using BrareVo.Home.GiftBox;
using GameProtocol.ACC;
using GameProtocol.PAY;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.LoginTests;

namespace Game.Tests
{
    /// <summary>J12-J14: the lucky wheel, the gift code and gift box pop-ups and the inbox, opened from home.</summary>
    public class HomePopupTests : IDisposable
    {
        /// <summary>
        /// xUnit creates and disposes one instance per test, so every test ends logged out.
        /// </summary>
        public void Dispose() { LogOut(); }

        /// <summary>
        /// The JSON object is built by concatenation: the shared login entries, then an ATH0 reply
        /// whose TotalSpin is `spins` and whose Cash is 100000, then the test's own entries in
        /// `rest`.
        /// </summary>
        static string Script(int spins, string rest)
        {
            return "{" + Udt0 + PlayNow + @"""ATH0"": { ""reply"": { ""UserId"": 77, ""Nickname"": ""bob"", ""Cash"": 100000, ""Session"": ""s1"", ""TotalSpin"": " + spins + " } }, " + rest + "}";
        }

        /// <summary>
        /// Six wheel slots. The tests expect type 8 to show sprite spin_telco, type 3 spin_sad and
        /// type 4 spin_r_gold, and amounts to be shortened, so 10000 shows as "10K".
        /// </summary>
        const string Wheel = @"""RollGames"": [ { ""Index"": 0, ""Amount"": 10000, ""Type"": 8 }, { ""Index"": 1, ""Amount"": 0, ""Type"": 3 }, { ""Index"": 2, ""Amount"": 1, ""Type"": 2 },
            { ""Index"": 3, ""Amount"": 5000, ""Type"": 4 }, { ""Index"": 4, ""Amount"": 0, ""Type"": 9 }, { ""Index"": 5, ""Amount"": 20000, ""Type"": 4 } ]";

        static Text TextOf(string path) { return Scene.Find(path).ExistingComponent<Text>(); }

        /// <summary>
        /// Returns null while the image has no sprite, so Frames.Until can poll it before the slot
        /// art has loaded.
        /// </summary>
        static string Sprite(string path) { Image i = Scene.Find(path).ExistingComponent<Image>(); return i.sprite == null ? null : i.sprite.name; }

        [Fact]
        public void WheelOpensOnTheFirstHomeVisitAndASpinTurnsToThePrizeAndNewCash()
        {
            Frames.Fresh();
            // TotalSpin 2 in both ATH0 and SPN0 is what should make the wheel open by itself; SPN1
            // names slot 5 as the prize and 120000 as the new cash.
            string script = Script(2, @"""SPN0"": { ""reply"": { ""TotalSpin"": 2, " + Wheel + @" } },
                ""SPN1"": { ""reply"": { ""RollGame"": { ""Index"": 5, ""Amount"": 20000, ""Type"": 4 }, ""CurrentCash"": 120000, ""TotalSpin"": 1 } }");
            using (new ServerProcess(script).UseAsLobby())
            {
                ToHome();
                const string panel = "SpinWheelInitializer/PanelWheel/";
                // Polls because the panel is created some frames after home appears.
                Assert.True(Frames.Until(() => Scene.Find(panel + "spinCountTxt") != null && TextOf(panel + "spinCountTxt").text == "2"));
                Assert.True(Frames.Until(() => Sprite(panel + "lstSlotItems2_0") == "spin_telco"));
                Assert.Equal("10K", TextOf(panel + "lstSlotItems2_0").text);
                Assert.Equal("spin_sad", Sprite(panel + "lstSlotItems2_1"));
                Assert.Equal("20K", TextOf(panel + "lstSlotItems2_5").text);
                Assert.Equal("spin_r_gold", Sprite(panel + "lstSlotItems2_5"));

                // Created before the click so that the cash broadcast made after the spin is
                // caught.
                Recorder app = new Recorder(MessageCode.APP);
                Scene.Click(panel + "btnSpin");
                // A longer time-out than the default 10 s, since the wheel has to finish turning
                // before the prize alert shows.
                Assert.True(Frames.Until(() => LastAlert() == "Chúc mừng bạn đã nhận được 20.000 EPIC", 20));
                float z = Scene.Find(panel + "wheel2").transform.eulerAngles.z;
                // The wheel has 12 steps of 30 degrees. A rest angle of 150 gives round(5) = 5,
                // and -210 gives -7 % 12 = -7, then +12 = 5, then % 12 = 5; either way it lands on
                // the prize slot 5.
                Assert.Equal(5, ((int)System.Math.Round(z / 30f) % 12 + 12) % 12);
                Assert.Equal("1", TextOf(panel + "spinCountTxt").text);
                Assert.Equal(120000L, ClientConfig.UserInfo.CASH_GOLD);
                Assert.True(app.Has(MessageType.CashChanged));
                // The home balance label formats 120000 as "120.000".
                Assert.True(Frames.Until(() => TextOf("HomeScene/textUserCash").text == "120.000"));
            }
        }

        [Fact]
        public void WheelStaysShutWithoutSpinsAndASpinRefusedByTheServerLeavesItUsable()
        {
            Frames.Fresh();
            // With TotalSpin 0, the wheel should not open by itself, and SPN1 answers with an
            // error.
            string script = Script(0, @"""SPN0"": { ""reply"": { ""TotalSpin"": 0, " + Wheel + @" } },
                ""SPN1"": { ""reply"": { ""ErrorCode"": 1, ""ErrorMsg"": ""no spins left"" } }");
            using (new ServerProcess(script).UseAsLobby())
            {
                ToHome();
                // The panel must be absent here, which proves that a zero spin count suppresses
                // the automatic opening.
                Assert.Null(Scene.Find("SpinWheelInitializer/PanelWheel"));
                Scene.Click("HomeScene/btnLuckyWheel");
                const string panel = "SpinWheelInitializer/PanelWheel/";
                Assert.True(Frames.Until(() => Scene.Find(panel + "spinCountTxt") != null && TextOf(panel + "spinCountTxt").text == "0"));
                Button spin = Scene.Find(panel + "btnSpin").ExistingComponent<Button>();
                Scene.Click(spin.gameObject);
                // The spin button turns non-interactive as soon as it is clicked and stays so
                // until the reply comes back.
                Assert.False(spin.interactable);
                Assert.True(Frames.Until(() => LastAlert() == "no spins left"));
                // After the error reply the button is usable again, and the cash stays at the
                // 100000 from ATH0.
                Assert.True(spin.interactable);
                Assert.Equal(100000L, ClientConfig.UserInfo.CASH_GOLD);
            }
        }

        /// <summary>
        /// Filled with string.Replace rather than string.Format, because the JSON's own braces
        /// would make Format throw.
        /// </summary>
        const string GiftCode = @"""ATH6"": { ""reply"": { ""Url"": ""{0}"" } }, ""ACC9"": {1}";

        [Fact]
        public void GiftBoxLeadsToTheGiftCodePopupWhichRedeemsACode()
        {
            Frames.Fresh();
            // The ACC9 reply reports the new cash 150000, and its ErrorMsg text is shown as the
            // success alert.
            string script = Script(0, GiftCode.Replace("{0}", CaptchaUrl()).Replace("{1}", @"{ ""reply"": { ""Cash"": 150000, ""ErrorMsg"": ""you got 50.000"" } }"));
            using (ServerProcess server = new ServerProcess(script).UseAsLobby())
            {
                List<string> log = Requests(server);
                ToHome();
                // Opens the gift box from code, not from a home button.
                GiftBoxInitializer.Instance.ShowPopup(true);
                Assert.True(Frames.Until(() => Scene.Find("GiftBoxInitializer/GiftBoxPopup/BtnOpenGiftCode") != null));
                // Gives the pop-up half a second of engine time before the click.
                EngineLoop.RunFor(0.5f);
                Scene.Click("GiftBoxInitializer/GiftBoxPopup/BtnOpenGiftCode");
                const string popup = "GiftCodePopupInitializer/GiftCodePopup/";
                // Waits until the captcha image from CaptchaUrl has a sprite, which means the ATH6
                // reply was used. The next wait checks that the gift box pop-up closes once the
                // gift code pop-up is open.
                Assert.True(Frames.Until(() => Scene.Find(popup + "imgCaptcha") != null && Scene.Find(popup + "imgCaptcha").ExistingComponent<Image>().sprite != null));
                Assert.True(Frames.Until(() => Scene.Find("GiftBoxInitializer/GiftBoxPopup") == null));

                Type(popup + "inputGiftcode", "GOOD22");
                Type(popup + "inputCaptcha", "efgh");
                Scene.Click(popup + "btnSubmitGiftcode");
                Assert.True(Frames.Until(() => LastAlert() == "you got 50.000"));
                // The first logged ACC9 request must carry the typed code and captcha under their
                // ACC parameter codes.
                JObject acc9 = Sent(log, "ACC9")[0];
                Assert.Equal("GOOD22", Field(acc9, ACC_ParameterCode.GiftCode));
                Assert.Equal("efgh", Field(acc9, ACC_ParameterCode.Captcha));
                Assert.Equal(150000L, ClientConfig.UserInfo.CASH_GOLD);
                Assert.True(Frames.Until(() => TextOf("HomeScene/textUserCash").text == "150.000"));
                // A successful redemption clears the gift code field.
                Assert.Equal("", Scene.Find(popup + "inputGiftcode").ExistingComponent<InputField>().text);
                // A second ATH6 request follows the redemption, on top of the one sent when the
                // pop-up opened.
                Assert.True(Frames.Until(() => Sent(log, "ATH6").Count == 2));
            }
        }

        [Fact]
        public void GiftCodeRefusesEmptyFieldsLocallyAndAWrongCodeKeepsTheCash()
        {
            Frames.Fresh();
            string script = Script(0, GiftCode.Replace("{0}", CaptchaUrl()).Replace("{1}", @"{ ""reply"": { ""ErrorCode"": 2, ""ErrorMsg"": ""wrong gift code"" } }"));
            using (ServerProcess server = new ServerProcess(script).UseAsLobby())
            {
                List<string> log = Requests(server);
                ToHome();
                Scene.Click("HomeScene/btnGiftbox");
                const string popup = "GiftCodePopupInitializer/GiftCodePopup/";
                // The home button opens the gift code pop-up straight away; one ATH6 request shows
                // it has loaded.
                Assert.True(Frames.Until(() => Sent(log, "ATH6").Count == 1));
                // Submitting with an empty gift code is refused on the client: the alert is
                // checked with no frames run, and no request is sent.
                Scene.Click(popup + "btnSubmitGiftcode");
                Assert.Equal("Quý khách chưa nhập Giftcode", LastAlert());
                Type(popup + "inputGiftcode", "WRONG1");
                // A captcha of only spaces counts as empty.
                Type(popup + "inputCaptcha", "  ");
                Scene.Click(popup + "btnSubmitGiftcode");
                Assert.Equal("Quý khách chưa nhập Captcha", LastAlert());
                Type(popup + "inputCaptcha", "abcd");
                Scene.Click(popup + "btnSubmitGiftcode");
                Assert.True(Frames.Until(() => LastAlert() == "wrong gift code"));
                // Only the complete third submission reaches the server, and the refusal leaves
                // the cash at 100000.
                Assert.Single(Sent(log, "ACC9"));
                Assert.Equal(100000L, ClientConfig.UserInfo.CASH_GOLD);
            }
        }

        [Fact]
        public void InboxListsCategoriesCachesTheirMailChargesACardAndCopiesAGameCode()
        {
            Frames.Fresh();
            // ANN1 holds a list of two replies, the first for category 1 and the second for
            // category 2. The first mail's content is a comma list with a telco in parentheses, a
            // serial and a card number. A reply of this kind is expected to lead to a PAY2
            // request.
            string script = Script(0, @"""ANN0"": { ""reply"": { ""AnnCates"": [ { ""CateId"": 1, ""CateName"": ""System"" }, { ""CateId"": 2, ""CateName"": ""Gifts"" } ] } },
                ""ANN1"": [ { ""reply"": { ""Announces"": [ { ""AnnouneId"": 12, ""Type"": 1, ""Title"": ""Card"", ""Content"": ""0,(Viettel),SERI777,NUM888"", ""StartTime"": ""02/12"" },
                                                     { ""AnnouneId"": 11, ""Type"": 0, ""Title"": ""Welcome"", ""Content"": ""Hello there"", ""StartTime"": ""01/12"" } ] } },
                          { ""reply"": { ""Announces"": [ { ""AnnouneId"": 21, ""Type"": 2, ""Title"": ""Code"", ""Content"": ""21,Giftcode 50K,ABC-123"", ""StartTime"": ""03/12"" } ] } } ],
                ""PAY2"": { ""reply"": { ""Msg"": ""card charged"", ""Cash"": 130000, ""VipPoint"": 320, ""VipId"": 2 } }");
            using (ServerProcess server = new ServerProcess(script).UseAsLobby())
            {
                List<string> log = Requests(server);
                ToHome();
                Scene.Click("HomeScene/btnInbox");
                const string inbox = "InboxInitializer/prefab(Clone)/";
                GameObject confirm = null;
                // Opening the inbox selects the first category's first mail, the card mail, which
                // raises a confirm dialog; the lambda keeps the dialog for the later click.
                Assert.True(Frames.Until(() => (confirm = Scene.Find("Static/tfPopups/ConfirmDialog(Clone)")) != null));
                Transform tabs = Scene.Find(inbox + "headerTabParent").transform, titles = Scene.Find(inbox + "pnlLeftContentParent").transform;
                Text content = Scene.Find(inbox + "pnlRightContent").GetComponentInChildren<Text>();
                Assert.Equal(new[] { "System", "Gifts" }, new[] { tabs.GetChild(0).GetComponentInChildren<Text>().text, tabs.GetChild(1).GetComponentInChildren<Text>().text });
                Assert.Equal(2, titles.childCount);
                // Titles are listed in the order the reply gives them, so child 0 is the card
                // mail, whose content shows the serial.
                Assert.Contains("Seri: SERI777", content.text);

                EngineLoop.RunFor(0.5f);
                Scene.Click(confirm.transform.FindExisting("btnConfirm").gameObject);
                Assert.True(Frames.Until(() => LastAlert() == "card charged"));
                JObject pay2 = Sent(log, "PAY2")[0];
                // The PAY2 request must take the telco without its parentheses, the card number
                // from the fourth part and the serial from the third.
                Assert.Equal(new[] { "Viettel", "NUM888", "SERI777" }, new[] { Field(pay2, PAY_ParameterCode.Telco), Field(pay2, PAY_ParameterCode.CardNumber), Field(pay2, PAY_ParameterCode.Seri) });
                Assert.Equal(130000L, ClientConfig.UserInfo.CASH_GOLD);
                Assert.True(Frames.Until(() => TextOf("HomeScene/textUserCash").text == "130.000"));

                Scene.Click(titles.GetChild(1).gameObject);
                // Selecting another title swaps the content text synchronously.
                Assert.Equal("Hello there", content.text);

                Scene.Click(tabs.GetChild(1).gameObject);
                // The second tab triggers the second ANN1 reply, whose type 2 mail shows its code
                // and turns on the copy button.
                Assert.True(Frames.Until(() => content.text.Contains("Mã: ABC-123")));
                GameObject copy = Scene.Find(inbox + "btnCopyGiftCode");
                Assert.True(copy.activeSelf);
                Scene.Click(copy);
                Assert.Equal("ABC-123", UniClipboard.GetText());

                Scene.Click(tabs.GetChild(0).gameObject);
                // Going back to tab 0 shows the first category's mail again; the check below
                // confirms that no third ANN1 request was sent for it, so it comes from the cache.
                Assert.True(Frames.Until(() => content.text.Contains("SERI777")));
                Assert.False(copy.activeSelf);
                // Field "10" of each logged ANN1 request holds the category id: "1", then "2",
                // with no repeat.
                Assert.Equal(new[] { "1", "2" }, Sent(log, "ANN1").ConvertAll(r => (string)r["10"]).ToArray());
            }
        }
    }
}
