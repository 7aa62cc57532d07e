/*
 * Drives the Bau Cua table scene end to end against scripted ServerProcess instances. Each test
 * builds a JSON script that maps request codes such as ATH0, TCC0 and TCC2 to canned replies, and
 * starts a server that the client uses as lobby; the first test also starts a second server as the
 * game server. The test then clicks through the UI and waits on frames until the scene reflects
 * those replies. Helpers compose script fragments (Doors, Join, Player) and read scene state by
 * path under BauCuaScene (Text, Shown, Sprite, Chips). Sent inspects what the client requested,
 * and Command injects pushes and connection drops.
 */
using System;
using System.Collections.Generic;
using AppConfig;
using epic.common;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.LoginTests;

namespace Game.Tests
{
    /// <summary>J43: the Bau Cua table (BauCuaScene) on its own game server: join, bets, results, back home.</summary>
    public class BauCuaTests : IDisposable
    {
        /// <summary>
        /// Login reply fragment for user 7 with 50000 cash and an empty GameId; it ends in a comma
        /// so more fragments and a closing brace can follow.
        /// </summary>
        const string Lobby = Udt0 + PlayNow + @"""ATH0"": { ""reply"": { ""UserId"": 7, ""Nickname"": ""bob"", ""Cash"": 50000, ""Session"": ""s1"", ""GameId"": """" } }, ";

        /// <summary>
        /// xUnit creates an instance per test and disposes it afterwards, so every test ends logged
        /// out even when an assertion fails.
        /// </summary>
        public void Dispose() { LogOut(); }

        /// <summary>21 door amounts, zero but the given "door:amount" pairs.</summary>
        static string Doors(params int[] pairs)
        {
            long[] a = new long[21];
            // Pairs are read as index then amount, so an odd count or a door of 21 or more throws;
            // Doors(2, 1500) puts 1500 at index 2 and zero in the other 20.
            for (int i = 0; i < pairs.Length; i += 2) a[pairs[i]] = pairs[i + 1];
            return "[" + string.Join(",", a) + "]";
        }

        /// <summary>A TCC0 join in the betting state with these other players, current (own) and total bets.</summary>
        static string Join(string players, string current, string total)
        {
            // The OldDices here are what the history strip shows before any new result; the
            // trailing comma lets further reply fragments follow.
            return @"""TCC0"": { ""reply"": { ""GameSession"": 1, ""GameState"": 2, ""RemainTime"": 20, ""OldDices"": [1, 2, 3], ""CurrentBets"": " + current
                + @", ""TotalBets"": " + total + @", ""Players"": [" + players + "] } }, ";
        }

        /// <summary>
        /// Nickname is "p" plus the id; a cash of -1 is what the seat test pushes to make a known
        /// player leave.
        /// </summary>
        static string Player(long id, long cash) { return @"{ ""UserId"": " + id + @", ""Nickname"": ""p" + id + @""", ""Cash"": " + cash + @", ""Avatar"": """" }"; }

        static Transform Table(string path) { return Scene.Find("BauCuaScene/" + path).transform; }

        static string Text(string path) { return Table(path).gameObject.ExistingComponent<Text>().text; }

        /// <summary>
        /// Checks only the object's own active flag, so a child under an inactive parent still
        /// counts as shown.
        /// </summary>
        static bool Shown(string path) { return Table(path).gameObject.activeSelf; }

        /// <summary>
        /// Returns null when there is no Image or no sprite, so waits comparing names simply keep
        /// polling until one is set.
        /// </summary>
        static string Sprite(Transform t) { Image i = t.gameObject.ExistingComponent<Image>(); return i == null || i.sprite == null ? null : i.sprite.name; }

        static int Chips(int door)
        {
            int n = 0;
            // Counts only active children named Chip-<door>; inactive ones left under tfChips are
            // ignored.
            foreach (Transform t in Table("tfChips")) if (t.gameObject.activeSelf && t.name == "Chip-" + door) n++;
            return n;
        }


        /// <summary>Home on the lobby, then the table loaded straight away, until seat 0 shows the balance.</summary>
        static void ToTable()
        {
            ToHome();
            // Loading the scene directly skips the home tile and any server switch, so the lobby
            // server itself answers the table's TCC0.
            SceneManager.LoadScene("BauCuaScene");
            // "50.000" is the lobby's 50000 cash with dot thousands separators.
            Assert.True(Frames.Until(() => Scene.Find("BauCuaScene/playerManager/players_0/textCash") != null && Text("playerManager/players_0/textCash") == "50.000"));
        }

        static void Bet(int chip, int door)
        {
            // The chip button is named by its amount and must be picked before the door is
            // clicked.
            Scene.Click("BauCuaScene/tfListBtnBet/" + chip);
            Scene.Click("BauCuaScene/btnPayBets_" + door);
        }

        [Fact]
        public void TheTileSwitchesToTheGameServerJoinsBetsAndBackReturnsHome()
        {
            Frames.Fresh();
            // The game server's own login names TOM_CUA_CA; its join seats player 8 and puts 1500
            // total on door 2 while the own bets stay zero.
            string game = "{" + @"""ATH0"": { ""reply"": { ""UserId"": 7, ""Nickname"": ""bob"", ""Cash"": 50000, ""Session"": ""s1"", ""GameId"": ""TOM_CUA_CA"" } }, "
                + Join(Player(8, 9000), Doors(), Doors(2, 1500))
                + @"""TCC2"": { ""reply"": { ""CurrentCash"": 49000, ""TotalBet"": 1000, ""CashBet"": 1000, ""SlotId"": 3 } },
                    ""TCC5"": { ""reply"": { ""CurrentCash"": 48500, ""CashBet"": 500, ""Msg"": ""thanks"" } } }";
            // The table server is created first so its Port can be written into the lobby's ATH8
            // game list.
            using (ServerProcess table = new ServerProcess(game))
            using (new ServerProcess("{" + Lobby + @"""ATH8"": { ""reply"": { ""Games"": [ { ""GameID"": ""TOM_CUA_CA"", ""Active"": true, ""IsShow"": true,
                    ""Address"": ""127.0.0.1"", ""Port"": " + table.Port + @", ""Jackpots"": [], ""Blinds"": [] } ] } } }").UseAsLobby())
            {
                ToHome();
                Assert.True(Frames.Until(() => Scene.Find("HomeScene/TOM_CUA_CA_4.0.2").activeSelf));
                Scene.Click("HomeScene/TOM_CUA_CA_4.0.2");
                Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "BauCuaScene" && Scene.Find("BauCuaScene/playerManager/players_1/textCash") != null
                    && Text("playerManager/players_1/textCash") == "9.000", 20));
                Assert.Equal(table.Port, ServerConfig.GAMESERVER_PORT);
                // Two chips at door 2 come from the 1500 total even though the own bet there is
                // zero.
                Assert.Equal(2, Chips(2));

                Bet(1000, 3);
                Assert.True(Frames.Until(() => Text("btnPayBets_3/textCashBet") == "1.000"));
                Assert.Equal("49.000", Text("playerManager/players_0/textCash"));
                Assert.Equal(1, Chips(3));
                List<JObject> bets = null;
                // The list is assigned inside the lambda so the last poll's result is kept for the
                // field checks.
                Assert.True(Frames.Until(() => (bets = Sent(table, "TCC2")).Count == 1));
                // The request carries the amount under "16" and the door under "15".
                Assert.Equal(1000L, (long)bets[0]["16"]);
                Assert.Equal(3, (int)bets[0]["15"]);

                Scene.Click("BauCuaScene/btnTip");
                Assert.True(Frames.Until(() => Text("DealerBubble/textMsgBubbleDealer") == "thanks"));
                // The balance follows the TCC5 reply's CurrentCash, 49000 minus the 500 tip.
                Assert.Equal(48500L, ClientConfig.UserInfo.CASH_GOLD);

                // After the drop, the client must reconnect and rejoin, which shows as a second
                // TCC0.
                table.Command("drop");
                Assert.True(Frames.Until(() => Sent(table, "TCC0").Count == 2, 20));
                Scene.Click("BauCuaScene/btnTip");
                Assert.True(Frames.Until(() => Sent(table, "TCC5").Count == 2));
                // No third TCC5 within half a second means one click still sends one request after
                // the reconnect.
                Assert.False(Frames.Until(() => Sent(table, "TCC5").Count > 2, 0.5f));

                Scene.Click("BauCuaScene/btnBack");
                // Leaving resets the game server port to 0 as the home scene returns.
                Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "HomeScene" && ServerConfig.GAMESERVER_PORT == 0, 20));
                Assert.Single(Sent(table, "TCC1"));
            }
        }

        [Fact]
        public void AJoinerTakesTheFirstEmptySeatALeaverFreesItAndAKnownPlayerKeepsHis()
        {
            Frames.Fresh();
            // One server acts as both lobby and table; players 8 and 9 fill seats 1 and 2 after
            // the own seat 0.
            using (ServerProcess server = new ServerProcess("{" + Lobby + Join(Player(8, 9000) + "," + Player(9, 3000), Doors(), Doors()) + "}").UseAsLobby())
            {
                ToTable();
                Assert.True(Frames.Until(() => Text("playerManager/players_2/textCash") == "3.000"));
                Assert.False(Shown("playerManager/players_3/tfActive"));

                // Cash -1 for known player 8 frees seat 1: the empty slot shows, the active marker
                // hides and the cash text is blank.
                server.Command("push TCC0 { \"Player\": " + Player(8, -1) + " }");
                Assert.True(Frames.Until(() => Shown("playerManager/players_1/tfSlot")));
                Assert.False(Shown("playerManager/players_1/tfActive"));
                Assert.Equal(string.Empty, Text("playerManager/players_1/textCash"));

                // Newcomer 10 takes seat 1, the first empty one, rather than seat 3; 700 shows
                // without a separator.
                server.Command("push TCC0 { \"Player\": " + Player(10, 700) + " }");
                Assert.True(Frames.Until(() => Text("playerManager/players_1/textCash") == "700"));
                Assert.True(Shown("playerManager/players_1/tfActive"));

                // Known player 9 is updated in place at seat 2, and seat 3 stays empty.
                server.Command("push TCC0 { \"Player\": " + Player(9, 2500) + " }");
                Assert.True(Frames.Until(() => Text("playerManager/players_2/textCash") == "2.500"));
                Assert.False(Shown("playerManager/players_3/tfActive"));
            }
        }

        [Fact]
        public void EachDoorShowsTheServersTotalAndX2RedrawsEveryDoor()
        {
            Frames.Fresh();
            // Own bet 700 and total 1500 sit on door 2; the three TCC2 replies are served in
            // order, and the third is tagged as a TCC6_Response for the x2.
            string script = "{" + Lobby + Join("", Doors(2, 700), Doors(2, 1500)) + @"""TCC2"": [
                { ""reply"": { ""CurrentCash"": 49000, ""TotalBet"": 1000, ""CashBet"": 1000, ""SlotId"": 3 } },
                { ""reply"": { ""CurrentCash"": 48500, ""TotalBet"": 1500, ""CashBet"": 500, ""SlotId"": 3 } },
                { ""class"": ""TCC6_Response"", ""reply"": { ""CurrentCash"": 46300, ""CashBets"": [ ""3|1500"", ""2|700"" ], ""CurrentBets"": " + Doors(2, 1400, 3, 3000)
                + @", ""TotalBets"": " + Doors(2, 2900, 3, 3000) + " } } ] }";
            using (ServerProcess server = new ServerProcess(script).UseAsLobby())
            {
                ToTable();
                // The door label shows the own 700, not the 1500 total, while the chip count
                // follows the total.
                Assert.Equal("700", Text("btnPayBets_2/textCashBet"));
                Assert.Equal(2, Chips(2));
                // A door with no own bet hides its label.
                Assert.False(Shown("btnPayBets_3/textCashBet"));

                Bet(1000, 3);
                Assert.True(Frames.Until(() => Text("btnPayBets_3/textCashBet") == "1.000"));
                Bet(500, 3);
                Assert.True(Frames.Until(() => Text("btnPayBets_3/textCashBet") == "1.500"));
                Assert.Equal(2, Chips(3));

                Button x2 = Scene.Find("BauCuaScene/btnX2").ExistingComponent<Button>();
                Scene.Click(x2.gameObject);
                // The button is disabled by the click itself, before any frame runs.
                Assert.False(x2.interactable);
                // X2 doubles the own bets: 700 becomes 1400 and 1500 becomes 3000, and the extra
                // 2200 taken from 48500 leaves 46300.
                Assert.True(Frames.Until(() => Text("btnPayBets_3/textCashBet") == "3.000"));
                Assert.Equal("1.400", Text("btnPayBets_2/textCashBet"));
                Assert.Equal(4, Chips(3));
                Assert.Equal("46.300", Text("playerManager/players_0/textCash"));
                List<JObject> bets = null;
                Assert.True(Frames.Until(() => (bets = Sent(server, "TCC2")).Count == 3));
                // The x2 request goes out as a TCC2 with "33" true and "34" false.
                Assert.True((bool)bets[2]["33"]);
                Assert.False((bool)bets[2]["34"]);
            }
        }

        [Fact]
        public void TheResultPaysMyWinningDoorAndShowsEachSeatsWinOrLoss()
        {
            Frames.Fresh();
            string script = "{" + Lobby + Join(Player(8, 9000), Doors(), Doors())
                + @"""TCC2"": [ { ""reply"": { ""CurrentCash"": 49000, ""TotalBet"": 1000, ""CashBet"": 1000, ""SlotId"": 3 } },
                    { ""reply"": { ""CurrentCash"": 48000, ""TotalBet"": 1000, ""CashBet"": 1000, ""SlotId"": 1 } } ] }";
            using (ServerProcess server = new ServerProcess(script).UseAsLobby())
            {
                ToTable();
                Bet(1000, 3);
                Bet(1000, 1);
                Assert.True(Frames.Until(() => Chips(1) == 1 && Chips(3) == 1));
                Transform bowl = Table("bauCuaPlateBowl/tfBowl");
                // The closed bowl height is the baseline for the open and close checks.
                float closed = bowl.localPosition.y;
                server.Command(@"push TCC4 { ""Dices"": ""AwQF"" }");
                Assert.True(Frames.Until(() => Sprite(Table("tfDiceResults").GetChild(2)) == "sprDiceResults_5"));
                // The history keeps the join's old dice until the bowl has opened.
                Assert.Equal("sprDices_1", Sprite(Table("btnHistory").GetChild(0)));
                Assert.True(Frames.Until(() => bowl.localPosition.y > closed + 100));
                Assert.True(Frames.Until(() => Sprite(Table("btnHistory").GetChild(0)) == "sprDices_3"));
                // Line breaks are stripped so the pushed command is a single line.
                server.Command(@"push TCC3 { ""WinSlots"": [3], ""LoseSlots"": [1], ""MoneyPaySlots"": [ { ""SlotId"": 3, ""TotalPayMoney"": 3000, ""Players"": [
                    { ""UserId"": 7, ""WinLoseCash"": 2000, ""xWinCash"": 2, ""WinCash"": 2000 } ] }, { ""SlotId"": 5, ""TotalPayMoney"": 1000, ""Players"": [
                    { ""UserId"": 8, ""WinLoseCash"": 1000, ""xWinCash"": 1, ""WinCash"": 1000 } ] } ], ""Players"": [
                    { ""UserId"": 7, ""CurrentCash"": 51000, ""Avatar"": """", ""WinLoseCash"": 2000 }, { ""UserId"": 8, ""CurrentCash"": 7500, ""Avatar"": """", ""WinLoseCash"": -1500 } ] }".Replace("\r", "").Replace("\n", " "));
                Assert.True(Frames.Until(() => Shown("btnPayBets_3/textCashWin")));
                // Door 3's win text combines xWinCash 2 and WinCash 2000.
                Assert.Equal("x2 +2.000", Text("btnPayBets_3/textCashWin"));
                Assert.True(Shown("btnPayBets_3/tfHover"));
                Assert.False(Shown("btnPayBets_1/tfHover"));
                // Slot 5 pays only user 8, so the own view shows no win text there.
                Assert.False(Shown("btnPayBets_5/textCashWin"));
                Assert.Equal(51000L, ClientConfig.UserInfo.CASH_GOLD);
                // The bowl closes again, and the chips on losing door 1 are cleared.
                Assert.True(Frames.Until(() => bowl.localPosition.y == closed));
                Assert.True(Frames.Until(() => Chips(1) == 0));

                Assert.True(Frames.Until(() => Shown("playerManager/players_0/textCashWin")));
                Assert.Equal("+2.000", Text("playerManager/players_0/textCashWin"));
                Assert.Equal("51.000", Text("playerManager/players_0/textCash"));
                // Seat 1 takes its WinLoseCash and CurrentCash from the result's Players list.
                Assert.Equal("-1.500", Text("playerManager/players_1/textCashWin"));
                Assert.Equal("7.500", Text("playerManager/players_1/textCash"));
            }
        }

        [Fact]
        public void ABetOverTheBalanceOffersTheChargingBoxAndOtherRefusalsAlert()
        {
            Frames.Fresh();
            // Both TCC2 replies are refusals, served in order to the two bets.
            string script = "{" + Lobby + Join("", Doors(), Doors()) + @"""TCC2"": [
                { ""reply"": { ""ErrorCode"": 2, ""ErrorMsg"": ""low"", ""TotalBet"": 0, ""CashBet"": 0, ""SlotId"": 0 } },
                { ""reply"": { ""ErrorCode"": 1, ""ErrorMsg"": ""door closed"", ""TotalBet"": 0, ""CashBet"": 0, ""SlotId"": 0 } } ] }";
            using (new ServerProcess(script).UseAsLobby())
            {
                ToTable();
                // ErrorCode 2 brings up the client's own low-balance confirm with a top-up button
                // instead of the server's "low" text.
                Bet(10000, 4);
                Transform confirm = null;
                Assert.True(Frames.Until(() => (confirm = Static.Instance.transform.FindExisting("tfPopups/ConfirmDialog(Clone)")) != null));
                Assert.Equal("Số dư không đủ vui lòng nạp thêm.", Scene.Text(confirm.gameObject, "txtMessage"));
                Assert.Equal("Nạp", Scene.Text(confirm.gameObject, "txtBtnConfirm"));
                // Half a second passes before the confirm button is clicked.
                EngineLoop.RunFor(0.5f);
                Scene.Click(confirm.FindExisting("btnConfirm").gameObject);
                Assert.True(Frames.Until(() => Scene.Find("ChargingBoxInitializer/ChargingBoxPopup") != null));

                // ErrorCode 1 shows the server's ErrorMsg in an alert.
                Bet(10000, 4);
                Assert.True(Frames.Until(() => Static.Instance.transform.FindExisting("tfPopups/AlertDialog(Clone)") != null));
                Assert.Equal("door closed", Scene.Text(Static.Instance.transform.FindExisting("tfPopups/AlertDialog(Clone)").gameObject, "txtMessage"));
                // Refused bets leave the balance, the door label and the chips unchanged.
                Assert.Equal("50.000", Text("playerManager/players_0/textCash"));
                Assert.False(Shown("btnPayBets_4/textCashBet"));
                Assert.Equal(0, Chips(4));
            }
        }
    }
}
