/*
 * Tests the slot game's room lobby and machine through the UI against scripted servers. Scripts
 * are JSON put together from strings: Lobby first, then User's ATH0 reply, then each test's own
 * codes, such as SLF0 for rooms, SLF2 for spins built by Spin, and SLF4 for seated players. A code
 * given an array of replies answers successive requests in turn. ToMachine goes from home through
 * the room lobby into a room. Assertions then check scene texts, sprites and button states, plus
 * requests recorded under numeric keys. Dispose logs out after each test.
 */
using System;
using System.Collections.Generic;
using AppConfig;
using BrareVo.Pokemon;
using epic.common;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using View.GamePlay.Slot;
using Xunit;
using static Game.Tests.LoginTests;

namespace Game.Tests
{
    /// <summary>J41, J42, J50: the Pokemon slot's room lobby, the machine (spins, lines, free spins, bonus, big wins,
    /// demo room, pop-ups, emotes, chat) and the honours pop-ups.</summary>
    public class PokemonTests : IDisposable
    {
        /// <summary>
        /// The opening of every script, followed directly by User and the test's own entries.
        /// </summary>
        const string Lobby = Udt0 + PlayNow;
        /// <summary>
        /// The rooms' blinds; the second room's 1000 is the bet shown after btnLv2.
        /// </summary>
        const string Rooms = @"""Blinds"": [100, 1000, 10000], ";
        /// <summary>
        /// An SLT4 honours reply with four rows. The first row has the largest win, and the popups
        /// show the rows from child 1 on, ranked 1 to 4.
        /// </summary>
        const string Tops = @"""SLT4"": { ""reply"": { ""Tops"": [ { ""Nickname"": ""misty"", ""Blind"": 10000, ""WinCash"": 98765432, ""Description"": """", ""CreateTime"": ""d1"" },
            { ""Nickname"": ""brock"", ""Blind"": 100, ""WinCash"": 5000, ""Description"": """", ""CreateTime"": ""d2"" },
            { ""Nickname"": ""ash"", ""Blind"": 100, ""WinCash"": 4000, ""Description"": """", ""CreateTime"": ""d3"" },
            { ""Nickname"": ""gary"", ""Blind"": 100, ""WinCash"": 3000, ""Description"": """", ""CreateTime"": ""d4"" } ] } }";

        /// <summary>
        /// xUnit disposes each test's instance, so every test ends logged out.
        /// </summary>
        public void Dispose() { LogOut(); }

        /// <summary>
        /// gameId names the game the user is placed in; the result ends with ", " so the next entry
        /// can follow directly.
        /// </summary>
        static string User(long cash, string gameId) { return @"""ATH0"": { ""reply"": { ""UserId"": 7, ""Nickname"": ""bob"", ""Cash"": " + cash + @", ""Session"": ""s1"", ""GameId"": """ + gameId + @""" } }, "; }

        /// <summary>An SLF2 reply: icon 4 on the top row of reels 1-3 (line 2), the win paid on line 2 and the new balance.</summary>
        static string Spin(long win, long cash, string extra = "")
        {
            // The inner arrays are reels 0 to 4, each listed top to bottom, so icon 4 is on the
            // top row of the first three reels. extra goes after the default fields with a leading
            // comma and repeats a field such as FreeSpin, BigType or Bonus with a new value.
            return @"{ ""reply"": { ""MainSlots"": [[4,4,1],[4,5,6],[4,2,3],[5,6,7],[6,7,3]], ""WinLines"": [ { ""Index"": 2, ""WinCash"": " + win + @", ""Icon"": 4 } ],
                ""WinCash"": " + win + @", ""CurrentCash"": " + cash + @", ""Bonus"": [], ""BigType"": 0, ""FreeSpin"": 0, ""IconBigwin"": 0 " + extra + " } }";
        }

        static GameObject Obj(string path) { return Scene.Find(path); }

        /// <summary>
        /// Returns null instead of failing when the object is missing, so it can be polled before
        /// the scene has loaded.
        /// </summary>
        static string Text(string path) { GameObject go = Scene.Find(path); return go == null ? null : go.ExistingComponent<Text>().text; }

        /// <summary>
        /// Uses activeInHierarchy, so an object under a hidden parent counts as not shown.
        /// </summary>
        static bool Shown(string path) { GameObject go = Scene.Find(path); return go != null && go.activeInHierarchy; }

        static bool Interactable(string path) { return Scene.Find(path).ExistingComponent<Button>().interactable; }

        /// <summary>
        /// Returns null when the Image has no sprite.
        /// </summary>
        static string Sprite(string path) { Image i = Scene.Find(path).ExistingComponent<Image>(); return i.sprite == null ? null : i.sprite.name; }


        /// <summary>
        /// Key 21 of a recorded SLF2 holds the selected lines as a Base64 string; decoding it gives
        /// one byte per line number.
        /// </summary>
        static byte[] Lines(JObject slf2) { return Convert.FromBase64String((string)slf2["21"]); }


        /// <summary>Home on one server, the room lobby loaded, then a room chosen by its button; true once the machine shows the balance.</summary>
        static void ToMachine(string room, string balance)
        {
            // Logs in and reaches home, then loads the room lobby scene directly rather than
            // through the home tile.
            ToHome();
            SceneManager.LoadScene("PokemonLobbyScene");
            Assert.True(Frames.Until(() => Scene.Find("PokemonLobbyScene/" + room) != null));
            // 0.2 s of frames run between the room button appearing and the click on it.
            EngineLoop.RunFor(0.2f);
            Scene.Click("PokemonLobbyScene/" + room);
            // The room counts as entered only when the machine scene is active and shows the
            // expected balance.
            Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "PokemonScene" && Text("PokemonScene/textSoDu") == balance));
        }

        [Fact]
        public void TheSlotTileOpensTheRoomLobbyWhosePolledJackpotsLeadToARoomAndBackHome()
        {
            Frames.Fresh();
            // The slot server's script. Its three SLF0 replies answer successive lobby polls, and
            // the third raises each jackpot by 100, for example 1234500 to 1234600. SLF4 seats no
            // one.
            string game = "{" + User(50000, "SLOT5") + @"""SLF0"": [ { ""reply"": { " + Rooms + @"""Jackpot"": [1234500, 12345000, 123450000] } },
                { ""reply"": { " + Rooms + @"""Jackpot"": [1234500, 12345000, 123450000] } }, { ""reply"": { " + Rooms + @"""Jackpot"": [1234600, 12345100, 123450100] } } ], ""SLF4"": { ""reply"": { ""Players"": [] } } }";
            // The slot server starts first so that its port can go into the lobby's ATH8 game
            // list.
            using (ServerProcess slot = new ServerProcess(game))
            using (new ServerProcess("{" + Lobby + User(50000, "") + @"""ATH8"": { ""reply"": { ""Games"": [ { ""GameID"": ""SLOT5"", ""Active"": true, ""IsShow"": true,
                    ""Address"": ""127.0.0.1"", ""Port"": " + slot.Port + @", ""Jackpots"": [], ""Blinds"": [] } ] } } }").UseAsLobby())
            {
                ToHome();
                // The tile becomes active once the ATH8 game list is shown.
                Assert.True(Frames.Until(() => Scene.Find("HomeScene/SLOT5_4.0.2").activeSelf));
                Scene.Click("HomeScene/SLOT5_4.0.2");
                // The third room's 123450000 shows with dots once the lobby has reached the slot
                // server; the longer limit of 20 covers that connection.
                Assert.True(Frames.Until(() => Text("PokemonLobbyScene/tfItems_2/TextJackpot") == "123.450.000", 20));
                // Entering the lobby set the configured game-server port to the one given in ATH8.
                Assert.Equal(slot.Port, ServerConfig.GAMESERVER_PORT);
                Assert.Equal("1.234.500", Text("PokemonLobbyScene/tfItems_0/TextJackpot"));
                Assert.Equal("50.000", Text("PokemonLobbyScene/textSoDu"));
                // 1.234.600 appears only with the third SLF0 reply, so the lobby must keep
                // polling.
                Assert.True(Frames.Until(() => Text("PokemonLobbyScene/tfItems_0/TextJackpot") == "1.234.600"));

                Scene.Click("PokemonLobbyScene/btnLv2");
                // Room 2's blind is 1000, and all twenty lines are selected by default, so the
                // total bet reads 1000 × 20 = 20.000. One SLF4 is sent on entering the room.
                Assert.True(Frames.Until(() => Text("PokemonScene/textTotalBet") == "20.000" && Sent(slot, "SLF4").Count == 1));
                Assert.Equal("1.000", Text("PokemonScene/textBet"));
                Scene.Click("PokemonScene/btnBack");
                Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "PokemonLobbyScene" && Scene.Find("PokemonLobbyScene/btnBack") != null));
                // Going back from the machine sends a single SLF6.
                Assert.True(Frames.Until(() => Sent(slot, "SLF6").Count == 1));
                // Frames run briefly before the lobby's back button is clicked.
                EngineLoop.RunFor(0.2f);
                Scene.Click("PokemonLobbyScene/btnBack");
                Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "HomeScene" && Scene.Find("HomeScene/textUserCash") != null));
            }
        }

        [Fact]
        public void TheRoomLobbyTakesACashPushAndAKickReturnsToLogin()
        {
            Frames.Fresh();
            // The room lobby here gets its SLF0 from the lobby server itself.
            using (ServerProcess server = new ServerProcess("{" + Lobby + User(50000, "") + @"""SLF0"": { ""reply"": { " + Rooms + @"""Jackpot"": [1, 2, 3] } } }").UseAsLobby())
            {
                ToHome();
                SceneManager.LoadScene("PokemonLobbyScene");
                Assert.True(Frames.Until(() => Text("PokemonLobbyScene/textSoDu") == "50.000"));
                // An ACC5 push with Cash and Message updates the shown balance and CASH_GOLD to
                // 70000 and puts the message in DialogEx's notification.
                server.Command(@"push ACC5 { ""Cash"": 70000, ""Message"": ""you got 20.000"" }");
                Assert.True(Frames.Until(() => Text("PokemonLobbyScene/textSoDu") == "70.000"));
                Assert.Equal(70000L, ClientConfig.UserInfo.CASH_GOLD);
                Assert.Equal("you got 20.000", Text("DialogEx/txtNotification"));

                // An ATH0 push with a message sends the user back to the login scene, shows the
                // message as an alert and logs them out.
                server.Command(@"push ATH0 { ""Message"": ""logged in elsewhere"" }");
                Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "LoginScene" && LoginTests.LastAlert() == "logged in elsewhere"));
                Assert.False(ClientConfig.UserInfo.IS_LOGGED_IN);
            }
        }

        [Fact]
        public void ASpinSendsTheBlindAndLinesLaysOutTheReelsAndPaysTheWinningLine()
        {
            Frames.Fresh();
            // Two seated players, a jackpot whose IconEvent x4 should light the x4 event image,
            // and one winning spin paying 400.
            string script = "{" + Lobby + User(50000, "") + @"""SLF4"": { ""reply"": { ""Players"": [ { ""UserId"": 8, ""Nickname"": ""misty"", ""Cash"": 900, ""Avatar"": """" },
                    { ""UserId"": 9, ""Nickname"": ""brock"", ""Cash"": 800, ""Avatar"": """" } ] } },
                ""JKP0"": { ""reply"": { ""Jackpot"": 7654321, ""IconEvent"": ""x4"" } }, ""SLF2"": " + Spin(400, 48400) + " }";
            using (ServerProcess server = new ServerProcess(script).UseAsLobby())
            {
                ToMachine("btnLv1", "50.000");
                PlayersManager seats = Obj("PokemonScene/playersManager").ExistingComponent<PlayersManager>();
                // Waiting for the second listed player ensures the whole SLF4 list has been
                // applied.
                Assert.True(Frames.Until(() => seats.FindPlayerWithUserId(9) != null));
                // The first listed player takes seat players_1, and the pushed third player below
                // takes players_3.
                Assert.Equal("players_1", seats.FindPlayerWithUserId(8).name);
                server.Command(@"push SLF4 { ""Player"": { ""UserId"": 10, ""Nickname"": ""ash"", ""Cash"": 700, ""Avatar"": """" } }");
                Assert.True(Frames.Until(() => seats.FindPlayerWithUserId(10) != null));
                Assert.Equal("players_3", seats.FindPlayerWithUserId(10).name);
                Assert.True(Frames.Until(() => Text("PokemonScene/textJackpot") == "7.654.321"));
                Assert.True(Shown("PokemonScene/imgEventX4"));
                // Jackpot requests carry the game id SLOT5 under key 11 and the room blind 100
                // under key 10.
                Assert.True(Frames.Until(() => Sent(server, "JKP0").Exists(m => (string)m["11"] == "SLOT5" && (int)m["10"] == 100)));

                Scene.Click("PokemonScene/btnSpin");
                // Spin locks right after the click, before any reply arrives.
                Assert.False(Interactable("PokemonScene/btnSpin"));
                Assert.True(Frames.Until(() => Shown("PokemonScene/tfLines/Line2")));
                JObject slf2 = Sent(server, "SLF2")[0];
                Assert.Equal(100, (int)slf2["10"]);
                // No line selection was made, so all twenty lines, 1 to 20, go out with the blind
                // 100.
                Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20 }, Lines(slf2));
                // The sprite index is the icon minus one, with imgResult1 to imgResult3 running
                // top to bottom. Reel 0 is [4,4,1], so its top is sprResultsLv1_3 and its bottom
                // sprResultsLv1_0. Reel 4 ends in 3, which gives sprResultsLv1_2.
                Assert.Equal("sprResultsLv1_3", Sprite("PokemonScene/columns_0/imgResult1"));
                Assert.Equal("sprResultsLv1_0", Sprite("PokemonScene/columns_0/imgResult3"));
                Assert.Equal("sprResultsLv1_2", Sprite("PokemonScene/columns_4/imgResult3"));
                // The win of 400 and the balance of 48400 are taken from the reply.
                Assert.True(Frames.Until(() => Text("PokemonScene/textWinNow") == "400" && Text("PokemonScene/textSoDu") == "48.400"));
                Assert.Equal(48400L, ClientConfig.UserInfo.CASH_GOLD);
                Assert.True(Frames.Until(() => Interactable("PokemonScene/btnSpin")));
                // One click sends exactly one spin request.
                Assert.Single(Sent(server, "SLF2"));
            }
        }

        [Fact]
        public void TheSelectedLinesReachTheSpinRequestAndSetTheStake()
        {
            Frames.Fresh();
            using (ServerProcess server = new ServerProcess("{" + Lobby + User(50000, "") + @"""SLF2"": " + Spin(0, 48900) + " }").UseAsLobby())
            {
                ToMachine("btnLv1", "50.000");
                Scene.Click("PokemonScene/btnLines");
                // After btnBoChon the line count reads 0 and Close is disabled, so the popup
                // cannot be left with no lines.
                Scene.Click("PokemonScene/popupSelectLines/btnBoChon");
                Assert.False(Interactable("PokemonScene/popupSelectLines/btnClose"));
                Assert.Equal("0", Text("PokemonScene/btnLines/Text"));
                // btnDongChan and the first grid button together give the eleven lines that the
                // request below carries.
                Scene.Click("PokemonScene/popupSelectLines/btnDongChan");
                Scene.Click(Obj("PokemonScene/popupSelectLines/tfGridBtns").transform.GetChild(0).gameObject);
                Assert.True(Interactable("PokemonScene/popupSelectLines/btnClose"));
                Scene.Click("PokemonScene/popupSelectLines/btnClose");
                Assert.Equal("11", Text("PokemonScene/btnLines/Text"));
                // The total bet is the blind times the line count: 100 × 11 = 1.100.
                Assert.Equal("1.100", Text("PokemonScene/textTotalBet"));

                Scene.Click("PokemonScene/btnSpin");
                Assert.True(Frames.Until(() => Sent(server, "SLF2").Count == 1));
                Assert.Equal(new byte[] { 1, 2, 4, 6, 8, 10, 12, 14, 16, 18, 20 }, Lines(Sent(server, "SLF2")[0]));
                Assert.True(Frames.Until(() => Text("PokemonScene/textSoDu") == "48.900"));
            }
        }

        [Fact]
        public void ASpinOverTheBalanceOffersChargingAndAServerRefusalTakesNothing()
        {
            Frames.Fresh();
            // 1500 gold is below the default total bet of 100 × 20 = 2000, so the first spin is
            // refused on the client.
            string script = "{" + Lobby + User(1500, "") + @"""SLF2"": { ""reply"": { ""ErrorCode"": 3, ""ErrorMsg"": ""table closed"" } } }";
            using (ServerProcess server = new ServerProcess(script).UseAsLobby())
            {
                ToMachine("btnLv1", "1.500");
                Scene.Click("PokemonScene/btnSpin");
                // The top-up confirm dialog is cloned under Static's popup container, outside the
                // machine scene.
                Transform confirm = Static.Instance.transform.FindExisting("tfPopups/ConfirmDialog(Clone)");
                Assert.Equal("Số dư không đủ, vui lòng nạp thêm.", Scene.Text(confirm.gameObject, "txtMessage"));
                // The refused spin leaves the button usable.
                Assert.True(Interactable("PokemonScene/btnSpin"));
                EngineLoop.RunFor(0.5f);
                Scene.Click(confirm.FindExisting("btnConfirm").gameObject);
                // Confirming the dialog opens the charging box.
                Assert.True(Frames.Until(() => Scene.Find("ChargingBoxInitializer/ChargingBoxPopup") != null));

                Scene.Click("PokemonScene/btnLines");
                Scene.Click("PokemonScene/popupSelectLines/btnDongLe");
                Scene.Click("PokemonScene/popupSelectLines/btnClose");
                // After the selection change the spin does reach the server, so the new total bet
                // fits within 1500; the server then refuses it with its own message.
                Scene.Click("PokemonScene/btnSpin");
                Assert.True(Frames.Until(() => LoginTests.LastAlert() == "table closed"));
                Assert.Single(Sent(server, "SLF2"));
                Assert.True(Interactable("PokemonScene/btnSpin"));
                // A refused spin takes nothing, so the balance stays 1500 both in config and on
                // screen.
                Assert.Equal(1500L, ClientConfig.UserInfo.CASH_GOLD);
                Assert.Equal("1.500", Text("PokemonScene/textSoDu"));
            }
        }

        [Fact]
        public void TheDemoRoomSpinsLocallyOnItsOwnCashAndLeavesTheRealBalance()
        {
            Frames.Fresh();
            string script = "{" + Lobby + User(50000, "") + @"""JKP0"": { ""reply"": { ""Jackpot"": 7654321, ""IconEvent"": """" } } }";
            using (ServerProcess server = new ServerProcess(script).UseAsLobby())
            {
                // The demo room starts with its own 500.000 balance and a 200.000 total bet.
                ToMachine("btnChoiThu", "500.000");
                Assert.Equal("200.000", Text("PokemonScene/textTotalBet"));
                // The demo jackpot shows 50.000.000 in place of the server's 7654321, even though
                // JKP0 was still sent.
                Assert.True(Frames.Until(() => Sent(server, "JKP0").Count > 0 && Text("PokemonScene/textJackpot") == "50.000.000"));
                Scene.Click("PokemonScene/btnSpin");
                // One demo spin takes the 200.000 stake (500.000 − 200.000 = 300.000) and raises
                // the demo jackpot by 10.000.
                Assert.True(Frames.Until(() => Text("PokemonScene/textSoDu") == "300.000" && Text("PokemonScene/textJackpot") == "50.010.000"));
                // The longer limit of 40 lets the demo spin's effects play out.
                Assert.True(Frames.Until(() => Interactable("PokemonScene/btnSpin"), 40));
                // The spin ran locally: no SLF2 was sent and the real CASH_GOLD is untouched.
                Assert.Empty(Sent(server, "SLF2"));
                Assert.Equal(50000L, ClientConfig.UserInfo.CASH_GOLD);

                Scene.Click("PokemonScene/btnLines");
                // Line selection is refused in the demo room with an alert.
                Assert.Equal("Chức năng này không có trong chế độ chơi thử.", LoginTests.LastAlert());
                EngineLoop.RunFor(0.5f);
                // The line popup's container still has scale x 0 after half a second, so it never
                // opened.
                Assert.Equal(0f, Obj("PokemonScene/popupSelectLines/container").transform.localScale.x);
            }
        }

        [Fact]
        public void FreeSpinsRunByThemselvesWithoutTheStakeThenStop()
        {
            Frames.Fresh();
            // Four SLF2 replies. The first grants FreeSpin 2, the next two are the free spins (the
            // second of them pays 500), and the fourth must never be requested.
            string script = "{" + Lobby + User(50000, "") + @"""SLF2"": [ " + Spin(0, 48000, @", ""FreeSpin"": 2") + ", " + Spin(0, 48000) + ", " + Spin(500, 48500) + ", " + Spin(0, 46500) + " ] }";
            using (ServerProcess server = new ServerProcess(script).UseAsLobby())
            {
                ToMachine("btnLv1", "50.000");
                Scene.Click("PokemonScene/btnSpin");
                // The free-spin effect shows the granted count as x2.
                Assert.True(Frames.Until(() => Text("PokemonScene/freeSpinEffect/textNumberFreeSpin") == "x2"));
                Assert.Equal("Lượt quay miễn phí: 2", Text("PokemonScene/textFreeSpin"));
                // Three requests in all, the paid spin and the two free ones, run without further
                // clicks; Spin then unlocks.
                Assert.True(Frames.Until(() => Sent(server, "SLF2").Count == 3 && Interactable("PokemonScene/btnSpin"), 40));
                Assert.False(Shown("PokemonScene/tfFreeSpin"));
                // The balance follows the third reply's 48500, with no stake taken for the free
                // spins; the fourth reply's 46500 would show if another spin had gone out.
                Assert.Equal("48.500", Text("PokemonScene/textSoDu"));
                Assert.Equal("Lượt quay miễn phí: 0", Text("PokemonScene/textFreeSpin"));
                // Two more seconds pass with no fourth request, so the free spins have stopped.
                EngineLoop.RunFor(2f);
                Assert.Equal(3, Sent(server, "SLF2").Count);
            }
        }

        [Fact]
        public void AReconnectDuringASpinHandsBackTheMachine()
        {
            Frames.Fresh();
            // SLF2 is never answered, so the spin stays pending.
            using (ServerProcess server = new ServerProcess("{" + Lobby + User(50000, "") + @"""SLF2"": { ""noreply"": true } }").UseAsLobby())
            {
                ToMachine("btnLv1", "50.000");
                Scene.Click("PokemonScene/btnSpin");
                // Real time is noted so the unlock can be shown to come before the spin's 15 s
                // time-out.
                float spun = Time.realtimeSinceStartup;
                Assert.True(Frames.Until(() => Sent(server, "SLF2").Count == 1));
                Assert.False(Interactable("PokemonScene/btnSpin"));
                server.Command("drop");
                // The drop forces a reconnect whose re-login is the second ATH0, and Spin must be
                // usable again after it.
                Assert.True(Frames.Until(() => Sent(server, "ATH0").Count == 2 && Interactable("PokemonScene/btnSpin")));
                Assert.True(Time.realtimeSinceStartup - spun < 15f, "unlocked by the reconnect, not the spin's 15 s time-out");
            }
        }

        [Fact]
        public void BigWinAndJackpotScreensCountTheWinAndHandBackTheMachine()
        {
            Frames.Fresh();
            // The first spin is BigType 2 with a win of 200000. The second is BigType 3 with
            // IconBigwin 1 and a win of 7800000.
            string script = "{" + Lobby + User(50000, "") + @"""SLF2"": [ " + Spin(200000, 248000, @", ""BigType"": 2") + ", " + Spin(7800000, 8046000, @", ""BigType"": 3, ""IconBigwin"": 1") + " ] }";
            using (ServerProcess server = new ServerProcess(script).UseAsLobby())
            {
                ToMachine("btnLv1", "50.000");
                Scene.Click("PokemonScene/btnSpin");
                // BigType 2 shows the mega-win effect counting up to the win.
                Assert.True(Frames.Until(() => Text("PokemonScene/megaWinEffect/textCash") == "200.000"));
                // Spin unlocks only after the effect hides, with the win shown; the longer limit
                // of 30 covers the effect's duration.
                Assert.True(Frames.Until(() => !Shown("PokemonScene/megaWinEffect") && Text("PokemonScene/textWinNow") == "200.000" && Interactable("PokemonScene/btnSpin"), 30));

                Scene.Click("PokemonScene/btnSpin");
                Assert.True(Frames.Until(() => Text("PokemonScene/bigWinEffects/CashPanel/textCash") == "7.800.000"));
                // BigType 3 shows the screen with the jackpot title and not the big-win title.
                Assert.True(Shown("PokemonScene/bigWinEffects/tfTextJackpot"));
                Assert.False(Shown("PokemonScene/bigWinEffects/tfTextBigWin"));
                // The machine is handed back once the screen's background hides.
                Assert.True(Frames.Until(() => !Shown("PokemonScene/bigWinEffects/backgroundColor") && Interactable("PokemonScene/btnSpin"), 30));
                Assert.False(Shown("PokemonScene/bigWinEffects/CashPanel"));
                // After the screen closes, the win and the balance come from the second reply.
                Assert.True(Frames.Until(() => Text("PokemonScene/textWinNow") == "7.800.000" && Text("PokemonScene/textSoDu") == "8.046.000"));
            }
        }

        [Fact]
        public void TheBonusRoundOpensOneBallPerPrizeInTapOrder()
        {
            Frames.Fresh();
            // Bonus holds two prizes, 200 and 500, which add up to the reply's WinCash of 700.
            using (ServerProcess server = new ServerProcess("{" + Lobby + User(50000, "") + @"""SLF2"": " + Spin(700, 48700, @", ""Bonus"": [200, 500]") + " }").UseAsLobby())
            {
                ToMachine("btnLv1", "50.000");
                Scene.Click("PokemonScene/btnSpin");
                // One ball to open per prize, so two; the longer limit of 20 covers the spin
                // before the bonus appears.
                Assert.True(Frames.Until(() => Text("PokemonScene/bonus/textBallNumberLeft") == "LƯỢT MỞ SỐ POKEBALL CÒN LẠI: 2", 20));
                Assert.True(Frames.Until(() => Shown("PokemonScene/bonus/container")));
                // Ball3 is tapped twice, then Ball0, then Ball1. The repeat tap opens nothing
                // more, Ball0 takes the second prize, and Ball1 comes after both prizes are used,
                // so it stays closed.
                Scene.Click("PokemonScene/bonus/btnBalls/Ball3");
                Scene.Click("PokemonScene/bonus/btnBalls/Ball3");
                Scene.Click("PokemonScene/bonus/btnBalls/Ball0");
                Scene.Click("PokemonScene/bonus/btnBalls/Ball1");
                // The total shows 200 + 500 = 700 as soon as both prizes are taken.
                Assert.Equal("Tổng nhận: 700", Text("PokemonScene/bonus/textTotalCash"));
                Assert.True(Frames.Until(() => Text("PokemonScene/bonus/btnBalls/Ball0/text") == "500"));
                Assert.Equal("200", Text("PokemonScene/bonus/btnBalls/Ball3/text"));
                Assert.Equal("sprNormal", Sprite("PokemonScene/bonus/btnBalls/Ball1/img"));
                // The bonus closes by itself, the win shows 700 and Spin unlocks.
                Assert.True(Frames.Until(() => !Shown("PokemonScene/bonus/container") && Text("PokemonScene/textWinNow") == "700" && Interactable("PokemonScene/btnSpin"), 20));
            }
        }

        [Fact]
        public void TheGuideHistoryAndHonoursPopupsShowTheServersTables()
        {
            Frames.Fresh();
            // The SLF1 pay table: item 1 pays ×5, ×30 and −1 for three, four and five of a kind,
            // and item 2 pays ×2, ×5 and ×8000.
            string script = "{" + Lobby + User(50000, "") + Tops + @", ""SLF1"": { ""reply"": { ""WinFactorItems"": [
                    { ""ItemId"": 1, ""WinFactors"": [ { ""ItemCount"": 3, ""Factor"": 5 }, { ""ItemCount"": 4, ""Factor"": 30 }, { ""ItemCount"": 5, ""Factor"": -1 } ] },
                    { ""ItemId"": 2, ""WinFactors"": [ { ""ItemCount"": 3, ""Factor"": 2 }, { ""ItemCount"": 4, ""Factor"": 5 }, { ""ItemCount"": 5, ""Factor"": 8000 } ] } ] } },
                ""SLF3"": { ""reply"": { ""Histories"": [ { ""GameSession"": 1001, ""Blind"": 100, ""Slot"": [[4,4,1],[4,5,6],[4,2,3],[5,6,7],[6,7,3]], ""WinLines"": [2, 5],
                    ""WinCash"": 400, ""TotalBet"": 2000, ""CreateTime"": ""07:30"" } ] } } }";
            using (ServerProcess server = new ServerProcess(script).UseAsLobby())
            {
                ToMachine("btnLv1", "50.000");
                Scene.Click("PokemonScene/btnGuide");
                // Rows run from five of a kind down to three.
                Assert.True(Frames.Until(() => Text("PokemonScene/popupGuide/texts_1") == "5 x8000\n4 Bonus x5\n3 Bonus x2"));
                // A factor of −1 is shown as a text label rather than as a multiplier.
                Assert.Equal("5 Nổ hũ\n4 x30\n3 x5", Text("PokemonScene/popupGuide/texts_0"));
                // Item 1's image is sprResultsLv1_0, matching the sprite index of id minus one.
                Assert.Equal("sprResultsLv1_0", Sprite("PokemonScene/popupGuide/images_0"));
                // The pay-table request carries the room blind 100 under key 10.
                Assert.Equal(100, (int)Sent(server, "SLF1")[0]["10"]);

                Scene.Click("PokemonScene/btnHistory");
                Transform list = Obj("PokemonScene/popupHistory/listContent").transform;
                // The first history row is child 1 of the list.
                Assert.True(Frames.Until(() => list.childCount > 1 && list.GetChild(1).gameObject.activeSelf));
                GameObject row = list.GetChild(1).gameObject;
                Assert.Equal("#1001", Scene.Text(row, "textSession"));
                // The row shows TotalBet 2000 rather than Blind 100.
                Assert.Equal("2.000", Scene.Text(row, "textTotalBet"));
                // Frames run briefly before the row's detail button is clicked.
                EngineLoop.RunFor(0.1f);
                Scene.Click(row.transform.FindExisting("btnDetail").gameObject);
                // WinLines [2, 5] are shown joined by a comma.
                Assert.True(Frames.Until(() => Scene.Text(row, "popupHistoryDetail/textWinLines") == "Dòng thắng: 2,5"));
                Assert.Equal("Tổng thắng: 400 Epic", Scene.Text(row, "popupHistoryDetail/textTotalWin"));
                Transform reel0 = row.transform.FindExisting("popupHistoryDetail/tfMaps").GetChild(0);
                // The first cell of reel 0 in the detail map shows icon 4 as sprResultsLv1_3, the
                // same as on the machine.
                Assert.Equal("sprResultsLv1_3", reel0.GetChild(0).GetChild(0).gameObject.ExistingComponent<Image>().sprite.name);

                Scene.Click("PokemonScene/btnVinhDanh");
                Transform tops = Obj("PokemonScene/popupVinhDanh/listContent").transform;
                Assert.True(Frames.Until(() => tops.childCount > 4 && tops.GetChild(4).gameObject.activeSelf));
                // The honours request names the game under key 11.
                Assert.Equal("SLOT5", (string)Sent(server, "SLT4")[0]["11"]);
                // Row 1 is the first SLT4 entry, its win 98765432 shown with dots, and row 4
                // carries rank 4.
                Assert.Equal("misty", Scene.Text(tops.GetChild(1).gameObject, "textAccount"));
                Assert.Equal("98.765.432", Scene.Text(tops.GetChild(1).gameObject, "textWin"));
                Assert.Equal("4", Scene.Text(tops.GetChild(4).gameObject, "txtRank"));
            }
        }

        [Fact]
        public void AnEmoteCostsTheServersPriceAndTheChatSendsAndListsType2Messages()
        {
            Frames.Fresh();
            // Two seated players, an SLF5 emote reply that sets the balance to 49000, and a chat
            // list with two messages.
            string script = "{" + Lobby + User(50000, "") + @"""SLF4"": { ""reply"": { ""Players"": [ { ""UserId"": 8, ""Nickname"": ""misty"", ""Cash"": 900, ""Avatar"": """" },
                    { ""UserId"": 9, ""Nickname"": ""brock"", ""Cash"": 800, ""Avatar"": """" } ] } },
                ""SLF5"": { ""reply"": { ""FromID"": 7, ""ToID"": 8, ""Action"": ""beer"", ""CurrentCash"": 49000 } },
                ""MSG1"": { ""reply"": { ""Chats"": [ { ""Nickname"": ""misty"", ""Message"": ""hello"" }, { ""Nickname"": ""bob"", ""Message"": ""hi"" } ] } } }";
            using (ServerProcess server = new ServerProcess(script).UseAsLobby())
            {
                ToMachine("btnLv1", "50.000");
                PlayersManager seats = Obj("PokemonScene/playersManager").ExistingComponent<PlayersManager>();
                Assert.True(Frames.Until(() => seats.FindPlayerWithUserId(9) != null));
                // Tapping seat players_1 (user 8) and then the beer button sends SLF5.
                Scene.Click("PokemonScene/playersManager/players_1");
                Scene.Click("Static/popupEffects/tfButtons/Beer/beer");
                Assert.True(Frames.Until(() => Text("PokemonScene/textSoDu") == "49.000"));
                JObject slf5 = Sent(server, "SLF5")[0];
                // SLF5 carries the target user under key 30 and the action under key 31.
                Assert.Equal(8L, (long)slf5["30"]);
                Assert.Equal("beer", (string)slf5["31"]);
                Assert.Equal(49000L, ClientConfig.UserInfo.CASH_GOLD);
                // The user's own emote adds one effect object, and the pushed emote below adds a
                // second.
                Assert.True(Frames.Until(() => seats.GetTransformEffects().childCount == 1));
                server.Command(@"push SLF5 { ""FromID"": 9, ""ToID"": 8, ""Action"": ""kiss"" }");
                Assert.True(Frames.Until(() => seats.GetTransformEffects().childCount == 2));
                // The pushed emote from user 9 to user 8 ends at seat 8's position.
                Assert.Equal(seats.FindPlayerWithUserId(8).transform.localPosition, seats.GetTransformEffects().GetChild(1).localPosition);

                // The user's own nickname is coloured differently from other players', and rows
                // i:0 and i:1 follow the reply's order.
                Assert.True(Frames.Until(() => Text("Chat/tfLayoutListChat/i:1") == "<b><color='#44f103'>[bob]:</color></b> hi"));
                Assert.Equal("<b><color='#ffc640'>[misty]:</color></b> hello", Text("Chat/tfLayoutListChat/i:0"));
                // The chat list is requested with type 2 under key 11.
                Assert.Contains(Sent(server, "MSG1"), m => (int)m["11"] == 2);
                InputField input = Obj("Chat/ifMsg").ExistingComponent<InputField>();
                input.Select();
                input.text = "  xin chao ";
                // Ending the edit sends the text with its surrounding spaces trimmed, as type 2,
                // and then clears the field.
                input.DeactivateInputField();
                Assert.True(Frames.Until(() => Sent(server, "MSG0").Count == 1));
                Assert.Equal("xin chao", (string)Sent(server, "MSG0")[0]["10"]);
                Assert.Equal(2, (int)Sent(server, "MSG0")[0]["11"]);
                Assert.Equal("", input.text);
            }
        }

        [Fact]
        public void AChatListErrorShowsTheServersMessage()
        {
            Frames.Fresh();
            // An error in the chat list reply shows the server's message as an alert on entering
            // the machine.
            using (ServerProcess server = new ServerProcess("{" + Lobby + User(50000, "") + @"""MSG1"": { ""reply"": { ""ErrorCode"": 4, ""ErrorMsg"": ""chat is off"" } } }").UseAsLobby())
            {
                ToMachine("btnLv1", "50.000");
                Assert.True(Frames.Until(() => LoginTests.LastAlert() == "chat is off"));
            }
        }

        [Fact]
        public void TheMiniGamesHonoursPopupsAskTheirOwnGameAndRankTheRows()
        {
            Frames.Fresh();
            // ATH8 lists CAO_THAP so that its home tile exists; Tops answers every SLT4.
            string script = "{" + Lobby + User(50000, "") + Tops + @", ""ATH8"": { ""reply"": { ""Games"": [ { ""GameID"": ""CAO_THAP"", ""Active"": true, ""IsShow"": true,
                ""Address"": ""127.0.0.1"", ""Port"": 1, ""Jackpots"": [500000, 5000000], ""Blinds"": [100, 1000] } ] } } }";
            using (ServerProcess server = new ServerProcess(script).UseAsLobby())
            {
                ToHome();
                // Each row holds the control that opens a game, the panel path for that game, and
                // the game id its SLT4 must carry.
                string[][] games = { new[] { "ButtonMiniGame/btnMiniPoker", "ButtonMiniGame/minigameHolder/MiniPoker", "MINI_POKER" },
                    new[] { "HomeScene/CAO_THAP_4.0.2", "ButtonMiniGame/minigameHolder/CaoThap", "CAO_THAP" }, new[] { "ButtonMiniGame/btnTrenDuoi", "TrenDuoi", "MINI_TAIXIU" } };
                Assert.True(Frames.Until(() => Scene.Find("HomeScene/CAO_THAP_4.0.2").activeSelf));
                // g also counts the earlier SLT4 requests, so game g's request is the (g + 1)-th
                // one sent.
                for (int g = 0; g < games.Length; g++)
                {
                    string game = games[g][1];
                    Scene.Click(games[g][0]);
                    Assert.True(Frames.Until(() => Scene.Find(game + "/btnVinhDanh") != null), game);
                    // Frames run briefly between the honours button appearing and the click on it.
                    EngineLoop.RunFor(0.2f);
                    Scene.Click(game + "/btnVinhDanh");
                    Transform list = Obj(game + "/popupVinhDanh/listContent").transform;
                    Assert.True(Frames.Until(() => Sent(server, "SLT4").Count == g + 1 && list.childCount > 4 && list.GetChild(4).gameObject.activeSelf));
                    Assert.Equal(games[g][2], (string)Sent(server, "SLT4")[g]["11"]);
                    // Row 2 is the second SLT4 entry, shown with the rank-2 image instead of the
                    // rank-1 image.
                    Assert.Equal("brock", Scene.Text(list.GetChild(2).gameObject, "textAccount"));
                    Assert.True(list.GetChild(2).transform.FindExisting("imgRank2").gameObject.activeSelf);
                    Assert.False(list.GetChild(2).transform.FindExisting("imgRank1").gameObject.activeSelf);
                    // Row 4 shows its rank as text.
                    Assert.Equal("4", Scene.Text(list.GetChild(4).gameObject, "txtRank"));
                }
            }
        }
    }
}
