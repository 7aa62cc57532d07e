/*
 * Drives the mini poker game end to end through the UI. Each test builds a scripted lobby with
 * Script, logs in to the home scene with the LoginTests helpers, and opens the game from the
 * floating mini-game menu. It then clicks the stake, spin, auto-spin and history controls.
 * Assertions read two things: the requests the server recorded, by numeric parameter key, and the
 * scene's texts, sprites and button states. Dispose logs out after every test. Script, Run and
 * Guide are internal rather than private.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using AppConfig;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.LoginTests;

namespace Game.Tests
{
    /// <summary>J46 Mini Poker: opened from the floating mini-game menu over the home scene.</summary>
    public class MiniPokerTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test and disposes it afterwards, so every test
        /// ends logged out and the next one starts from the login flow again.
        /// </summary>
        public void Dispose() { LogOut(); }


        /// <summary>Play now to home with `cash` gold; Mini Poker and Cao Thap listed with stakes 100, 1K, 10K, no high-low round running; `more` adds code runs.</summary>
        internal static string Script(long cash, Dictionary<string, object> more)
        {
            // Keys are operation codes and values their replies built with LoginTests.Reply. Both
            // listed games share the stakes 100, 1000 and 10000. JKP0's Jackpot 1234567 is the
            // value Open waits for.
            Dictionary<string, object> s = new Dictionary<string, object>
            {
                { "UDT0", Reply(new { LatestVersion = "4.0.2", BundleUrl = "bundles", IsEpicCard = 1, GooglePurchase = new int[0] }) },
                { "ATH7", Reply(new { Username = "trial01", Password = "pw1234" }) },
                { "ATH0", Reply(new { UserId = 7, Nickname = "bob", Cash = cash, CashSilver = 9000, Session = "s1", Avatar = "", GameId = "" }) },
                { "ATH8", Reply(new { Games = new[] { "MINI_POKER", "CAO_THAP" }.Select(id => new { GameID = id, Active = true, IsShow = true, Address = "127.0.0.1", Port = 0, Jackpots = new[] { 0, 0, 0 }, Blinds = new[] { 100, 1000, 10000 } }) }) },
                { "EVN1", Reply(new { Popups = new int[0] }) }, { "MSG1", Reply(new { Chats = new int[0] }) }, { "MBS1", Reply(new { Dices = new[] { 1, 2, 3 } }) },
                { "JKP0", Reply(new { Jackpot = 1234567, IconEvent = "" }) }, { "HOL0", Reply(new { CurrentCard = 0, CardHistories = new int[0] }) }
            };
            // Entries in more replace a default of the same code rather than sitting beside it, so
            // a test can swap in its own MPK2 or add MPK3; an empty dictionary keeps the defaults.
            foreach (KeyValuePair<string, object> p in more) s[p.Key] = p.Value;
            // The server takes the whole script as a single JSON string.
            return JsonConvert.SerializeObject(s);
        }

        /// <summary>Runs about `seconds` of game time, with real time for the network.</summary>
        internal static void Run(float seconds)
        {
            // Each game second is 30 frames, so Run(6f) runs 180 frames. The bound is compared as
            // a float, so a fraction rounds up: 0.51 s gives 15.3 and so 16 frames. The 3 ms sleep
            // gives real socket traffic time between frames.
            for (int i = 0; i < seconds * 30; i++) { EngineLoop.RunFrame(); Thread.Sleep(3); }
        }


        /// <summary>
        /// Every lookup is relative to the mini poker panel under the floating menu.
        /// </summary>
        static GameObject Find(string path) { return Scene.Find("ButtonMiniGame/minigameHolder/MiniPoker/" + path); }

        static string TextOf(string path) { return Find(path).ExistingComponent<Text>().text; }

        /// <summary>
        /// The sprite name is how the tests identify which card or effect a slot shows.
        /// </summary>
        static string SpriteOf(string path) { return Find(path).ExistingComponent<Image>().sprite.name; }

        /// <summary>The n-th stake button (1 = the first stake; child 0 is the hidden template).</summary>
        static void Stake(int n) { Scene.Click(Find("btnPays").transform.GetChild(n).gameObject); }

        /// <summary>Home, then the floating menu's Mini Poker button; returns once the jackpot of the first stake shows.</summary>
        static void Open()
        {
            // Logs in and reaches home first, because the menu is clicked only from there.
            ToHome();
            // The first click opens the floating menu, and the second picks mini poker from it.
            Scene.Click("ButtonMiniGame/btnButton");
            Scene.Click("ButtonMiniGame/btnMiniPoker");
            // The null check comes first because the panel may not exist yet. 1.234.567 is JKP0's
            // 1234567 with dots as thousands separators, which shows that the game has loaded its
            // jackpot.
            Assert.True(Frames.Until(() => Find("textJackpot") != null && TextOf("textJackpot") == "1.234.567"));
        }

        /// <summary>The game's guide opens.</summary>
        internal static void Guide(string game)
        {
            // game is a path prefix ending in '/', so the guide button and popup are both found
            // under it.
            Scene.Click(game + "btnGuide");
            Run(0.5f);
            // Half a second of frames passes first; a local scale of one is taken as the guide
            // being fully open.
            Assert.Equal(Vector3.one, Scene.Find(game + "popupGuide/container").transform.localScale);
        }

        /// <summary>
        /// Builds an MPK2 reply with five fixed cards, the given rank and win, and CurrentCash as
        /// the balance the client should adopt afterwards.
        /// </summary>
        static object Spin(int rank, long win, long cash) { return Reply(new { Cards = new[] { 143, 142, 141, 140, 133 }, Rank = rank, WinCash = win, CurrentCash = cash, CurrentSilver = 9000 }); }

        [Fact]
        public void SpinFromTheMenuShowsTheCardsTheRankTheWinAndTheNewBalance()
        {
            Frames.Fresh();
            using (ServerProcess server = new ServerProcess(Script(50000, new Dictionary<string, object> { { "MPK2", Spin(1, 250, 50150) } })).UseAsLobby())
            {
                Open();
                // Opening the game sends JKP0 at once with the first stake 100 under key 10, the
                // game id under key 11 and 0 under key 22.
                Assert.Equal("100 MINI_POKER 0", string.Join(" ", First(server.Requests, "JKP0")["10"], First(server.Requests, "JKP0")["11"], First(server.Requests, "JKP0")["22"]));

                // Stake(3) picks the third stake, 10000. Changing the stake sends another JKP0
                // carrying it, which is what the wait looks for.
                Stake(3);
                Assert.True(Frames.Until(() => Sent(server.Requests, "JKP0").Exists(r => (long)r["10"] == 10000)));
                Scene.Click(Find("btnSpin"));
                Assert.True(Frames.Until(() => Find("winEffect").activeSelf));
                // The spin request carries the chosen stake under key 10 and 0 under key 16.
                Assert.Equal("10000 0", First(server.Requests, "MPK2")["10"] + " " + First(server.Requests, "MPK2")["16"]);
                // The five columns show the reply's cards in order, each checked by sprite name.
                Assert.Equal(new[] { "sprCards_0", "sprCards_26", "sprCards_13", "sprCards_39", "sprCards_12" },
                    new[] { 0, 1, 2, 3, 4 }.Select(i => SpriteOf("Columns/columns_" + i + "/imgResult")));
                // The win effect shows WinCash as +250, along with the effect sprite picked for
                // rank 1.
                Assert.Equal(new[] { "+250", "sprEffects_0" }, new[] { TextOf("winEffect/Text"), SpriteOf("winEffect/Image") });
                // The balance is taken from CurrentCash 50150, not worked out as 50000 − 10000 +
                // 250 = 40250.
                Assert.Equal(50150, ClientConfig.UserInfo.CASH_GOLD);
                // Spin stays locked while the win effect is showing.
                Assert.False(Find("btnSpin").ExistingComponent<Button>().interactable);

                // Spin unlocks only once the win effect has hidden again.
                Assert.True(Frames.Until(() => !Find("winEffect").activeSelf && Find("btnSpin").ExistingComponent<Button>().interactable));
                // The home scene's cash label also follows the new balance, formatted with dots.
                Assert.True(Frames.Until(() => Scene.Text(Scene.Find("HomeScene"), "textUserCash") == "50.150"));
            }
        }

        [Fact]
        public void SpinOverTheBalanceIsRefusedWithTheTopUpPromptAndAServerRefusalWithItsToast()
        {
            Frames.Fresh();
            // An error reply whose message the client is expected to show in the game's toast.
            object refused = Reply(new { ErrorCode = 3, ErrorMsg = "Hệ thống bận" });
            // 500 gold is less than the second stake, 1000, but covers the first, 100.
            using (ServerProcess server = new ServerProcess(Script(500, new Dictionary<string, object> { { "MPK2", refused } })).UseAsLobby())
            {
                Open();
                Stake(2);
                Scene.Click(Find("btnSpin"));
                // A 1000 stake against a 500 balance is refused on the client, which shows the
                // top-up confirm dialog instead of sending.
                Assert.True(Frames.Until(() => TaiXiuTests.Popups("ConfirmDialog").Contains("Số dư không đủ, vui lòng nạp thêm.")));
                // No MPK2 may reach the server, so this short wait must run out and return false.
                Assert.False(Frames.Until(() => Sent(server.Requests, "MPK2").Count > 0, 0.5f));
                // The refused spin leaves the button usable.
                Assert.True(Find("btnSpin").ExistingComponent<Button>().interactable);

                Stake(1);
                Scene.Click(Find("btnSpin"));
                // The 100 stake is affordable, so the request does go out, and the server's error
                // text appears in the toast.
                Assert.True(Frames.Until(() => Find("toast").activeSelf && TextOf("toast/textMessage") == "Hệ thống bận"));
                Assert.Equal(100, (long)First(server.Requests, "MPK2")["10"]);
                Assert.True(Find("btnSpin").ExistingComponent<Button>().interactable);
                // A refused spin leaves the balance at 500.
                Assert.Equal(500, ClientConfig.UserInfo.CASH_GOLD);
            }
        }

        [Fact]
        public void AutoSpinRepeatsTheSpinUntilTurnedOff()
        {
            Frames.Fresh();
            // Every spin loses: no win and CurrentCash 49900, which is 50000 less the 100 stake,
            // so auto-spin never runs short.
            using (ServerProcess server = new ServerProcess(Script(50000, new Dictionary<string, object> { { "MPK2", Spin(0, 0, 49900) } })).UseAsLobby())
            {
                Open();
                Scene.Click(Find("togAutoSpin"));
                // Three requests prove that spins repeat; the longer limit of 20 allows for each
                // spin's effects to play out.
                Assert.True(Frames.Until(() => Sent(server.Requests, "MPK2").Count >= 3, 20f));
                // Manual spin is locked while auto-spin runs.
                Assert.False(Find("btnSpin").ExistingComponent<Button>().interactable);

                Scene.Click(Find("togAutoSpin"));
                // A spin already in flight when the toggle goes off may still finish, so the count
                // is taken only after 6 s of settling.
                Run(6f);
                int spins = Sent(server.Requests, "MPK2").Count;
                Run(6f);
                // No new spin in the next 6 s shows that auto-spin has really stopped.
                Assert.Equal(spins, Sent(server.Requests, "MPK2").Count);
                Assert.True(Find("btnSpin").ExistingComponent<Button>().interactable);
            }
        }

        [Fact]
        public void AutoSpinStopsWithOneTopUpPromptWhenTheBalanceRunsOut()
        {
            Frames.Fresh();
            // 150 gold covers one 100 spin. The reply leaves 50, below the stake, so the next auto
            // spin must be refused.
            using (ServerProcess server = new ServerProcess(Script(150, new Dictionary<string, object> { { "MPK2", Spin(0, 0, 50) } })).UseAsLobby())
            {
                Open();
                Scene.Click(Find("togAutoSpin"));
                Assert.True(Frames.Until(() => TaiXiuTests.Popups("ConfirmDialog").Count > 0, 20f));
                // Three more seconds give a repeated prompt or spin time to appear before the
                // counts are checked.
                Run(3f);
                // Exactly one prompt and one request are allowed, and auto-spin turns its own
                // toggle off.
                Assert.Single(TaiXiuTests.Popups("ConfirmDialog"));
                Assert.Single(Sent(server.Requests, "MPK2"));
                Assert.False(Find("togAutoSpin").ExistingComponent<Toggle>().isOn);
                Assert.True(Find("btnSpin").ExistingComponent<Button>().interactable);
            }
        }

        [Fact]
        public void HistoryAndGuideOpenOverTheGame()
        {
            Frames.Fresh();
            Dictionary<string, object> more = new Dictionary<string, object>
            {
                { "MPK3", Reply(new { Histories = new[] { new { GameSession = 11, Blind = 1000, Cards = new[] { 143, 142, 141, 140, 133 }, WinCash = 2500, CreateTime = "2024-01-02 10:00" } } }) }
            };
            using (ServerProcess server = new ServerProcess(Script(50000, more)).UseAsLobby())
            {
                Open();
                Scene.Click(Find("btnHistory"));
                // Child 0(Clone) is the first row cloned into the list, and session 11 shows as
                // #11.
                Assert.True(Frames.Until(() => Find("popupHistory/listContent/Child 0(Clone)/textSession") != null && TextOf("popupHistory/listContent/Child 0(Clone)/textSession") == "#11"));
                // Blind 1000 and WinCash 2500 show with dot separators.
                Assert.Equal(new[] { "2024-01-02 10:00", "1.000", "2.500" }, new[] { "textTime", "textBet", "textEat" }.Select(t => TextOf("popupHistory/listContent/Child 0(Clone)/" + t)));
                // Checks the sprite of the row's fourth card.
                Assert.Equal("sprCards_39", SpriteOf("popupHistory/listContent/Child 0(Clone)/tfCards/Child 3"));

                // The panel path ends in '/', as Guide expects.
                Guide("ButtonMiniGame/minigameHolder/MiniPoker/");
            }
        }
    }
}
