/*
 * Tests the Four Spirits panel over the home scene against a scripted ServerProcess used as the
 * lobby. Script builds the reply table, in which LPG1 answers a set number of betting-state polls
 * before moving to a later state. Open walks from login to a panel that a fresh LPG1 reply has
 * filled. Each test then clicks doors, chips, tabs and chat, and checks texts, sprites, cash and
 * the fields of the requests the client sent.
 */
using System;
using System.Linq;
using AppConfig;
using GameProtocol.LPG;
using GameProtocol.MSG;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.LoginTests;

namespace Game.Tests
{
    /// <summary>J49 Four Spirits over the home scene: LPG1 state, LPG2 door bets, LPG0 refund push, LPG3 histories, LPG4 honours, chat.</summary>
    public class FourSpiritsTests : IDisposable
    {
        /// <summary>
        /// xUnit disposes each test's instance after the test, so every test ends by logging out.
        /// </summary>
        public void Dispose() { LogOut(); }

        /// <summary>
        /// Betting state 0 with 30 seconds left and session 9. The first test expects jackpot
        /// 123456 as "123.456", 1500 users as "1.5K" and door 3's 500 as "500". Door 0's history
        /// [1, 0] is expected as a red dot then a gray dot.
        /// </summary>
        const string Betting = @"{ ""reply"": { ""GameState"": 0, ""RemainTime"": 30, ""GameSession"": 9, ""JackPot"": 123456, ""UserCount"": 1500, ""Dices"": [],
            ""Histories"": [[1, 0], [0], [1], [0]], ""MyBet"": [0, 0, 0, 0], ""BetMoney"": [0, 0, 0, 500], ""Players"": [] } }";

        /// <summary>The refund state: hands of doors 0-3 and the dealer (index 4); doors lose, win, sap, jackpot.</summary>
        const string Refund = @"{ ""reply"": { ""GameState"": 2, ""RemainTime"": 10, ""GameSession"": 9, ""Dices"": [[21, 32, 43], [52, 63, 74], [82, 93, 104], [112, 123, 134], [141, 22, 33]],
            ""WinSlots"": [0, 1, 3, 4], ""WinPoints"": [6, 4, 0, 9, 5], ""Histories"": [[1], [0], [1], [0]], ""MyBet"": [0, 0, 1000, 0], ""BetMoney"": [0, 0, 1500, 500], ""Players"": [] } }";

        /// <summary>LPG1 answers <paramref name="betting"/> polls in the betting state, then <paramref name="then"/> for good.</summary>
        static string Script(int betting, string then, string more = "")
        {
            // The LPG1 value is a JSON array: Script(6, Refund) gives six Betting replies followed
            // by Refund, and Script(1, Betting) gives two Betting replies, so the game never
            // leaves betting. The extra entries in `more` go in just before the LPG1 key, so they
            // must end with ", " for the JSON to stay valid.
            return "{" + Udt0 + PlayNow + @"""ATH0"": { ""reply"": { ""UserId"": 7, ""Nickname"": ""bob"", ""Cash"": 100000, ""Session"": ""s1"", ""GameId"": """" } },
                ""MSG1"": { ""reply"": { ""Chats"": [ { ""Nickname"": ""ann"", ""Message"": ""hi all"" } ] } }, " + more
                + @"""LPG1"": [" + string.Join(", ", Enumerable.Repeat(Betting, betting).Concat(new[] { then })) + "] }";
        }

        /// <summary>
        /// Every lookup is relative to the FourSpirits root, and the helpers below build on it.
        /// </summary>
        static GameObject Find(string path) { return Scene.Find("FourSpirits/" + path); }

        static string TextOf(string path) { return Find(path).ExistingComponent<Text>().text; }

        static bool Shown(string path) { return Find(path).activeInHierarchy; }

        static string SpriteOf(string path) { return Find(path).ExistingComponent<Image>().sprite.name; }

        static void Click(string path) { Scene.Click(Find(path)); }

        /// <summary>Home (which opens the game after login), closed, then opened again from the floating menu until LPG1 has filled it.</summary>
        static void Open()
        {
            ToHome();
            // Logging in opens the game on its own; session "#9" shows that the first LPG1 reply
            // has been applied.
            Assert.True(Frames.Until(() => TextOf("textSession") == "#9"));
            Click("btnClose");
            Assert.True(Frames.Until(() => !Shown("inGame")));
            Scene.Click("ButtonMiniGame/btnFourSpirits");
            // Read with no frames run after the click, so the reopened panel must show "#0" before
            // a new LPG1 reply refills it.
            Assert.Equal("#0", TextOf("textSession"));
            Assert.True(Frames.Until(() => Shown("inGame") && TextOf("textSession") == "#9"));
        }

        [Fact]
        public void ABetOnADoorShowsItsChipThenTheHandsAndTheRefundPushPaysOut()
        {
            Frames.Fresh();
            // The LPG2 reply sets cash to 98900 and gives door 2 a personal bet of 1000 in a door
            // total of 1500, which the assertions below expect as "1.000" and "1.500".
            string more = @"""LPG2"": { ""reply"": { ""CurrentCash"": 98900, ""Slot"": 2, ""MyBet"": 1000, ""BetMoney"": 1500, ""CashBet"": 1000 } }, ";
            using (ServerProcess server = new ServerProcess(Script(6, Refund, more)).UseAsLobby())
            {
                Open();
                Assert.Equal(new[] { "123.456", "1.5K", "500", "30" }, new[] { TextOf("textChicken"), TextOf("textUserCount"), TextOf("btnPayBets_3/textTotalBet"), TextOf("TimeLeftPanel/textTimeLeft") });
                Transform dots = Find("btnPayBets_0/historiesObjectPool").transform;
                Assert.Equal(new[] { "sprDotRed", "sprDotGray" }, dots.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.gameObject.ExistingComponent<Image>().sprite.name));

                Click("tfListBtnBet/1000");
                // Clicking the 1000 chip shows its Hover child; the door click that follows bets
                // that chip's amount.
                Assert.True(Shown("tfListBtnBet/1000/Hover"));
                Click("btnPayBets_2/button");
                Assert.True(Frames.Until(() => ClientConfig.UserInfo.CASH_GOLD == 98900));
                // Request fields are looked up by LPG_ParameterCode; the one LPG2 request carries
                // slot 2 and cash bet 1000.
                Assert.Equal(new[] { "2", "1000" }, new[] { Field(Sent(server.Requests, "LPG2")[0], LPG_ParameterCode.Slot), Field(Sent(server.Requests, "LPG2")[0], LPG_ParameterCode.CashBet) });
                Assert.Equal(new[] { "1.000", "1.500" }, new[] { TextOf("btnPayBets_2/textCurrentBet"), TextOf("btnPayBets_2/textTotalBet") });
                Assert.Contains(Find("tfChips").transform.Cast<Transform>(), t => t.name == "Chip-2" && t.gameObject.activeSelf);

                // Refund only comes after six Betting polls, hence the 30 second limit.
                Assert.True(Frames.Until(() => Shown("tfCardResults"), 30f));
                // The dealer score is WinPoints[4] = 5 and the refund timer shows RemainTime 10,
                // while the betting timer panel is hidden.
                Assert.Equal(new object[] { "5", "10", false, true, true, true, true },
                    new object[] { TextOf("DealerScorePanel/textDealerScore"), TextOf("RefunTimeLeftPanel/textRefunTimeLeft"), Shown("TimeLeftPanel"),
                        Shown("btnPayBets_0/imageLose"), Shown("btnPayBets_1/imageWin"), Shown("btnPayBets_2/imageSap"), Shown("btnPayBets_3/imageChicken") });
                // The expected sprites pair with the codes in Refund's Dices: door 0's third card
                // is 43, door 3's first is 112, and the dealer's first is 141.
                Assert.Equal(new[] { "card_suite_4", "card_point_4_r", "card_suite_2_11", "card_point_11_b", "card_suite_1_14" },
                    new[] { SpriteOf("btnPayBets_0/tfCards/Child 2/cardSuite"), SpriteOf("btnPayBets_0/tfCards/Child 2/cardPoint"), SpriteOf("btnPayBets_3/tfCards/Child 0/cardSuite"),
                        SpriteOf("btnPayBets_3/tfCards/Child 0/cardPoint"), SpriteOf("tfCardResults/Child 0/cardSuite") });

                // The server's command pushes LPG0 unasked. Its WinCash of 2200 is shown as
                // "+2.200" and its CurrentCash replaces the balance.
                server.Command(@"push LPG0 {""CurrentCash"": 101100, ""WinCash"": 2200, ""IsJackpot"": 0}");
                Assert.True(Frames.Until(() => Shown("WinCashPanel") && TextOf("WinCashPanel/textWinCash") == "+2.200"));
                Assert.Equal(101100L, ClientConfig.UserInfo.CASH_GOLD);
            }
        }

        [Fact]
        public void DoorsTakeNoBetOutsideTheBettingStateAndARefusedBetChangesNothing()
        {
            Frames.Fresh();
            // A refused LPG2 reply. It carries CurrentCash 1, yet the test expects the balance to
            // stay at 100000 and no chip to appear on the door.
            string more = @"""LPG2"": { ""reply"": { ""ErrorCode"": 2, ""ErrorMsg"": ""not enough"", ""CurrentCash"": 1, ""Slot"": 1, ""CashBet"": 100 } }, ";
            using (ServerProcess server = new ServerProcess(Script(3, Refund, more)).UseAsLobby())
            {
                Open();
                Click("btnPayBets_1/button");
                Assert.True(Frames.Until(() => Sent(server.Requests, "LPG2").Count == 1));
                // No chip was clicked beforehand, and the request still carries a cash bet of 100.
                Assert.Equal("100", Field(Sent(server.Requests, "LPG2")[0], LPG_ParameterCode.CashBet));
                EngineLoop.RunFor(0.5f);
                // The half second run gives the refusal time to be handled before cash and chips
                // are checked.
                Assert.Equal(100000L, ClientConfig.UserInfo.CASH_GOLD);
                Assert.DoesNotContain(Find("tfChips").transform.Cast<Transform>(), t => t.name.StartsWith("Chip-") && t.gameObject.activeSelf);

                Assert.True(Frames.Until(() => Shown("tfCardResults"), 30f));
                // Once the refund state shows, door 1's button is disabled, so the click below
                // must not send a second LPG2.
                Assert.False(Find("btnPayBets_1/button").ExistingComponent<Button>().enabled);
                Click("btnPayBets_1/button");
                EngineLoop.RunFor(0.5f);
                Assert.Single(Sent(server.Requests, "LPG2"));
            }
        }

        [Fact]
        public void HistoriesHonoursAndChatAskTheirCodesAndFillTheirLists()
        {
            Frames.Fresh();
            // One LPG3 row: session "8", 1100 on door 2 shown as "1.1K", a win of 2200 shown as
            // "+2.200", and RootPoint 5 shown as "Điểm: 5". LPG4 lists two players in rank order.
            string more = @"""LPG3"": { ""reply"": { ""Histories"": [ { ""GameSession"": ""8"", ""GameTime"": ""t8"", ""Betting"": [0, 0, 1100, 0],
                ""Result"": [[21, 32, 43], [52, 63, 74], [82, 93, 104], [112, 123, 134], [141, 22, 33]], ""WinCash"": 2200, ""RootPoint"": 5 } ] } },
                ""LPG4"": { ""reply"": { ""Glories"": [ { ""NickName"": ""misty"", ""WinCash"": 777000 }, { ""NickName"": ""brock"", ""WinCash"": 5000 } ] } }, ";
            // Script(1, Betting) keeps the game in the betting state for the whole test.
            using (ServerProcess server = new ServerProcess(Script(1, Betting, more)).UseAsLobby())
            {
                Open();
                Click("btnHistories");
                Transform rows = Find("cardsManager/popupHistories/objectPool").transform;
                Assert.True(Frames.Until(() => rows.Cast<Transform>().Any(t => t.gameObject.activeSelf)));
                GameObject row = rows.Cast<Transform>().First(t => t.gameObject.activeSelf).gameObject;
                Assert.Equal(new[] { "#8", "t8", "Điểm: 5", "+2.200", "1.1K" },
                    new[] { Scene.Text(row, "textSession"), Scene.Text(row, "textTime"), Scene.Text(row, "textDealerScore"), Scene.Text(row, "textWin"), Scene.Text(row, "textBets_2") });
                // Door 3's third card in the row is code 134 from Result[3], expected as the
                // "card_point_13_r" sprite.
                Assert.Equal("card_point_13_r", row.transform.FindExisting("tfCards_3/Child 2/cardPoint").gameObject.ExistingComponent<Image>().sprite.name);

                Click("btnHonors");
                Transform honours = Find("popupHonors/objectPool").transform;
                Assert.True(Frames.Until(() => honours.Cast<Transform>().Count(t => t.gameObject.activeSelf) == 2));
                // Rows keep the reply's order; the first gets rank sprite 0 and the second rank
                // sprite 1. The amounts appear as "777.000" and "5.000".
                Assert.Equal(new[] { "misty 777.000 sprRanks_0", "brock 5.000 sprRanks_1" }, honours.Cast<Transform>().Where(t => t.gameObject.activeSelf)
                    .Select(t => Scene.Text(t.gameObject, "textFullname") + " " + Scene.Text(t.gameObject, "textWinCash") + " " + t.FindExisting("imageRank").gameObject.ExistingComponent<Image>().sprite.name));

                Transform chat = Find("popupChat/objectPool").transform;
                // Another player's line from MSG1 has their name in bold with colour #ffc640, and
                // the MSG1 request itself carries type "3".
                Assert.True(Frames.Until(() => chat.Cast<Transform>().Any(t => t.gameObject.activeSelf && t.gameObject.ExistingComponent<Text>().text == "<b><color='#ffc640'>[ann]:</color></b> hi all")));
                Assert.Contains(Sent(server.Requests, "MSG1"), r => Field(r, MSG_ParameterCode.Type) == "3");
                Find("popupChat/inputMessage").ExistingComponent<InputField>().text = " hey ";
                Click("popupChat/btnSend");
                // Checked with no frames run: the trimmed message "hey" appears under bob's name
                // in colour #44f103 before any server answer.
                Assert.Contains(chat.Cast<Transform>(), t => t.gameObject.activeSelf && t.gameObject.ExistingComponent<Text>().text == "<b><color='#44f103'>[bob]:</color></b> hey");
                Assert.True(Frames.Until(() => Sent(server.Requests, "MSG0").Count == 1));
                // The MSG0 request carries the trimmed text and the same type 3 that MSG1 used.
                Assert.Equal(new[] { "hey", "3" }, new[] { Field(Sent(server.Requests, "MSG0")[0], MSG_ParameterCode.Message), Field(Sent(server.Requests, "MSG0")[0], MSG_ParameterCode.Type) });
            }
        }
    }
}
