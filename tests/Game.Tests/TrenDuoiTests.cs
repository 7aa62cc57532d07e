/*
 * Drives the Tren Duoi dice panel end to end against a scripted server process. Each test resets
 * frames, starts a ServerProcess from a JSON script built by Script and used as the lobby, clicks
 * through the scene and waits on frame conditions. It then checks both the UI text and the
 * requests the client sent. MBS1 replies step the round from betting to result, MBS0 results are
 * pushed by command, and amounts read with dots as thousand separators, so 2000 shows as "2.000".
 */
using System;
using System.Linq;
using AppConfig;
using GameProtocol.MBS;
using GameProtocol.MSG;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.LoginTests;

namespace Game.Tests
{
    /// <summary>J47 Tren Duoi (big/small dice) over the home scene: MBS1 state, MBS2 bets, MBS0 result, the bowl, the mini button, popups.</summary>
    public class TrenDuoiTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test and disposes it afterwards, so every test ends
        /// logged out.
        /// </summary>
        public void Dispose() { LogOut(); }

        /// <summary>
        /// Betting-state reply with pool totals of 3000 on the up side and 2000 on the down side;
        /// after a 2000 up bet the up total should read 5.000.
        /// </summary>
        const string Betting = @"{ ""reply"": { ""GameState"": 0, ""RemainTime"": 40, ""Dices"": [1, 2, 3], ""Histories"": [1, 0, 1], ""GameSession"": 55, ""BigMoney"": 3000, ""SmallMoney"": 2000 } }";

        /// <summary>
        /// Result-state reply where dices is pasted in as raw JSON, so callers pass an array
        /// literal such as "[4, 5, 6]"; its sum, 15, is the number the bowl shows.
        /// </summary>
        static string Result(string dices) { return @"{ ""reply"": { ""GameState"": 2, ""RemainTime"": 12, ""Dices"": " + dices + @", ""Histories"": [0, 1, 0, 1], ""GameSession"": 55 } }"; }

        /// <summary>MBS1 answers <paramref name="betting"/> polls in the betting state, then <paramref name="then"/> for good.</summary>
        static string Script(long cash, int betting, string then, string more = "")
        {
            // more is spliced in as-is just before MBS1, so it must end with a comma and a space;
            // the MBS1 array holds betting copies of Betting followed by then, so betting 6 gives
            // seven entries.
            return "{" + Udt0 + PlayNow + @"""ATH0"": { ""reply"": { ""UserId"": 7, ""Nickname"": ""bob"", ""Cash"": " + cash + @", ""Session"": ""s1"", ""GameId"": """" } },
                ""MSG1"": { ""reply"": { ""Chats"": [ { ""Nickname"": ""ann"", ""Message"": ""hi all"" } ] } }, " + more
                + @"""MBS1"": [" + string.Join(", ", Enumerable.Repeat(Betting, betting).Concat(new[] { then })) + "] }";
        }

        static GameObject Find(string path) { return Scene.Find("TrenDuoi/" + path); }

        static string TextOf(string path) { return Find(path).ExistingComponent<Text>().text; }

        static bool Shown(string path) { return Find(path).activeInHierarchy; }

        static void Click(string path) { Scene.Click(Find(path)); }

        /// <summary>A preset chip: child 0 of the chip row is the hidden template, then 100, 500, 1K...</summary>
        static void Chip(int index) { Scene.Click(Find("tfLayoutButtonBet").transform.GetChild(index).gameObject); }

        /// <summary>
        /// The countdown reads "00:.." only while the round counts and the result animation is
        /// hidden.
        /// </summary>
        static bool Counting() { return Shown("place/textTimeCountDown") && TextOf("place/textTimeCountDown").StartsWith("00:") && !Shown("place/imgAnimate"); }

        /// <summary>Home (which opens the panel after login), closed, then opened again from the floating menu until the betting state shows.</summary>
        static void Open()
        {
            ToHome();
            Assert.True(Frames.Until(Counting));
            Click("btnClose");
            Assert.True(Frames.Until(() => !Shown("inGame")));
            Scene.Click("ButtonMiniGame/btnTrenDuoi");
            // The wait covers three conditions: panel shown, countdown running and agree usable,
            // so callers can bet right away.
            Assert.True(Frames.Until(() => Shown("inGame") && Counting() && Find("btnAgree").ExistingComponent<Button>().interactable));
        }

        [Fact]
        public void ABetFromTheMenuShowsOnItsPlaceAndTheOpenedBowlShowsTheWin()
        {
            Frames.Fresh();
            using (ServerProcess server = new ServerProcess(Script(100000, 6, Result("[4, 5, 6]"), @"""MBS2"": { ""reply"": { ""CurrentCash"": 98000 } }, ")).UseAsLobby())
            {
                Open();
                Click("btnBetUp");
                // Chip 3 is the 1K preset, so two clicks stage 2000 on the up side.
                Chip(3);
                Chip(3);
                Click("btnAgree");
                // The placed amount appears only once the MBS2 reply has come back.
                Assert.True(Frames.Until(() => TextOf("textUserCoinBetedUp") == "2.000"));
                // Slot 1 is the up side (the refusal test sends 0 for down), and CashBet carries
                // the staged sum.
                Assert.Equal(new[] { "1", "2000" }, new[] { Field(Sent(server.Requests, "MBS2")[0], MBS_ParameterCode.Slot), Field(Sent(server.Requests, "MBS2")[0], MBS_ParameterCode.CashBet) });
                // The up pool grows from 3000 to 5000, the staged amount resets to 0 and cash
                // becomes the reply's CurrentCash of 98000.
                Assert.Equal(new object[] { "5.000", "0", 98000L }, new object[] { TextOf("textTotalCoinUp"), TextOf("textUserCoinUp"), ClientConfig.UserInfo.CASH_GOLD });

                Click("btnNan");
                // Up to 20 seconds are allowed for the seventh MBS1 poll to bring GameState 2 and
                // start the animation.
                Assert.True(Frames.Until(() => Shown("place/imgAnimate"), 20f));
                Assert.Equal("Trả tiền cân kèo.", TextOf("place/toast/textMessage"));
                // The settled cash is 98000 + 4000 = 102000.
                server.Command(@"push MBS0 {""CurrentCash"": 102000, ""WinCash"": 4000}");
                Assert.True(Frames.Until(() => Shown("place/bowl")));
                Assert.Equal("15", TextOf("place/textNumber"));
                // The win effect and the number badge are still hidden when the bowl first
                // appears; they come up later.
                Assert.False(Shown("imgWinCashEffect"));
                Assert.False(Shown("place/imgNumber"));
                Assert.True(Frames.Until(() => Shown("imgWinCashEffect")));
                // After the wait the win reads +4.000, the badge shows, cash is 102000 and the
                // bowl rests at (-150, 150, 0).
                Assert.Equal(new object[] { "+4.000", true, 102000L, new Vector3(-150, 150, 0) },
                    new object[] { TextOf("textWinCashEffect"), Shown("place/imgNumber"), ClientConfig.UserInfo.CASH_GOLD, Find("place/bowl").transform.localPosition });
                // The home scene's balance label follows the same cash.
                Assert.True(Frames.Until(() => Scene.Find("HomeScene/textUserCash").ExistingComponent<Text>().text == "102.000"));
            }
        }

        [Fact]
        public void BetsNeedASideAnAmountAndTheBalanceAndAServerRefusalIsToasted()
        {
            Frames.Fresh();
            using (ServerProcess server = new ServerProcess(Script(1500, 1, Betting, @"""MBS2"": { ""reply"": { ""ErrorCode"": 3, ""ErrorMsg"": ""late"" } }, ")).UseAsLobby())
            {
                Open();
                // With no side chosen, the side check fires before any amount check.
                Click("btnAgree");
                Assert.Equal("Vui lòng chọn một cửa.", TextOf("toast/textMessage"));
                Click("btnBetUp");
                Click("btnAgree");
                Assert.Equal("Bạn cần chọn mức cược.", TextOf("toast/textMessage"));
                Chip(3);
                Chip(3);
                Click("btnAgree");
                // Staging 2000 against a 1500 balance opens the confirm dialog instead of sending,
                // and the staged 2.000 stays.
                Assert.True(Frames.Until(() => TaiXiuTests.Popups("ConfirmDialog").Contains("Số dư không đủ, vui lòng nạp thêm.")));
                Assert.Equal("2.000", TextOf("textUserCoinUp"));

                // 1000 on the down side fits the balance, so this bet goes out.
                Click("btnBetDown");
                Chip(3);
                Click("btnAgree");
                // Agree is disabled as soon as the request leaves, before any reply arrives.
                Assert.False(Find("btnAgree").ExistingComponent<Button>().interactable);
                Assert.True(Frames.Until(() => TextOf("toast/textMessage") == "late"));
                // Only the down bet was sent; the over-balance one never left the client.
                Assert.Single(Sent(server.Requests, "MBS2"));
                Assert.Equal("0", Field(Sent(server.Requests, "MBS2")[0], MBS_ParameterCode.Slot));
                // Once ErrorMsg is toasted, staged and placed amounts read 0, cash stays 1500 and
                // agree works again.
                Assert.Equal(new object[] { "0", "0", "0", 1500L, true },
                    new object[] { TextOf("textUserCoinUp"), TextOf("textUserCoinDown"), TextOf("textUserCoinBetedDown"), ClientConfig.UserInfo.CASH_GOLD, Find("btnAgree").ExistingComponent<Button>().interactable });
            }
        }

        [Fact]
        public void DuringTheRefundStateNoSideCanBeChosenSoNoBetGoesOut()
        {
            Frames.Fresh();
            // With zero betting entries, every MBS1 reply is in GameState 2.
            using (ServerProcess server = new ServerProcess(Script(100000, 0, Result("[4, 5, 6]"))).UseAsLobby())
            {
                ToHome();
                // ToHome alone opens the panel after login; agree is usable but the side buttons
                // are not.
                Assert.True(Frames.Until(() => Find("btnAgree").ExistingComponent<Button>().interactable && !Find("btnBetUp").ExistingComponent<Button>().interactable));
                Click("btnBetUp");
                Chip(3);
                Click("btnAgree");
                // The disabled up button selects nothing, so the side check fires and the staged
                // texts stay empty.
                Assert.Equal("Vui lòng chọn một cửa.", TextOf("toast/textMessage"));
                Assert.Equal(new[] { "", "" }, new[] { TextOf("textUserCoinUp"), TextOf("textUserCoinDown") });
                // Half a second of engine time gives any stray MBS2 a chance to be sent before the
                // check.
                EngineLoop.RunFor(0.5f);
                Assert.Empty(Sent(server.Requests, "MBS2"));
            }
        }

        [Fact]
        public void OpenedAfterLoginThenClosedTheMiniButtonShowsTheTimeThenTheWinningSide()
        {
            Frames.Fresh();
            using (ServerProcess server = new ServerProcess(Script(100000, 5, Result("[1, 2, 3]"))).UseAsLobby())
            {
                ToHome();
                Assert.True(Frames.Until(Counting));
                // The mini button stays hidden while the panel is open.
                Assert.False(Shown("inMiniButton"));
                Click("btnClose");
                Assert.True(Frames.Until(() => Shown("inMiniButton") && !Shown("inGame")));
                Assert.True(Shown("inMiniButton/imgTime"));
                Assert.StartsWith("00:", TextOf("inMiniButton/textTime"));

                // A WinCash of 0 still updates the balance; 777 is below a thousand, so it has no
                // separator.
                server.Command(@"push MBS0 {""CurrentCash"": 777, ""WinCash"": 0}");
                Assert.True(Frames.Until(() => Scene.Find("HomeScene/textUserCash").ExistingComponent<Text>().text == "777"));
                // The sixth MBS1 poll brings dice 1, 2, 3 (sum 6), and the mini button swaps the
                // time for the down-side mark.
                Assert.True(Frames.Until(() => Shown("inMiniButton/imgWinDown"), 20f));
                Assert.False(Shown("inMiniButton/imgWinUp"));
                Assert.False(Shown("inMiniButton/imgTime"));
            }
        }

        [Fact]
        public void HistoryStatisticsAndChatAskTheirCodesAndFillTheirLists()
        {
            Frames.Fresh();
            // MBS3 gives one past session, and MBS4 gives three dice triples for the statistics
            // popup.
            string more = @"""MBS3"": { ""reply"": { ""Histories"": [ { ""GameSession"": 54, ""TotalBigBet"": 2000, ""TotalSmallBet"": 500, ""TotalBigRefund"": 0,
                ""TotalSmallRefund"": 1500, ""Dices"": [4, 5, 6], ""WinCash"": 4000, ""CreateTime"": ""t54"" } ] } },
                ""MBS4"": { ""reply"": { ""Histories"": [ [1, 2, 3], [4, 5, 6], [6, 6, 6] ] } }, ";
            using (ServerProcess server = new ServerProcess(Script(100000, 1, Betting, more)).UseAsLobby())
            {
                Open();
                Click("btnHistory");
                Transform rows = Find("popupHistory/listContent").transform;
                // Row 1 is the first filled row; with a single history entry, row 2 stays
                // inactive.
                Assert.True(Frames.Until(() => rows.GetChild(1).gameObject.activeSelf));
                GameObject row = rows.GetChild(1).gameObject;
                // 4 + 5 + 6 = 15 reads as up; refunds show per side with 1500 shortened to 1.5K,
                // while the win keeps the dotted form.
                Assert.Equal(new[] { "#54", "15 Điểm Trên", "Trên: 0\nDưới: 1.5K", "4.000" },
                    new[] { Scene.Text(row, "textSession"), Scene.Text(row, "textResult"), Scene.Text(row, "textRefun"), Scene.Text(row, "textWin") });
                Assert.False(rows.GetChild(2).gameObject.activeSelf);

                Click("btnSoiCau");
                // The triples sum to 6, 15 and 18, counted as two up and one down.
                Assert.True(Frames.Until(() => TextOf("popupSoiCau/scTextTai") == "2" && TextOf("popupSoiCau/scTextXiu") == "1"));

                Transform chat = Find("popupChat/tfLayoutListChat").transform;
                Assert.True(Frames.Until(() => chat.Cast<Transform>().Any(t => t.gameObject.activeSelf && t.gameObject.ExistingComponent<Text>().text == "<b><color='#ffc640'>[ann]:</color></b> hi all")));
                InputField input = Find("popupChat/ifMsg").ExistingComponent<InputField>();
                input.Select();
                input.text = "  hey ";
                // Leaving the field submits it: the text is trimmed to "hey", sent as MSG0 with
                // type 0, and the field is cleared.
                input.DeactivateInputField();
                Assert.True(Frames.Until(() => Sent(server.Requests, "MSG0").Count == 1));
                Assert.Equal(new[] { "hey", "0" }, new[] { Field(Sent(server.Requests, "MSG0")[0], MSG_ParameterCode.Message), Field(Sent(server.Requests, "MSG0")[0], MSG_ParameterCode.Type) });
                // The chat list is also requested with type 0.
                Assert.Contains(Sent(server.Requests, "MSG1"), r => Field(r, MSG_ParameterCode.Type) == "0");
                Assert.Equal("", input.text);
            }
        }

        [Fact]
        public void AChatListErrorShowsTheServersMessage()
        {
            Frames.Fresh();
            // The later MSG1 entry replaces the script's chat list.
            using (ServerProcess server = new ServerProcess(Script(100000, 1, Betting, @"""MSG1"": { ""reply"": { ""ErrorCode"": 4, ""ErrorMsg"": ""chat is off"" } }, ")).UseAsLobby())
            {
                Open();
                // The MSG1 ErrorMsg reaches the alert once the panel opens.
                Assert.True(Frames.Until(() => LastAlert() == "chat is off"));
            }
        }
    }
}
