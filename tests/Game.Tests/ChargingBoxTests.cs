/*
 * Exercises the charging box popup from home against a scripted server. Each test builds its
 * script from the switch fragments, a PAY0 reply whose category list decides which tab opens, the
 * shared PAY5 rates and telco tables, and any extra replies. It then opens the box through one
 * home button and waits for the box's PAY0. Tests type into inputs, click tabs and row buttons,
 * and answer confirm dialogs. They check the alerts shown, the fields of each request sent, the
 * balances in ClientConfig.UserInfo and the home cash text. The row helpers count only active
 * children and let rows run Start before any button on them is clicked.
 */
using System;
using System.Collections.Generic;
using AppConfig;
using Broadcast;
using GameProtocol.ACC;
using GameProtocol.COU;
using GameProtocol.PAY;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.AccountBoxTests;
using static Game.Tests.LoginTests;

namespace Game.Tests
{
    /// <summary>J24-J31: the charging box from home: scratch card, SMS, in-app purchase, gold to silver, transfer,
    /// agencies, exchange and gift cards.</summary>
    public class ChargingBoxTests : IDisposable
    {
        /// <summary>
        /// Every path below is relative to this popup root.
        /// </summary>
        const string Popup = "ChargingBoxInitializer/ChargingBoxPopup/";
        /// <summary>
        /// A JSON fragment that turns on the exchange, distributor and gift card switches; Script
        /// passes either it or an empty string into the account script.
        /// </summary>
        const string On = @", ""IsExChange"": 1, ""IsDistributor"": 1, ""IsEpicCard"": 1";
        /// <summary>
        /// One PAY5 reply is shared by all tests. CharingDetails drives the scratch card telcos and
        /// their price dropdowns, and TelcoDetails drives the exchange telcos. Each Kind list with
        /// its rate drives a price table: KindOfCharging 50000 at 1.2 shows 60.000, KindOfCashout
        /// 20000 at 1.2 needs 24K, and KindOfExChangeGC 100000 at 1.1 needs 110K.
        /// </summary>
        const string Pay5 = @"""PAY5"": { ""reply"": { ""TelcoDetails"": [ { ""TelcoId"": ""VT"", ""TelcoName"": ""Viettel"", ""Items"": [10000, 20000, 50000] } ],
            ""CharingDetails"": [ { ""TelcoId"": ""VIETTEL"", ""TelcoName"": ""Viettel"", ""Items"": [10000, 20000] }, { ""TelcoId"": ""MOBIFONE"", ""TelcoName"": ""Mobi"", ""Items"": [20000, 50000] } ],
            ""KindOfCashout"": [10000, 20000], ""RateCashout"": 1.2, ""KindOfCharging"": [10000, 20000, 50000], ""RateCharing"": 1.2,
            ""KindOfExChangeGC"": [50000, 100000], ""RateExChangeGC"": 1.1 } }, ";

        /// <summary>
        /// Each test ends logged out.
        /// </summary>
        public void Dispose() { LogOut(); }

        /// <summary>Switches on (or off), user 77 with 100.000, PAY0 with these categories, then the rest.</summary>
        static string Script(string cates, string rest, bool on = true)
        {
            // With on false, both fragments are empty, so no switch is turned on. The PAY0 Cates
            // list and PAY5 are included either way, with rest last. In these tests the first
            // Cates entry picks the opening tab: 1 is the scratch card tab, 2 is SMS and 5 is the
            // store list.
            return AccountBoxTests.Script(on ? On : "", on ? @", ""IsExChange"": 1" : "", @"""PAY0"": { ""reply"": { ""Cates"": " + cates + " } }, " + Pay5 + rest);
        }

        /// <summary>The ACC0 replies of the profile refresh that follows each payment, with the balance after it.</summary>
        static string Refresh(params long[] cash)
        {
            List<string> replies = new List<string>();
            // One ACC0 reply per balance. A reply array is answered in order, as the three PAY2
            // replies below show, so the n-th ACC0 request gets the n-th balance.
            foreach (long c in cash) replies.Add(Acc0("bob", "3", "", c));
            return @"""ACC0"": [ " + string.Join(", ", replies) + " ], ";
        }

        static List<Transform> Rows(string holder)
        {
            List<Transform> rows = new List<Transform>();
            // Only active children count as rows on show.
            foreach (Transform t in Scene.Find(Popup + holder).transform) if (t.gameObject.activeSelf) rows.Add(t);
            return rows;
        }

        /// <summary>Waits for n rows in the holder and lets them start (their buttons get listeners in Start).</summary>
        static List<Transform> WaitRows(string holder, int n)
        {
            Assert.True(Frames.Until(() => Rows(holder).Count == n));
            // Rows can appear before their Start has run, and a tenth of a second lets Start add
            // the button listeners; without it the first click would do nothing.
            EngineLoop.RunFor(0.1f);
            return Rows(holder);
        }

        static void Click(Transform row, string child) { Scene.Click(row.FindExisting(child).gameObject); }

        /// <summary>Home, then a home button that opens the box; waits until the box has asked PAY0.</summary>
        static void Open(ServerProcess server, string button)
        {
            ToHome();
            Scene.Click("HomeScene/" + button);
            // Exactly one PAY0 is expected, and tests later read its Type from index 0.
            Assert.True(Frames.Until(() => Sent(server.Requests, "PAY0").Count == 1));
        }

        [Fact]
        public void ScratchCardTabListsTelcosPricesAndRateAndPay2ChargesTheCard()
        {
            Frames.Fresh();
            string script = Script("[1, 2, 3]", Refresh(100000, 150000) + @"""PAY2"": [ { ""reply"": { ""ErrorCode"": 1, ""ErrorMsg"": ""Thẻ không hợp lệ"" } },
                { ""reply"": { ""Msg"": ""Thẻ đang xử lý"", ""Cash"": -1 } }, { ""reply"": { ""Msg"": ""Nạp thẻ thành công"", ""Cash"": 150000, ""VipPoint"": 500, ""VipId"": 3 } } ]");
            using (ServerProcess server = new ServerProcess(script).UseAsLobby())
            {
                // btnAddCoin opens the box with PAY0 Type 0, while the other home buttons used
                // below send Type 1.
                Open(server, "btnAddCoin");
                string pay = Popup + "_payment/";
                // The box is ready once the price dropdown shows the first price of the first
                // CharingDetails entry, 10000 as 10.000.
                Assert.True(Frames.Until(() => Shown(pay + "dropdownChargingPrice") && TextOf(pay + "dropdownChargingPrice/m_CaptionText") == "10.000"));
                Assert.Equal(0, (int)Arg<PAY0_Request>(Sent(server.Requests, "PAY0")[0], "Type"));
                Assert.True(Shown(pay + "goPaymentTelcom"));
                Assert.False(Shown(pay + "goSMS"));
                // Only telcos listed in CharingDetails get a button, and the selected telco has
                // its Overlay hidden while the others show theirs.
                Assert.False(Shown(pay + "tfListTelcom/Vinaphone"));
                Assert.False(Shown(pay + "tfListTelcom/Viettel/Overlay"));
                Assert.True(Shown(pay + "tfListTelcom/Mobifone/Overlay"));
                // KindOfCharging has three entries, so rows 0 to 2 show and row 3 stays hidden;
                // 50000 × 1.2 gives 60.000.
                Assert.Equal("* Thẻ <color=#006B8E>50K</color> = <color=#006B8E>60.000 Epic</color>", TextOf(pay + "listKindOfCharging_2"));
                Assert.False(Shown(pay + "listKindOfCharging_3"));

                // Choosing the second telco resets the dropdown to that telco's first price,
                // 20000.
                Scene.Click(pay + "tfListTelcom/Mobifone");
                Assert.Equal("20.000", TextOf(pay + "dropdownChargingPrice/m_CaptionText"));
                Assert.False(Shown(pay + "tfListTelcom/Mobifone/Overlay"));
                // The card number is checked first, then the serial, and each failure only raises
                // an alert; no PAY2 goes out until both are filled.
                Scene.Click(pay + "btnSubmitTelcom");
                Assert.Equal("Quý khách chưa nhập Mã thẻ.", LastAlert());
                Type(pay + "inputCardNum", "123456789");
                Scene.Click(pay + "btnSubmitTelcom");
                Assert.Equal("Quý khách chưa nhập Số Seri.", LastAlert());
                Assert.Empty(Sent(server.Requests, "PAY2"));

                Type(pay + "inputCardSerial", "SER1");
                Scene.Click(pay + "btnSubmitTelcom");
                // A reply with an ErrorCode shows its ErrorMsg and keeps the inputs for a retry.
                Assert.True(Frames.Until(() => LastAlert() == "Thẻ không hợp lệ"));
                Assert.Equal("SER1", InputOf(pay + "inputCardSerial"));
                Scene.Click(pay + "btnSubmitTelcom");
                // A Msg reply with Cash -1 leaves the balance at 100000 but clears the serial, so
                // the next attempt types both fields again.
                Assert.True(Frames.Until(() => LastAlert() == "Thẻ đang xử lý"));
                Assert.Equal(100000L, ClientConfig.UserInfo.CASH_GOLD);
                Assert.Equal("", InputOf(pay + "inputCardSerial"));

                // The recorder has to exist before the successful click so that it catches the
                // CashChanged broadcast.
                Recorder app = new Recorder(MessageCode.APP);
                Type(pay + "inputCardNum", "123456789");
                Type(pay + "inputCardSerial", "SER1");
                Scene.Click(pay + "btnSubmitTelcom");
                Assert.True(Frames.Until(() => LastAlert() == "Nạp thẻ thành công"));
                // The reply's Cash and VipId become the balance and the VIP level.
                Assert.Equal(150000L, ClientConfig.UserInfo.CASH_GOLD);
                Assert.Equal(3, (int)ClientConfig.UserInfo.VIP);
                Assert.True(app.Has(MessageType.CashChanged));
                JObject card = Sent(server.Requests, "PAY2")[2];
                // Telco is the chosen entry's TelcoId rather than its shown name, and Cash is the
                // price selected in the dropdown, 20000.
                Assert.Equal("MOBIFONE", (string)Arg<PAY2_Request>(card, "Telco"));
                Assert.Equal("123456789", (string)Arg<PAY2_Request>(card, "CardNumber"));
                Assert.Equal("SER1", (string)Arg<PAY2_Request>(card, "Seri"));
                Assert.Equal(20000, (int)Arg<PAY2_Request>(card, "Cash"));
                // The home cash label follows the new balance.
                Assert.True(Frames.Until(() => TextOf("HomeScene/textUserCash") == "150.000"));
            }
        }

        [Fact]
        public void SmsTabFirstInPay0ListsPackagesAndOpensTheComposerForTheChosenTelco()
        {
            Frames.Fresh();
            // Cates starting with 2 opens the box on the SMS tab. PAY6 supplies the packages and,
            // for each telco, a code and a send number.
            string script = Script("[2, 1]", @"""PAY6"": { ""reply"": { ""SmsPackages"": [ { ""PakageId"": ""P10"", ""Price"": ""10000"", ""Cash"": 8000, ""Rate"": 0.8, ""Telcos"": [""Viettel"", ""Mobifone""] } ],
                ""Sms"": [ { ""Telco"": ""Viettel"", ""Code"": ""EPIC"", ""Sendnumber"": ""8711"" }, { ""Telco"": ""Mobifone"", ""Code"": ""EPM"", ""Sendnumber"": ""8712"" } ] } }");
            using (ServerProcess server = new ServerProcess(script).UseAsLobby())
            {
                Open(server, "btnAddCoin");
                string pay = Popup + "_payment/";
                Transform package = WaitRows("_payment/smsPackageHolder", 1)[0];
                Assert.True(Shown(pay + "goSMS"));
                Assert.False(Shown(pay + "goPaymentTelcom"));
                // While the SMS tab is the one that opened first, no PAY5 request is sent.
                Assert.Empty(Sent(server.Requests, "PAY5"));
                // txtKon shows the package's Price string as it is, 10000, while txtVnd formats
                // Cash 8000 as 8.000.
                Assert.Equal("10000 EPIC", Scene.Text(package.gameObject, "txtKon"));
                Assert.Equal("8.000 VND", Scene.Text(package.gameObject, "txtVnd"));

                Click(package, "btnCharging");
                string select = pay + "_popupSelectTelco/";
                // The telco chooser lists the package's Telcos, two here, with the first one
                // preselected.
                Assert.Equal("Mobifone", TextOf(select + "listTelco_1/Name"));
                Assert.False(Shown(select + "listTelco_2"));
                Assert.True(Shown(select + "listTelco_0/iconSelected"));
                Scene.Click(select + "listTelco_1");
                Assert.False(Shown(select + "listTelco_0/iconSelected"));
                Scene.Click(select + "btnSubmit");
                // The composer URL uses the chosen telco's Sendnumber, and its body joins that
                // telco's Code, the PakageId and 77.
                Assert.Equal("sms:8712?body=EPM P10 77", Application.LastOpenedURL);

                Scene.Click(pay + "BtnSMS");
                // Waiting half a second on a condition that is never true just lets frames run
                // before the count check.
                Frames.Until(() => false, 0.5f);
                // Returning to the SMS tab reuses the list, so PAY6 stays at one request.
                Assert.Single(Sent(server.Requests, "PAY6"));
            }
        }

        [Fact]
        public void InAppPurchaseIsDeclinedUnpaidOnBothTabsAndOnlyATestApprovedPurchaseSendsPay3OrPay4UntilAReplyCreditsIt()
        {
            Frames.Fresh();
            // Cates starting with 5 opens the store list. The first PAY4 is left unanswered, so a
            // credit only arrives after the client sends PAY4 again.
            string script = Script("[5, 4]", Refresh(111000, 122000) + @"""PAY1"": { ""reply"": { ""Products"": [ { ""PakageId"": ""pack_1"", ""Price"": ""10.000"", ""Cash"": 22000, ""Rate"": 1.0 } ] } },
                ""PAY3"": { ""reply"": { ""Msg"": ""Apple thành công"", ""Cash"": 111000 } },
                ""PAY4"": [ { ""noreply"": true }, { ""reply"": { ""Msg"": ""Giao dịch thành công"", ""Cash"": 122000 } } ]");
            using (ServerProcess server = new ServerProcess(script).UseAsLobby())
            {
                Open(server, "btnAddCoin");
                Transform apple = WaitRows("_payment/iapAppleHolder", 1)[0];
                Assert.Equal(1, (int)Arg<PAY1_Request>(Sent(server.Requests, "PAY1")[0], "Type"));
                Click(apple, "btnCharging");
                // Without ApproveNextPurchase, StandInStore declines the purchase, the decline
                // alert shows, and no billing request goes out.
                Assert.True(Frames.Until(() => LastAlert() == "Purchase failed. PaymentDeclined"));

                // The approved receipt's TransactionID and Payload become PAY3's TransactionId and
                // ReceiptData.
                StandInStore.ApproveNextPurchase(new JObject { ["Store"] = "AppleAppStore", ["TransactionID"] = "t1", ["Payload"] = "receipt1" }.ToString());
                Click(apple, "btnCharging");
                Assert.True(Frames.Until(() => LastAlert() == "Apple thành công"));
                JObject appleBilling = Sent(server.Requests, "PAY3")[0];
                Assert.Equal("pack_1", (string)Arg<PAY3_Request>(appleBilling, "ProductId"));
                Assert.Equal("t1", (string)Arg<PAY3_Request>(appleBilling, "TransactionId"));
                Assert.Equal("receipt1", (string)Arg<PAY3_Request>(appleBilling, "ReceiptData"));
                Assert.Equal(111000L, ClientConfig.UserInfo.CASH_GOLD);

                Scene.Click(Popup + "_payment/BtnIAPGoogle");
                Transform product = WaitRows("_payment/iapGoogleHolder", 1)[0];
                // The second store tab lists the PAY1 product, with its Price string shown next to
                // EPIC.
                Assert.Equal("10.000 EPIC", Scene.Text(product.gameObject, "txtKon"));
                Click(product, "btnCharging");
                Assert.True(Frames.Until(() => LastAlert() == "Purchase failed. PaymentDeclined"));
                Frames.Until(() => false, 0.5f);
                // A declined purchase on this tab sends no PAY4 and leaves the balance as it was.
                Assert.Empty(Sent(server.Requests, "PAY4"));
                Assert.Equal(111000L, ClientConfig.UserInfo.CASH_GOLD);

                // Here Payload is itself JSON: its json string goes out as SignedData and its
                // signature as Signature.
                string payload = new JObject { ["json"] = "{\"orderId\":\"o1\",\"productId\":\"pack_1\"}", ["signature"] = "sig1" }.ToString();
                StandInStore.ApproveNextPurchase(new JObject { ["Store"] = "GooglePlay", ["TransactionID"] = "o1", ["Payload"] = payload }.ToString());
                Click(product, "btnCharging");
                Assert.True(Frames.Until(() => Sent(server.Requests, "PAY4").Count == 1));
                JObject billing = Sent(server.Requests, "PAY4")[0];
                Assert.Equal("{\"orderId\":\"o1\",\"productId\":\"pack_1\"}", (string)Arg<PAY4_Request>(billing, "SignedData"));
                Assert.Equal("sig1", (string)Arg<PAY4_Request>(billing, "Signature"));
                // The pending purchase is held in player prefs until a reply credits it.
                Assert.Equal("sig1", ClientConfig.PlayerPrefKey.GetIAPGoogleData().s);

                // The first PAY4 gets no reply, so the wait of up to 15 seconds covers the client
                // sending it again. The second reply credits 122000 and clears the stored
                // purchase.
                Assert.True(Frames.Until(() => LastAlert() == "Giao dịch thành công", 15));
                Assert.Equal(2, Sent(server.Requests, "PAY4").Count);
                Assert.Equal(122000L, ClientConfig.UserInfo.CASH_GOLD);
                Assert.Null(ClientConfig.PlayerPrefKey.GetIAPGoogleData());
                // Three and a half more seconds show that no third PAY4 follows once the purchase
                // is cleared.
                EngineLoop.RunFor(3.5f);
                Frames.Until(() => false, 0.3f);
                Assert.Equal(2, Sent(server.Requests, "PAY4").Count);
            }
        }

        [Fact]
        public void GoldToSilverPreviewsTheRateChecksTheBalanceAndAcc7ConvertsAndClearsTheForm()
        {
            Frames.Fresh();
            // ACC7 answers with gold 99975 and silver 270, which is 25 gold moved from 100000.
            using (ServerProcess server = new ServerProcess(Script("[1]", @"""ACC0"": " + Acc0("bob", "3", "", 99975, 270) + @", ""ACC7"": { ""reply"": { ""Cash"": 99975, ""CashSilver"": 270 } }")).UseAsLobby())
            {
                Open(server, "btnAddCoin");
                string silver = Popup + "goTabPayment/PaymentSilver/";
                Assert.True(Frames.Until(() => Shown(silver + "btnSubmit")));
                Assert.Equal("100.000 Epic", TextOf(silver + "txtCurrentGold"));
                Scene.Click(silver + "btnSubmit");
                Assert.Equal("Chưa nhập số tiền", LastAlert());
                // A typed 25 previews as 250 silver.
                Type(silver + "inputGoldMoney", "25");
                Assert.Equal("250 Epic Bạc", TextOf(silver + "txtReceivedSilver"));
                // Input that doesn't parse, such as 2x, leaves the last preview in place.
                Type(silver + "inputGoldMoney", "2x");
                Assert.Equal("250 Epic Bạc", TextOf(silver + "txtReceivedSilver"));
                // 100001 is above the 100.000 balance, so the client refuses before any ACC7 is
                // sent.
                Type(silver + "inputGoldMoney", "100001");
                Scene.Click(silver + "btnSubmit");
                Assert.Equal("Bạn không đủ tiền", LastAlert());
                Assert.Empty(Sent(server.Requests, "ACC7"));

                Type(silver + "inputGoldMoney", "25");
                Scene.Click(silver + "btnSubmit");
                // On success, both balances come from the reply, and the form then clears its
                // input, resets the preview to 0 and refreshes the gold shown.
                Assert.True(Frames.Until(() => ClientConfig.UserInfo.CASH_SILVER == 270));
                Assert.Equal(99975L, ClientConfig.UserInfo.CASH_GOLD);
                Assert.Equal(25L, (long)Arg<ACC7_Request>(Sent(server.Requests, "ACC7")[0], "Cash"));
                Assert.Equal("", InputOf(silver + "inputGoldMoney"));
                Assert.Equal("0 Epic Bạc", TextOf(silver + "txtReceivedSilver"));
                Assert.Equal("99.975 Epic", TextOf(silver + "txtCurrentGold"));
            }
        }

        [Fact]
        public void TransferChecksItsFieldsGetsAnOtpSendsAcc5AndTheReceiversPushUpdatesTheBalance()
        {
            Frames.Fresh();
            string script = Script("[1]", Refresh(99000, 94000) + @"""ACC6"": { ""reply"": { ""ErrorMsg"": ""Mã OTP đã được gửi"", ""Cash"": 99000 } },
                ""ACC5"": [ { ""reply"": { ""ErrorCode"": 1, ""ErrorMsg"": ""Sai OTP"" } }, { ""reply"": { ""ErrorMsg"": ""Chuyển thành công"", ""Cash"": 94000 } } ]");
            using (ServerProcess server = new ServerProcess(script).UseAsLobby())
            {
                Open(server, "btnAddCoin");
                string transfer = Popup + "_transfer/";
                EngineLoop.RunFor(0.5f);
                Scene.Click(Popup + "BtnTabTransfer");
                Assert.True(Shown(Popup + "goTabTransfer"));
                Assert.False(Shown(Popup + "goTabPayment"));
                // Fields are checked in this order: receiver, amount, code, and then an amount
                // above zero; 0 passes the empty check but fails the last one.
                Scene.Click(transfer + "btnSubmit");
                Assert.Equal("ID người nhận không được bỏ trống", LastAlert());
                Type(transfer + "inputReceiver", "88");
                Scene.Click(transfer + "btnSubmit");
                Assert.Equal("Số tiền không được bỏ trống", LastAlert());
                Type(transfer + "inputMoney", "0");
                Scene.Click(transfer + "btnSubmit");
                Assert.Equal("Mã xác thực không được bỏ trống", LastAlert());
                Type(transfer + "inputOTP", "1234");
                Scene.Click(transfer + "btnSubmit");
                Assert.Equal("Số tiền phải lớn hơn 0.", LastAlert());
                // None of these failures reaches the server.
                Assert.Empty(Sent(server.Requests, "ACC5"));

                Scene.Click(transfer + "btnGetOTP");
                // Getting a code asks for confirmation first. ACC6's ErrorMsg is shown even
                // without an ErrorCode, and its Cash sets the balance.
                Confirm();
                Assert.True(Frames.Until(() => LastAlert() == "Mã OTP đã được gửi"));
                Assert.Equal(99000L, ClientConfig.UserInfo.CASH_GOLD);
                // ACC6 carries an empty PhoneNumber here.
                Assert.Equal("", (string)Arg<ACC6_Request>(Sent(server.Requests, "ACC6")[0], "PhoneNumber"));

                Type(transfer + "inputMoney", "5000");
                Type(transfer + "inputNote", "hi");
                Type(transfer + "inputOTP", "1234");
                Scene.Click(transfer + "btnSubmit");
                // A failed ACC5 keeps the receiver but clears the amount, so the retry types the
                // amount, note and code again.
                Assert.True(Frames.Until(() => LastAlert() == "Sai OTP"));
                Assert.Equal(99000L, ClientConfig.UserInfo.CASH_GOLD);
                Assert.Equal("88", InputOf(transfer + "inputReceiver"));
                Assert.Equal("", InputOf(transfer + "inputMoney"));
                Type(transfer + "inputMoney", "5000");
                Type(transfer + "inputNote", "hi");
                Type(transfer + "inputOTP", "1234");
                Scene.Click(transfer + "btnSubmit");
                Assert.True(Frames.Until(() => LastAlert() == "Chuyển thành công"));
                Assert.Equal(94000L, ClientConfig.UserInfo.CASH_GOLD);
                // After the success, a profile refresh follows as the second ACC0 request.
                Assert.True(Frames.Until(() => Sent(server.Requests, "ACC0").Count == 2));
                Frames.Until(() => false, 0.3f);
                JObject give = Sent(server.Requests, "ACC5")[1];
                // The typed text goes out with numeric fields parsed: receiver 88, amount 5000 and
                // code 1234, with the note as typed.
                Assert.Equal(88L, (long)Arg<ACC5_Request>(give, "UserId"));
                Assert.Equal(5000L, (long)Arg<ACC5_Request>(give, "Cash"));
                Assert.Equal("hi", (string)Arg<ACC5_Request>(give, "Note"));
                Assert.Equal(1234, (int)Arg<ACC5_Request>(give, "OTP"));

                // An ACC5 push with no request behind it is the incoming-gift case: its Message is
                // shown, and its Cash becomes the balance.
                server.Command(@"push ACC5 {""Cash"": 150000, ""GiveCash"": 56000, ""Sender"": ""alice"", ""Message"": ""alice tặng bạn 56.000"", ""VipPoint"": 10, ""VipId"": 1}");
                Assert.True(Frames.Until(() => LastAlert() == "alice tặng bạn 56.000"));
                Assert.Equal(150000L, ClientConfig.UserInfo.CASH_GOLD);
                Assert.True(Frames.Until(() => TextOf("HomeScene/textUserCash") == "150.000"));
            }
        }

        [Fact]
        public void AgenciesListFromAcc8AndTransferPrefillsTheAgencyForAcc5()
        {
            Frames.Fresh();
            // There are two agencies: the first is at Level 2 with a page link, and the second is
            // at Level 0 with an empty one.
            string script = Script("[1]", Refresh(97000) + @"""ACC8"": { ""reply"": { ""Distributors"": [ { ""Id"": 501, ""Name"": ""Dai ly A"", ""PhoneNumber"": ""0900"", ""Address"": ""HN"", ""FbUrl"": ""https://fb.example/a"", ""Level"": 2 },
                { ""Id"": 502, ""Name"": ""Dai ly B"", ""PhoneNumber"": ""0901"", ""Address"": ""HCM"", ""FbUrl"": """", ""Level"": 0 } ] } },
                ""ACC5"": { ""reply"": { ""ErrorMsg"": ""Chuyển thành công"", ""Cash"": 97000 } }");
            using (ServerProcess server = new ServerProcess(script).UseAsLobby())
            {
                Open(server, "btnAddCoin");
                EngineLoop.RunFor(0.5f);
                Scene.Click(Popup + "BtnTabAgency");
                // Opening the agency tab sends ACC8. The same list later fills the agency transfer
                // tab without a second request.
                Transform first = WaitRows("_agency/holder", 2)[0];
                Assert.True(Shown(Popup + "goTabAgency"));
                Assert.Equal("Dai ly A", Scene.Text(first.gameObject, "txtName"));
                Assert.Equal("0900", Scene.Text(first.gameObject, "txtPhone"));
                Click(first, "btnFanpage");
                // btnFanpage opens the agency's FbUrl.
                Assert.Equal("https://fb.example/a", Application.LastOpenedURL);

                // Transfer on a row switches to the agency transfer tab and fills both receiver
                // fields with the agency name, and the Level 2 agency shows the label checked
                // next.
                Click(first, "btnTransfer");
                string agency = Popup + "_agencyTransfer/";
                Assert.True(Shown(Popup + "goTabAgencyTransfer"));
                Assert.Equal("Dai ly A", InputOf(agency + "inputReceiver"));
                Assert.Equal("Dai ly A", InputOf(agency + "inputConfirmReceiver"));
                Assert.Equal("Đại lý C2", TextOf(agency + "iconVerify/label"));
                Assert.Equal(2, Rows("_agencyTransfer/holder").Count);
                Type(agency + "inputMoney", "3000");
                Type(agency + "inputOTP", "4321");
                // The confirm field has to equal the receiver exactly, or the client refuses
                // without sending anything.
                Type(agency + "inputConfirmReceiver", "Dai ly");
                Scene.Click(agency + "btnSubmit");
                Assert.Equal("Nhập ID người nhận không trùng nhau", LastAlert());
                Type(agency + "inputConfirmReceiver", "Dai ly A");
                Scene.Click(agency + "btnSubmit");
                Assert.True(Frames.Until(() => LastAlert() == "Chuyển thành công"));
                Assert.Equal(97000L, ClientConfig.UserInfo.CASH_GOLD);
                JObject give = Sent(server.Requests, "ACC5")[0];
                // UserId is the Id of the named agency, 501, not the name that was typed.
                Assert.Equal(501L, (long)Arg<ACC5_Request>(give, "UserId"));
                Assert.Equal(3000L, (long)Arg<ACC5_Request>(give, "Cash"));
                Assert.Single(Sent(server.Requests, "ACC8"));

                Type(agency + "inputReceiver", "Dai ly B");
                Type(agency + "inputConfirmReceiver", "Dai ly B");
                Type(agency + "inputMoney", "1000");
                Type(agency + "inputOTP", "4321");
                Scene.Click(agency + "btnSubmit");
                // For the Level 0 agency, no ACC5 leaves the client within half a second.
                Assert.False(Frames.Until(() => Sent(server.Requests, "ACC5").Count > 1, 0.5f));
            }
        }

        [Fact]
        public void ExchangeListsTelcoCardsAndItemsAndCou1CashesOutWithinTheBalance()
        {
            Frames.Fresh();
            // There are two items: Phone at 150000, which is more than the 88000 balance after the
            // card exchange, and Cap at 50000, whose COU1 gets the error reply.
            string script = Script("[1, 2]", Refresh(88000) + @"""COU0"": { ""reply"": { ""Items"": [ { ""ItemId"": ""it1"", ""ItemName"": ""Phone"", ""Price"": 150000 }, { ""ItemId"": ""it2"", ""ItemName"": ""Cap"", ""Price"": 50000 } ] } },
                ""COU1"": [ { ""reply"": { ""Cash"": 88000 } }, { ""reply"": { ""ErrorCode"": 1, ""ErrorMsg"": ""Hết hàng"" } } ]");
            using (ServerProcess server = new ServerProcess(script).UseAsLobby())
            {
                // btnEpicShopper opens straight on the exchange tab, with PAY0 Type 1.
                Open(server, "btnEpicShopper");
                string exchange = Popup + "_exchange/";
                Assert.True(Frames.Until(() => Shown(exchange + "tfListTelcoExchange/Viettel")));
                Assert.Equal(1, (int)Arg<PAY0_Request>(Sent(server.Requests, "PAY0")[0], "Type"));
                Assert.True(Shown(Popup + "goTabExchange"));
                // Only TelcoDetails telcos appear here, a table separate from the scratch card
                // telcos.
                Assert.False(Shown(exchange + "tfListTelcoExchange/Mobifone"));
                Assert.Equal("10.000", TextOf(exchange + "tfListTelcoExchange/Viettel/Dropdown/m_CaptionText"));
                Assert.Equal("* Thẻ <color=#006B8E>20K</color> cần <color=#006B8E>24K Epic</color>", TextOf(exchange + "listKidOfCashout_1"));

                Scene.Click(exchange + "tfListTelcoExchange/Viettel/BtnExchange");
                // The confirm text prices the card with RateCashout: 10000 × 1.2 = 12.000 Epic.
                Assert.Equal("Bạn muốn đổi 12.000 Epic lấy Thẻ Viettel 10.000?", Confirm());
                Assert.True(Frames.Until(() => ClientConfig.UserInfo.CASH_GOLD == 88000));
                JObject card = Sent(server.Requests, "COU1")[0];
                // Telco is the TelcoDetails id and Cash is the card value, not its price.
                Assert.Equal("VT", (string)Arg<COU1_Request>(card, "Telco"));
                Assert.Equal(10000, (int)Arg<COU1_Request>(card, "Cash"));

                Scene.Click(exchange + "BtnExchangeItem");
                List<Transform> items = WaitRows("_exchange/exchangeItemHolder", 2);
                Assert.True(Shown(exchange + "goExchangeItem"));
                Assert.False(Shown(exchange + "goExchangeTelcom"));
                Assert.Equal("150.000", Scene.Text(items[0].gameObject, "txtPrice"));
                Click(items[0], "btnExchange");
                // An item priced above the balance is refused with an alert, and no COU1 is sent.
                Assert.Equal("Số dư không đủ.", LastAlert());
                Click(items[1], "btnExchange");
                Assert.Equal("Bạn muốn đổi 50.000 Epic lấy Cap?", Confirm());
                Assert.True(Frames.Until(() => LastAlert() == "Hết hàng"));
                // An ErrorCode reply leaves the balance unchanged.
                Assert.Equal(88000L, ClientConfig.UserInfo.CASH_GOLD);
                JObject item = Sent(server.Requests, "COU1")[1];
                Assert.Equal("it2", (string)Arg<COU1_Request>(item, "ItemId"));
                Assert.Equal(2, Sent(server.Requests, "COU1").Count);
            }
        }

        [Fact]
        public void TheHomeExchangeButtonOpensTheExchangeTab()
        {
            Frames.Fresh();
            using (ServerProcess server = new ServerProcess(Script("[1, 2]", "")).UseAsLobby())
            {
                // The home exchange button lands on the same tab, also with PAY0 Type 1.
                Open(server, "btnExchange");
                Assert.True(Frames.Until(() => Shown(Popup + "goTabExchange")));
                Assert.Equal(1, (int)Arg<PAY0_Request>(Sent(server.Requests, "PAY0")[0], "Type"));
            }
        }

        [Fact]
        public void GiftCardsBuyWithCou3ListWithCou4UseWithCou5AndGiveWithCou6()
        {
            Frames.Fresh();
            // COU4 lists one card with ID 9001, and COU5 reports the new balance as UserCash
            // rather than Cash.
            string script = Script("[3, 4]", Refresh(45000) + @"""COU3"": { ""reply"": { ""Cash"": 45000 } },
                ""COU4"": { ""reply"": { ""MyCards"": [ { ""Price"": ""50.000"", ""GiftCard_ID"": 9001 } ] } },
                ""COU5"": { ""reply"": { ""UserCash"": 95000, ""ErrorMsg"": ""Đã dùng thẻ"" } },
                ""COU6"": { ""reply"": { ""ErrorMsg"": ""Đã tặng thẻ"" } }");
            using (ServerProcess server = new ServerProcess(script).UseAsLobby())
            {
                Open(server, "btnGiftCard");
                string cards = Popup + "_epicCardsView/";
                // The gift card dropdown starts on the first KindOfExChangeGC value, 50000; with
                // two values, row 2 of the rate table stays hidden.
                Assert.True(Frames.Until(() => TextOf(cards + "dropdownExChangeGiftCode/m_CaptionText") == "50.000"));
                Assert.True(Shown(Popup + "goTabEpicCards"));
                Assert.Equal(1, (int)Arg<PAY0_Request>(Sent(server.Requests, "PAY0")[0], "Type"));
                Assert.Equal("* Gift Card <color=#006B8E>100K</color> cần <color=#006B8E>110K Epic</color>", TextOf(cards + "listKidOfExChangeGC_1"));
                Assert.False(Shown(cards + "listKidOfExChangeGC_2"));

                Scene.Click(cards + "btnSubmitExchangeGiftCode");
                // Buying asks for confirmation first. COU3 then sends the card value, and its Cash
                // reply sets the balance to 45000.
                Assert.Equal("Bạn có muốn tạo EPIC Card 50.000?", Confirm());
                Assert.True(Frames.Until(() => ClientConfig.UserInfo.CASH_GOLD == 45000));
                Assert.Equal(50000L, (long)Arg<COU3_Request>(Sent(server.Requests, "COU3")[0], "Cash"));
                // Index 1 picks 100000, which needs 110000 at rate 1.1, more than the 45000
                // balance.
                Scene.Find(cards + "dropdownExChangeGiftCode").ExistingComponent<Dropdown>().value = 1;
                Scene.Click(cards + "btnSubmitExchangeGiftCode");
                Assert.Equal("Số dư không đủ.", LastAlert());

                Scene.Click(cards + "btnMyCards");
                // My cards asks COU4 and shows one row per card.
                Assert.True(Frames.Until(() => Rows("_myCardView/objectPool").Count == 1));
                Assert.True(Shown(cards + "goMycards"));
                Transform card = Rows("_myCardView/objectPool")[0];
                Assert.Equal("50.000", Scene.Text(card.gameObject, "textValue"));
                // Using a card sends its GiftCard_ID as the COU5 GiftCardID and then asks for the
                // list again, the second COU4.
                Click(card, "btnUse");
                Assert.True(Frames.Until(() => LastAlert() == "Đã dùng thẻ"));
                Assert.Equal(95000L, ClientConfig.UserInfo.CASH_GOLD);
                Assert.Equal(9001L, (long)Arg<COU5_Request>(Sent(server.Requests, "COU5")[0], "GiftCardID"));
                Assert.True(Frames.Until(() => Sent(server.Requests, "COU4").Count == 2));

                string give = Popup + "_myCardView/popupGiveGiftCard/";
                Click(Rows("_myCardView/objectPool")[0], "btnGive");
                EngineLoop.RunFor(0.5f);
                Scene.Click(give + "btnGive");
                // An empty receiver ID is refused without a request.
                Assert.Equal("ID người nhận không hợp lệ.", LastAlert());
                Type(give + "inputUserId", "88");
                Scene.Click(give + "btnGive");
                Assert.True(Frames.Until(() => LastAlert() == "Đã tặng thẻ"));
                JObject sent = Sent(server.Requests, "COU6")[0];
                Assert.Equal(9001L, (long)Arg<COU6_Request>(sent, "GiftCardID"));
                Assert.Equal(88L, (long)Arg<COU6_Request>(sent, "ReceiveID"));
                // After COU6 succeeds, the give popup closes and the list is requested a third
                // time.
                Assert.True(Frames.Until(() => !Scene.Find(Popup + "_myCardView/popupGiveGiftCard").ExistingComponent<ExchangePopupGiveGiftCard>().IsShow));
                Assert.True(Frames.Until(() => Sent(server.Requests, "COU4").Count == 3));
            }
        }

        [Fact]
        public void SwitchesOffHideTheExchangeAndAgencyTabsAndLeaveGiftCardsUnwired()
        {
            Frames.Fresh();
            // false leaves out every switch fragment.
            using (ServerProcess server = new ServerProcess(Script("[1]", "", false)).UseAsLobby())
            {
                Open(server, "btnAddCoin");
                EngineLoop.RunFor(0.5f);
                // With the switches off, the exchange button and both agency buttons are inactive.
                Assert.False(Scene.Find(Popup + "BtnExchange").activeSelf);
                Assert.False(Scene.Find(Popup + "BtnTabAgency").activeSelf);
                Assert.False(Scene.Find(Popup + "BtnTabAgencyTransfer").activeSelf);
                // The gift card tab button can still be clicked, but nothing follows: PAY0 stays
                // at one request, and the payment tab stays on.
                Scene.Click(Popup + "BtnTabEpicCards");
                Frames.Until(() => false, 0.5f);
                Assert.Single(Sent(server.Requests, "PAY0"));
                Assert.True(Shown(Popup + "goTabPayment"));
            }
        }
    }
}
