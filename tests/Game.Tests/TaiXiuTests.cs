/*
 * Runs the Tai Xiu table and the richest-man panel end to end against two scripted servers. The
 * lobby answers the splash, play-now and home requests and advertises one tile on the game
 * server's port; the game server answers the table's own requests. Enter starts both servers,
 * walks splash, LoginScene, play now, HomeScene and the tile, and returns a Servers once the game
 * scene is up and a per-test readiness check holds. Tests then send messages from the game server
 * with Push, read the UI through the Scene helpers, and inspect what the client sent with Sent and
 * First, all imported from LoginTests. Disposing the Servers stops both processes and calls
 * LogOut.
 */
using System;
using System.Collections.Generic;
using AppConfig;
using epic.common;
using GameProtocol.BSF;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.LoginTests;

namespace Game.Tests
{
    /// <summary>J39 Tai Xiu table, J51 richest-man panel: from home through the tile's own game server.</summary>
    public class TaiXiuTests
    {
        /// <summary>A lobby and the game server a tile switches to, with the requests each one logs.</summary>
        internal sealed class Servers : IDisposable
        {
            /// <summary>
            /// Enter always sets Game before Lobby. Lobby can still be null if the lobby process
            /// fails to start, and Dispose allows for that.
            /// </summary>
            public ServerProcess Game, Lobby;
            public List<string> GameLog { get { return Game.Requests; } }
            public List<string> LobbyLog { get { return Lobby.Requests; } }
            /// <summary>
            /// Stops the lobby, then the game server, then calls LogOut, so login state does not
            /// carry over into the next test.
            /// </summary>
            public void Dispose() { if (Lobby != null) Lobby.Dispose(); Game.Dispose(); LogOut(); }
        }


        /// <summary>The lobby: play now, one tile (on the game server's port), the home scene's side requests.</summary>
        static string LobbyScript(string gameId, int port, long cash)
        {
            // Json.NET serialises each value that Reply builds. ATH8 lists one game whose Address
            // and Port point at the game server; its Jackpots and Blinds arrays are filled in as
            // well. The 4.0.2 in UDT0 is the same string Enter expects in the tile name
            // gameId_4.0.2.
            return JsonConvert.SerializeObject(new Dictionary<string, object>
            {
                { "UDT0", Reply(new { LatestVersion = "4.0.2", BundleUrl = "bundles", IsEpicCard = 1, GooglePurchase = new int[0] }) },
                { "ATH7", Reply(new { Username = "trial01", Password = "pw1234" }) },
                { "ATH0", Reply(new { UserId = 7, Nickname = "bob", Cash = cash, Session = "s1", Avatar = "", GameId = "" }) },
                { "ATH8", Reply(new { Games = new[] { new { GameID = gameId, Active = true, IsShow = true, Address = "127.0.0.1", Port = port, Jackpots = new[] { 0, 0, 0 }, Blinds = new[] { 100, 1000, 10000 } } } }) },
                { "MSG1", Reply(new { Chats = new int[0] }) }, { "EVN1", Reply(new { Popups = new int[0] }) }, { "MBS1", Reply(new { Dices = new[] { 1, 2, 3 } }) }
            });
        }


        /// <summary>The back button (none when the game leaves by itself) leaves the game once (`leave` on the game server)
        /// and returns home through the lobby.</summary>
        internal static void BackHome(Servers s, GameObject back, string leave)
        {
            // A null back button means the game is expected to leave on its own, as after a
            // refused join.
            if (back != null) Scene.Click(back);
            // The second ATH0 on the lobby (the first came from play now) marks the return through
            // the lobby.
            Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "HomeScene" && Sent(s.LobbyLog, "ATH0").Count == 2));
            // Requires the leave request on the game server's log, then Assert.Single requires
            // exactly one.
            First(s.GameLog, leave);
            Assert.Single(Sent(s.GameLog, leave));
            // Once the client is home, the game server host in ServerConfig must be the empty
            // string.
            Assert.Equal(string.Empty, ServerConfig.GAMESERVER_HOST);
        }

        /// <summary>True when no request of the code run reaches the server within half a second.</summary>
        internal static bool NoneSent(List<string> log, string code) { return !Frames.Until(() => Sent(log, code).Count > 0, 0.5f); }

        /// <summary>Splash, play now, home, the game's tile; the tile's server answers from `game` (ATH0 added). Returns once
        /// `ready` holds; on a failure on the way both servers are stopped.</summary>
        internal static Servers Enter(string gameId, string sceneName, long cash, Dictionary<string, object> game, Func<Servers, bool> ready)
        {
            Frames.Fresh();
            // Unlike the lobby's ATH0, whose GameId is empty, this reply names the game. The cash
            // is the same on both servers.
            game["ATH0"] = Reply(new { UserId = 7, Nickname = "bob", Cash = cash, Session = "s1", Avatar = "", GameId = gameId });
            // The game server starts first because the lobby script needs its port.
            Servers s = new Servers { Game = new ServerProcess(JsonConvert.SerializeObject(game)) };
            // From here on any failure must also stop the game server, so the catch disposes s and
            // rethrows.
            try
            {
                s.Lobby = new ServerProcess(LobbyScript(gameId, s.Game.Port, cash)).UseAsLobby();
                SceneManager.LoadScene(0);
                Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "LoginScene" && Scene.Find("LoginScene/btnPlayNow") != null));
                // A short run of the engine after the play-now button appears, before it is
                // clicked.
                EngineLoop.RunFor(0.2f);
                Scene.Click("LoginScene/btnPlayNow");
                GameObject tile = null;
                // The tile counts only when it exists, is active in the hierarchy and has a Button
                // component.
                Assert.True(Frames.Until(() => (tile = Scene.Find("HomeScene/" + gameId + "_4.0.2")) != null && tile.activeInHierarchy && tile.ExistingComponent<Button>() != null));
                Scene.Click(tile);
                // Requires exactly one ATH0 on the game server, then ready(s). For example,
                // EnterTable waits for seat 1 to show ann and for the clock to have text.
                Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == sceneName && Sent(s.GameLog, "ATH0").Count == 1 && ready(s)));
                return s;
            }
            catch
            {
                s.Dispose();
                throw;
            }
        }


        /// <summary>
        /// Builds a 29-slot door array from (door, amount) pairs, with unnamed doors left at 0.
        /// Doors(0, 15000, 1, 2600) gives 15000 and 2600 in slots 0 and 1. An odd argument count
        /// throws on pairs[i + 1], and a door over 28 throws on the index.
        /// </summary>
        static long[] Doors(params long[] pairs)
        {
            long[] doors = new long[29];
            for (int i = 0; i < pairs.Length; i += 2) doors[pairs[i]] = pairs[i + 1];
            return doors;
        }

        /// <summary>
        /// The player shape shared by table replies and BSF0 join pushes. Pushed with Cash -1 for a
        /// seated player, it empties that player's seat.
        /// </summary>
        internal static object Player(string nickname, long cash, long userId) { return new { Nickname = nickname, Cash = cash, Avatar = "", UserId = userId }; }

        /// <summary>A betting round: ann and cid seated, doors 0 and 1 holding bets (1000 of them mine).</summary>
        static object Betting()
        {
            // GameState 2 with 20 seconds left. CurrentBets holds my 1000 on door 1, and TotalBets
            // holds 15000 on door 0 and 2600 on door 1. J39 reads these back as 15K, 2.6K and 1K.
            return Reply(new { GameState = 2, RemainTime = 20, CurrentBets = Doors(1, 1000), TotalBets = Doors(0, 15000, 1, 2600), Players = new[] { Player("ann", 50000, 11), Player("cid", 90000, 12) }, Dices = new[] { 1, 2, 3 }, OldDices = new[] { 4, 5, 6 } });
        }

        static Servers EnterTable(Dictionary<string, object> game)
        {
            // Ready once seat 1 shows ann and the clock has text, meaning the BSF0 table reply has
            // been applied.
            return Enter("TAI_XIU", "TaiXiuScene", 300000, game, s => Seat(1, "txtUserName") == "ann" && Scene.Text(Find("Background"), "Clock") != "");
        }

        /// <summary>
        /// The default game script: BSF0 answers with the betting round, and BSF1, the leave
        /// request BackHome checks, gets an empty reply. Tests replace or add keys before calling
        /// Enter.
        /// </summary>
        static Dictionary<string, object> Table() { return new Dictionary<string, object> { { "BSF0", Betting() }, { "BSF1", Reply(new { }) } }; }

        static GameObject Find(string path) { return Scene.Find("TaiXiuScene/" + path); }

        /// <summary>
        /// Seat 0 maps to MePlayer and any other seat n to Playern. For example, Seat(2,
        /// "txtMoney") reads Info/bgInfo/txtMoney under Player2.
        /// </summary>
        static string Seat(int seat, string field) { return Scene.Text(Find("Background/Players/" + (seat == 0 ? "MePlayer" : "Player" + seat)), "Info/bgInfo/" + field); }

        /// <summary>The active pop-ups of one kind (e.g. "AlertDialog") over the scene, by their message.</summary>
        internal static List<string> Popups(string kind)
        {
            // Scans the children of tfPopups on the Static instance for active clones named kind +
            // "(Clone)". It returns their txtMessage texts in child order.
            List<string> texts = new List<string>();
            foreach (Transform t in Static.Instance.transform.FindExisting("tfPopups"))
                if (t.name == kind + "(Clone)" && t.gameObject.activeInHierarchy) texts.Add(Scene.Text(t.gameObject, "txtMessage"));
            return texts;
        }

        /// <summary>Clicks a button of the newest active pop-up of one kind, once it has opened.</summary>
        internal static void ClickPopup(string kind, string button)
        {
            // Runs the engine half a second so the pop-up has opened before it is looked up.
            EngineLoop.RunFor(0.5f);
            GameObject popup = null;
            // Later matches overwrite earlier ones, so the last active match in child order is
            // clicked. If none matches, popup stays null and the click throws.
            foreach (Transform t in Static.Instance.transform.FindExisting("tfPopups"))
                if (t.name == kind + "(Clone)" && t.gameObject.activeInHierarchy) popup = t.gameObject;
            Scene.Click(popup.transform.FindExisting(button).gameObject);
        }

        internal static bool ChargingBoxShown()
        {
            // True only when the charging box popup exists and is active in the hierarchy.
            GameObject box = Scene.Find("ChargingBoxInitializer/ChargingBoxPopup");
            return box != null && box.activeInHierarchy;
        }

        /// <summary>The chips under a transform that belong to one player.</summary>
        static int ChipsOf(GameObject holder, string owner)
        {
            int n = 0;
            // Counts direct children that are active and carry a ChipPlayerInfo whose OWNER equals
            // owner. The dealer's chips are counted with owner "".
            foreach (Transform t in holder.transform)
                if (t.gameObject.activeSelf && t.gameObject.ExistingComponent<View.GamePlay.TaiXiu.ChipPlayerInfo>() != null && t.gameObject.ExistingComponent<View.GamePlay.TaiXiu.ChipPlayerInfo>().OWNER == owner) n++;
            return n;
        }

        /// <summary>
        /// The text of one field under DoorBettings_n, such as txtTotal for all bets on the door or
        /// txtMybet for mine.
        /// </summary>
        static string Door(int door, string field) { return Scene.Text(Find("DoorBettings_" + door), field); }

        [Fact]
        public void J39_TheTileSwitchesServerTheTableFillsABetLowersTheBalanceAndLeavingReturnsHome()
        {
            Dictionary<string, object> game = Table();
            // BSF2 both replies and pushes the new state: bob's cash drops to 299000, and door 1's
            // total becomes 3600, which is 2600 plus this 1000 bet.
            game["BSF2"] = new { reply = new { CurrentCash = 299000 }, pushes = new[] { new { CodeRun = "BSF2", fields = new { Nickname = "bob", CurrentCash = 299000, TotalBet = 3600, CashBet = 1000, SlotId = 1 } } } };
            using (Servers s = EnterTable(game))
            {
                // After the tile switch, the client's game port is the game server's port.
                Assert.Equal(s.Game.Port, ServerConfig.GAMESERVER_PORT);
                // Four seats: bob in MePlayer, ann and cid from the table reply, and seat 3 empty.
                Assert.Equal(new[] { "bob", "ann", "cid", "" }, new[] { Seat(0, "txtUserName"), Seat(1, "txtUserName"), Seat(2, "txtUserName"), Seat(3, "txtUserName") });
                // Balances are shown with dot thousands separators and door totals with a K
                // suffix, so 15000 shows as 15K and 2600 as 2.6K.
                Assert.Equal(new[] { "300.000", "50.000", "90.000" }, new[] { Seat(0, "txtMoney"), Seat(1, "txtMoney"), Seat(2, "txtMoney") });
                Assert.Equal(new[] { "15K", "2.6K", "1K" }, new[] { Door(0, "txtTotal"), Door(1, "txtTotal"), Door(1, "txtMybet") });
                Assert.False(Find("Background/tranNoBetting").activeSelf);
                Assert.True(Frames.Until(() => Scene.Text(Find("Background"), "Clock") != ""));
                // RemainTime starts at 20, so the clock may read 18 to 20 by the time it is
                // checked.
                Assert.InRange(int.Parse(Scene.Text(Find("Background"), "Clock")), 18, 20);

                // A click on door 1 with the default chip sends a bet of 1000, as the logged
                // request shows.
                Scene.Click(Find("DoorBettings_1"));
                Assert.True(Frames.Until(() => Seat(0, "txtMoney") == "299.000"));
                JObject bet = First(s.GameLog, "BSF2");
                // Request fields are keyed by the numeric BSF_ParameterCode values written as
                // strings.
                Assert.Equal(new[] { 1L, 1000L }, new[] { (long)bet[((int)BSF_ParameterCode.SlotId).ToString()], (long)bet[((int)BSF_ParameterCode.CashBet).ToString()] });
                // Door 1 now shows 3600 in total and 2000 of mine: the round's 1000 plus this bet.
                Assert.Equal(new[] { "3.6K", "2K" }, new[] { Door(1, "txtTotal"), Door(1, "txtMybet") });
                Assert.Equal(299000, ClientConfig.UserInfo.CASH_GOLD);

                BackHome(s, Find("Header/BtnBack"), "BSF1");
            }
        }
        [Fact]
        public void ARefusedJoinShowsTheMessageAndLeavesTheTable()
        {
            Dictionary<string, object> game = Table();
            // The join is refused with ErrorCode 3, so the table never fills. Readiness therefore
            // only waits for the single BSF0.
            game["BSF0"] = Reply(new { ErrorCode = 3, ErrorMsg = "no entries left" });
            using (Servers s = Enter("TAI_XIU", "TaiXiuScene", 300000, game, g => Sent(g.GameLog, "BSF0").Count == 1))
            {
                // No back click: the refused join alone must take the client home, still sending
                // BSF1 exactly once.
                BackHome(s, null, "BSF1");
                Assert.Contains("no entries left", Popups("AlertDialog"));
            }
        }

        [Fact]
        public void J51_TheRichestManPanelAsksTheTopOfTheGameAndListsThem()
        {
            Dictionary<string, object> game = Table();
            game["SLT4"] = Reply(new { Tops = new[] { new { Nickname = "rich", Blind = 0, WinCash = 9000000, Description = "d", CreateTime = "c" }, new { Nickname = "ann", Blind = 0, WinCash = 500000, Description = "d", CreateTime = "c" } } });
            using (Servers s = EnterTable(game))
            {
                // The richest-man button must send SLT4 carrying the table's game id.
                Scene.Click(Find("Header/BtnVinhDanh"));
                GameObject list = null;
                Assert.True(Frames.Until(() => (list = Find("PanelFeatures/PanelRichestMan/Popup/Background/Content/ScrollView/Content")) != null && list.transform.childCount == 2));
                // The game id travels under SLT_ParameterCode.GameId.
                Assert.Equal("TAI_XIU", (string)First(s.GameLog, "SLT4")[((int)GameProtocol.SLT.SLT_ParameterCode.GameId).ToString()]);
                // Rows follow the reply's order, and a WinCash of 9000000 shows as 9.000.000.
                Assert.Equal(new[] { "rich", "9.000.000", "ann" }, new[] { Scene.Text(list.transform.GetChild(0).gameObject, "txtAccount"), Scene.Text(list.transform.GetChild(0).gameObject, "txtWin"), Scene.Text(list.transform.GetChild(1).gameObject, "txtAccount") });
            }
        }

        [Fact]
        public void JoinsTakeTheLowestFreeSeatALeaveFreesItAndAKnownPlayerKeepsHisSeat()
        {
            using (Servers s = EnterTable(Table()))
            {
                // With ann in seat 1 and cid in seat 2, dan takes seat 3, the lowest free one.
                Push(s.Game, "BSF0", new { Player = Player("dan", 70000, 13) });
                Assert.True(Frames.Until(() => Seat(3, "txtUserName") == "dan"));
                // Cash -1 for ann empties her seat: Player1's Info is hidden and her name is
                // cleared.
                Push(s.Game, "BSF0", new { Player = Player("ann", -1, 11) });
                Assert.True(Frames.Until(() => !Find("Background/Players/Player1/Info").activeSelf));
                Assert.Equal("", Seat(1, "txtUserName"));
                // cid is already seated, so he stays in seat 2 with his new balance, while eve
                // takes the freed seat 1.
                Push(s.Game, "BSF0", new { Player = Player("cid", 95000, 12) });
                Push(s.Game, "BSF0", new { Player = Player("eve", 10000, 14) });
                Assert.True(Frames.Until(() => Seat(1, "txtUserName") == "eve"));
                // Seat 4 must stay empty. The ?? "" lets a null text compare as empty.
                Assert.Equal(new[] { "cid", "95.000", "" }, new[] { Seat(2, "txtUserName"), Seat(2, "txtMoney"), Seat(4, "txtUserName") ?? "" });
            }
        }

        [Fact]
        public void AnothersBetChatAndEmoteShowAtHisSeatAndChatFromStrangersIsDropped()
        {
            using (Servers s = EnterTable(Table()))
            {
                // cid's bet on door 0 sets the door total from TotalBet, updates his seat balance,
                // and puts one of his chips on the door.
                Push(s.Game, "BSF2", new { Nickname = "cid", CurrentCash = 85000, TotalBet = 20000, CashBet = 5000, SlotId = 0 });
                Assert.True(Frames.Until(() => Door(0, "txtTotal") == "20K"));
                Assert.Equal("85.000", Seat(2, "txtMoney"));
                Assert.Equal(1, ChipsOf(Find("DoorBettings_0"), "cid"));
                // zed is not seated, so his chat is dropped, while cid's chat shows in Player2's
                // bubble.
                Push(s.Game, "CHD9", new { Nickname = "zed", Message = "spam" });
                Push(s.Game, "CHD9", new { Nickname = "cid", Message = "hello" });
                Assert.True(Frames.Until(() => Scene.Text(Find("Background/Players/Player2"), "Chat/Text") == "hello"));
                Assert.True(Find("Background/Players/Player2/Chat").activeSelf);
                Assert.NotEqual("spam", Scene.Text(Find("Background/Players/MePlayer"), "Chat/Text") ?? "");
                // An emote from user 12 (cid) to user 11 (ann) spawns a beer effect under
                // tfEffects.
                Push(s.Game, "BSF10", new { FromID = 12, ToID = 11, Action = "beer" });
                Assert.True(Frames.Until(() => Find("tfEffects/beer(Clone)") != null));
            }
        }

        [Fact]
        public void ARoundClosesBettingOpensTheDiceAndPaysTheWinnersBeforeTheBalances()
        {
            using (Servers s = EnterTable(Table()))
            {
                // GameState 1 leaves the no-betting cover off. The chat that follows is a marker:
                // once it shows, this BSF5 has been handled.
                Push(s.Game, "BSF5", new { GameState = 1, RemainTime = 0 });
                Push(s.Game, "CHD9", new { Nickname = "cid", Message = "after" });
                Assert.True(Frames.Until(() => Scene.Text(Find("Background/Players/Player2"), "Chat/Text") == "after"));
                Assert.False(Find("Background/tranNoBetting").activeSelf);

                // GameState 3 closes betting and shows tranNoBetting.
                Push(s.Game, "BSF5", new { GameState = 3, RemainTime = 0 });
                Assert.True(Frames.Until(() => Find("Background/tranNoBetting").activeSelf));
                // Dice 6, 5, 4 set both the results and dices images; only the first die's sprite
                // is checked.
                Push(s.Game, "BSF4", new { Dices = new[] { 6, 5, 4 } });
                Assert.True(Frames.Until(() => Find("results_0").ExistingComponent<Image>().sprite.name == "sprDices_6"));
                Assert.Equal("sprDices_6", Find("dices_0").ExistingComponent<Image>().sprite.name);

                // Door 0 loses and door 1 pays bob 2000. The new balances are 301000 for bob and
                // 49000 for ann.
                Push(s.Game, "BSF3", new
                {
                    LoseSlots = new[] { 0 }, WinSlots = new[] { 1 },
                    MoneyPaySlots = new[] { new { SlotId = 1, TotalPayMoney = 2000, Players = new[] { new { Nickname = "bob", WinLoseCash = 2000 } } } },
                    Players = new[] { new { Nickname = "bob", CurrentCash = 301000, Avatar = "", WinLoseCash = 2000 }, new { Nickname = "ann", CurrentCash = 49000, Avatar = "", WinLoseCash = -1000 } }
                });
                // Payout chips go to the dealer and then to bob before any balance changes. Bob's
                // seat still reads 300.000 after his chips arrive and only then 301.000.
                Assert.True(Frames.Until(() => ChipsOf(Find("Background/Dealer"), "") > 0));
                Assert.True(Frames.Until(() => ChipsOf(Find("Background/Players/MePlayer"), "bob") > 0));
                Assert.Equal("300.000", Seat(0, "txtMoney"));
                Assert.True(Frames.Until(() => Seat(0, "txtMoney") == "301.000"));
                Assert.Equal(new[] { "+2.000", "49.000" }, new[] { Scene.Text(Find("Background/Players/MePlayer"), "txtFly"), Seat(1, "txtMoney") });
                Assert.Equal(301000, ClientConfig.UserInfo.CASH_GOLD);
                // Door totals are cleared once the round is paid.
                Assert.True(string.IsNullOrEmpty(Door(1, "txtTotal")));
            }
        }

        [Fact]
        public void PushesWhileTheTableInfoIsInFlightAreDropped()
        {
            Dictionary<string, object> game = Table();
            // noreply leaves the join unanswered, so the table info stays in flight.
            game["BSF0"] = new { noreply = true };
            using (Servers s = Enter("TAI_XIU", "TaiXiuScene", 300000, game, g => Sent(g.GameLog, "BSF0").Count == 1))
            {
                Push(s.Game, "BSF0", new { Player = Player("dan", 70000, 13) });
                Push(s.Game, "BSF5", new { GameState = 2, RemainTime = 15 });
                // The ACC5 alert is a marker: once it shows, the BSF0 and BSF5 pushes before it
                // have been processed and must have changed nothing.
                Push(s.Game, "ACC5", new { Cash = 300000, Message = "marker" });
                Assert.True(Frames.Until(() => Popups("AlertDialog").Contains("marker")));
                Assert.True(string.IsNullOrEmpty(Seat(1, "txtUserName")));
                Assert.True(Find("Background/tranNoBetting").activeSelf);
                Assert.True(string.IsNullOrEmpty(Scene.Text(Find("Background"), "Clock")));
            }
        }

        [Fact]
        public void ABetOverTheBalanceOrRefusedForCashOffersTheChargingBoxOtherRefusalsShowTheMessage()
        {
            Dictionary<string, object> game = Table();
            // A list of replies, used in order by the two bets: first ErrorCode 2 with no message,
            // then ErrorCode 1 with door closed.
            game["BSF2"] = new[] { Reply(new { ErrorCode = 2, ErrorMsg = "" }), Reply(new { ErrorCode = 1, ErrorMsg = "door closed" }) };
            using (Servers s = EnterTable(game))
            {
                // The chips_6 bet is refused locally: the confirm pop-up opens and no BSF2 is
                // sent.
                Scene.Click(Find("Background/Chips/chips_6"));
                Scene.Click(Find("DoorBettings_2"));
                Assert.True(Frames.Until(() => Popups("ConfirmDialog").Count == 1));
                Assert.True(NoneSent(s.GameLog, "BSF2"));
                // Confirming opens the charging box.
                ClickPopup("ConfirmDialog", "btnConfirm");
                Assert.True(Frames.Until(ChargingBoxShown));

                // The chips_0 bet is sent, and the server's ErrorCode 2 also brings up the confirm
                // pop-up.
                Scene.Click(Find("Background/Chips/chips_0"));
                Scene.Click(Find("DoorBettings_2"));
                Assert.True(Frames.Until(() => Popups("ConfirmDialog").Count == 1 && Sent(s.GameLog, "BSF2").Count == 1));
                // The next bet gets ErrorCode 1, and its message shows as an alert instead.
                Scene.Click(Find("DoorBettings_2"));
                Assert.True(Frames.Until(() => Popups("AlertDialog").Contains("door closed")));
            }
        }

        [Fact]
        public void AnAllInAmountTypedIntoTheInputIsSentOnReturnClampedToTheBalance()
        {
            using (Servers s = EnterTable(Table()))
            {
                // chips_7 opens the amount input on the door instead of betting.
                Scene.Click(Find("Background/Chips/chips_7"));
                Scene.Click(Find("DoorBettings_2"));
                InputField input = Find("inputMoney").ExistingComponent<InputField>();
                Assert.True(input.gameObject.activeInHierarchy);
                input.Select();
                // 500000 is typed, above the 300000 balance. Only deactivating the field sends
                // nothing.
                input.text = "500000";
                input.DeactivateInputField();
                Assert.True(NoneSent(s.GameLog, "BSF2"));
                // Return sends the bet on door 2 clamped to 300000 and hides the input.
                Input.PressKey(KeyCode.Return);
                JObject bet = First(s.GameLog, "BSF2");
                Assert.Equal(new[] { 2L, 300000L }, new[] { (long)bet[((int)BSF_ParameterCode.SlotId).ToString()], (long)bet[((int)BSF_ParameterCode.CashBet).ToString()] });
                Assert.False(input.gameObject.activeInHierarchy);
            }
        }

        [Fact]
        public void ACashPushUpdatesMySeatAndALoginElsewhereSendsMeToLogin()
        {
            using (Servers s = EnterTable(Table()))
            {
                // ACC5 sets both the seat balance and CASH_GOLD to the pushed cash and shows its
                // message as an alert.
                Push(s.Game, "ACC5", new { Cash = 400000, Message = "you got cash" });
                Assert.True(Frames.Until(() => Seat(0, "txtMoney") == "400.000"));
                Assert.Equal(400000, ClientConfig.UserInfo.CASH_GOLD);
                Assert.Contains("you got cash", Popups("AlertDialog"));
                // An ATH0 pushed by the game server sends the client to LoginScene with the
                // message shown and clears IS_LOGGED_IN.
                Push(s.Game, "ATH0", new { Message = "logged in elsewhere" });
                Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "LoginScene" && Popups("AlertDialog").Contains("logged in elsewhere")));
                Assert.False(ClientConfig.UserInfo.IS_LOGGED_IN);
            }
        }

        [Fact]
        public void AReconnectLogsInAgainOnTheGameServerAndRebuildsTheTable()
        {
            Dictionary<string, object> game = Table();
            // The second BSF0 reply serves the rejoin: only cid, now in seat 1, a door 1 total of
            // 7000, and no bets of mine.
            game["BSF0"] = new[] { Betting(), Reply(new { GameState = 2, RemainTime = 15, CurrentBets = Doors(), TotalBets = Doors(1, 7000), Players = new[] { Player("cid", 84000, 12) }, Dices = new[] { 1, 2, 3 }, OldDices = new[] { 4, 5, 6 } }) };
            using (Servers s = EnterTable(game))
            {
                // The drop command cuts the connection. Up to 20 seconds are allowed for the
                // second ATH0 and the rebuilt table.
                s.Game.Command("drop");
                Assert.True(Frames.Until(() => Seat(1, "txtUserName") == "cid" && Door(1, "txtTotal") == "7K" && Sent(s.GameLog, "ATH0").Count == 2, 20f));
                // Door 0's total is empty because Doors(1, 7000) leaves it at 0.
                Assert.Equal(new[] { "84.000", "" }, new[] { Seat(1, "txtMoney"), Door(0, "txtTotal") ?? "" });
                Assert.True(string.IsNullOrEmpty(Door(1, "txtMybet")));
            }
        }

        [Fact]
        public void TheHistoriesListPastDiceAndMyBetsByDoor()
        {
            Dictionary<string, object> game = Table();
            // CHD7 lists past rounds and CHD8 my bets. Each CashBets entry is a door, a dash and
            // an amount.
            game["CHD7"] = Reply(new { Histories = new[] { new { GameSession = 101, WinSlots = new[] { 1, 10 }, Dices = new[] { 6, 5, 4 }, CreateTime = "t1" } } });
            game["CHD8"] = Reply(new { Histories = new[] { new { GameSession = 101, Dices = new[] { 6, 5, 4 }, WinCash = 2000, CashBets = new[] { "1-1000", "0-500" }, CreateTime = "t1" } } });
            using (Servers s = EnterTable(game))
            {
                // Clicking the result area opens the dice history grid.
                Scene.Click(Find("Background/Result/Bg"));
                GameObject row = null;
                Assert.True(Frames.Until(() => (row = Find("PanelFeatures/PanelHistory/Background/Grid/startupPools_1.prefab(Clone)")) != null));
                Assert.Equal("sprDices_6", row.transform.FindExisting("sprDices_0").gameObject.ExistingComponent<Image>().sprite.name);

                Scene.Click(Find("Header/BtnHistory"));
                Assert.True(Frames.Until(() => (row = Find("PanelFeatures/PanelHistoryBetting/Popup/background/ScrollView/Viewport/Content/startupPools_2.prefab(Clone)")) != null));
                // Session 101 shows as #101, and the round's two WinSlots fill the two door
                // labels.
                Assert.Equal(new[] { "#101", "Tài", "Tổng 4" }, new[] { Scene.Text(row, "txtSession"), Scene.Text(row, "txtDoorWin_0"), Scene.Text(row, "txtDoorWin_1") });
                Scene.Click(Find("PanelFeatures/PanelHistoryBetting/Popup/background/btnDetail"));
                Assert.True(Frames.Until(() => (row = Find("PanelFeatures/PanelHistoryBetting/Popup/PopupDetail/Popup/background/ScrollView/Viewport/Content/startupPools_8.prefab(Clone)")) != null));
                // 1-1000 shows as Tài 1000 and 0-500 as Xỉu 500, so door 1 is labelled Tài and
                // door 0 Xỉu.
                Assert.Equal(new[] { "#101", "2.000", "Tài", "1000", "Xỉu", "500" }, new[] { Scene.Text(row, "txtSession"), Scene.Text(row, "txtResult"), Scene.Text(row, "txtDoor_0"), Scene.Text(row, "txtMoneyBet_0"), Scene.Text(row, "txtDoor_1"), Scene.Text(row, "txtMoneyBet_1") });
            }
        }
    }
}
