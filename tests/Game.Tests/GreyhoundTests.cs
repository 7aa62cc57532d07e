/*
 * Tests greyhound racing by entering from the home tile through TaiXiuTests.Enter. That call gives
 * a separate game server whose replies come from a dictionary keyed by RAD codes. Table supplies
 * the base betting-round replies, and EnterTable waits until the other seated player shows. Push
 * sends the stage, bet, race and result messages, and the tests check panels, seats, doors, chips
 * and the requests sent. Dispose quits the game and then logs out after each test.
 */
using System;
using System.Collections.Generic;
using AppConfig;
using epic.common;
using GameProtocol.RAD;
using Model.Network;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.LoginTests;
using Servers = Game.Tests.TaiXiuTests.Servers;

namespace Game.Tests
{
    /// <summary>J44 greyhound racing: from home through the tile's own game server.</summary>
    public class GreyhoundTests : IDisposable
    {
        public void Dispose()
        {
            // Sends the game's quit before logging out of the lobby.
            SocketClientLobby.Instance.GreyhoundRacingSendQuitGame();
            LogOut();
        }

        /// <summary>Splash, play now, home and the game's tile with 300,000 gold; the game server answers from `game`.</summary>
        internal static Servers Enter(string gameId, string sceneName, Dictionary<string, object> game) { return TaiXiuTests.Enter(gameId, sceneName, 300000, game, s => true); }

        /// <summary>A betting round with 20 s left, 5000 on dog 0, ann seated; a bet on dog 0 comes back as my push.</summary>
        static Dictionary<string, object> Table()
        {
            // RAD0 seats ann during betting state 2 with 5000 on dog 0, shown as "5K". The RAD2
            // reply is empty but carries a push echoing bob's bet: cash 299000 and a total of 6000
            // on dog 0. RAD1 answers the leave request that BackHome makes.
            return new Dictionary<string, object>
            {
                { "RAD0", Reply(new { GameState = 2, RemainTime = 20, TotalBets = new long[] { 5000, 0, 0, 0, 0, 0 }, CurrentBets = new long[6], Players = new[] { TaiXiuTests.Player("ann", 50000, 11) } }) },
                { "RAD2", new { reply = new { }, pushes = new[] { new { CodeRun = "RAD2", fields = new { Nickname = "bob", CurrentCash = 299000, CashBet = 1000, TotalBet = 6000, DogId = 0 } } } } },
                { "RAD1", Reply(new { }) }
            };
        }

        static Servers EnterTable(Dictionary<string, object> game)
        {
            Servers s = Enter("RACING_DOG", "GreyhoundRacingScene", game);
            // Ann appearing in seat 1 shows that the RAD0 reply has been applied.
            Assert.True(Frames.Until(() => Seat(1, "txtUserName") == "ann"));
            return s;
        }

        static GameObject Find(string path) { return Scene.Find("GreyhoundRacingScene/" + path); }

        /// <summary>
        /// Returns false instead of throwing when Find yields null, so it can be polled while
        /// panels are created or destroyed.
        /// </summary>
        static bool Shown(string path) { GameObject go = Find(path); return go != null && go.activeInHierarchy; }

        static string Text(string path) { return Find(path).ExistingComponent<Text>().text; }

        /// <summary>
        /// Seat 0 is the local player's MePlayer slot; seats 1 and up map to Player1, Player2 and
        /// so on.
        /// </summary>
        static string Seat(int seat, string field) { return Text("PanelBetting/Bg/Players/" + (seat == 0 ? "MePlayer" : "Player" + seat) + "/Info/bgInfo/" + field); }

        static string Door(int door, string field) { return Text("PanelBetting/Bg/DogBet/racingDogDoorBettingViews_" + door + "/" + field); }

        /// <summary>The chips lying on a door (pool copies).</summary>
        static int Chips(int door)
        {
            int n = 0;
            // Only children whose names end in "(Clone)", the suffix Unity gives instantiated
            // copies, are counted as chips; the door's own children are not.
            foreach (Transform t in Find("PanelBetting/Bg/DogBet/racingDogDoorBettingViews_" + door).transform) if (t.name.EndsWith("(Clone)")) n++;
            return n;
        }

        static void BetOn(int door) { Scene.Click(Find("PanelBetting/Bg/DogBet/racingDogDoorBettingViews_" + door)); }

        /// <summary>Six dogs; the finishing order (by the last segment's position) is 2, 0, 4, 1, 3, 5.</summary>
        static object[] Dogs()
        {
            List<object> dogs = new List<object>();
            foreach (int[] d in new[] { new[] { 2, 6 }, new[] { 0, 5 }, new[] { 4, 4 }, new[] { 1, 3 }, new[] { 3, 2 }, new[] { 5, 1 } })
            {
                List<object> segments = new List<object>();
                // Segment positions start at d[1] × 10 and step by 20, so the last one is d[1] ×
                // 10 + 80. Dog 2 (6) ends at 140 and dog 5 (1) at 90, so a higher second value
                // finishes ahead.
                for (int k = 0; k < 5; k++) segments.Add(new { Time = 4, Position = d[1] * 10 + k * 20 });
                dogs.Add(new { DogId = d[0], Position = d[1], CurrentSegment = 0, Segments = segments });
            }
            return dogs.ToArray();
        }

        [Fact]
        public void J44_TheTileSwitchesServerSitsBetsRunsTheRacePaysOutAndLeavingReturnsHome()
        {
            using (Servers s = EnterTable(Table()))
            {
                // The configured game port now equals the fake game server's port, which shows
                // that the tile switched servers.
                Assert.Equal(s.Game.Port, ServerConfig.GAMESERVER_PORT);
                Assert.Single(Sent(s.Game.Requests, "RAD0"));
                Assert.Equal(new[] { "bob", "300.000", "ann", "50.000" }, new[] { Seat(0, "txtUserName"), Seat(0, "txtMoney"), Seat(1, "txtUserName"), Seat(1, "txtMoney") });
                Assert.Equal("5K", Door(0, "txtTotal"));
                // The 20 second countdown may already have ticked while entering, hence the range
                // rather than an exact value.
                Assert.InRange(int.Parse(Text("PanelBetting/Bg/Header/txtCountTime")), 17, 20);
                // RAD6 sets a pair of win factors per dog; dog 5's pair [8, 4] is expected as "x8
                // x4".
                Push(s.Game, "RAD6", new { GameState = 2, RemainTime = 10, WinFactors = new[] { new[] { 2.5f, 1.5f }, new[] { 3f, 2f }, new[] { 4f, 2f }, new[] { 5f, 3f }, new[] { 6f, 3f }, new[] { 8f, 4f } }, Players = new[] { TaiXiuTests.Player("ann", 50000, 11) } });
                Assert.True(Frames.Until(() => Door(5, "txtWinFactor") == "x8 x4"));

                BetOn(0);
                // With no chip chosen, the bet is 1000, shown as "1K".
                Assert.True(Frames.Until(() => Door(0, "txtMyBet") == "1K"));
                JObject bet = Sent(s.Game.Requests, "RAD2")[0];
                // Request fields are keyed by the numeric RAD_ParameterCode as a string.
                Assert.Equal(new[] { 0L, 1000L }, new[] { (long)bet[((int)RAD_ParameterCode.DogId).ToString()], (long)bet[((int)RAD_ParameterCode.CashBet).ToString()] });
                // These values come from the RAD2 push inside the reply, not from the client's own
                // arithmetic.
                Assert.Equal(new[] { "6K", "299.000" }, new[] { Door(0, "txtTotal"), Seat(0, "txtMoney") });

                Push(s.Game, "RAD5", new { GameState = 3, RemainTime = 20 });
                // Stage 3 swaps the betting panel for the race track.
                Assert.True(Frames.Until(() => Shown("PanelRackTrack") && !Shown("PanelBetting")));
                Push(s.Game, "RAD4", new { DogRacings = Dogs(), RemainTime = 20 });
                Assert.True(Frames.Until(() => Text("PanelRackTrack/Dogs/dogs_2/txtRank") == "1"));
                // From Dogs: dog 2 is first, then dog 0, and dog 4 third, while dog 5 is last of
                // six.
                Assert.Equal(new[] { "2", "3", "6" }, new[] { Text("PanelRackTrack/Dogs/dogs_0/txtRank"), Text("PanelRackTrack/Dogs/dogs_4/txtRank"), Text("PanelRackTrack/Dogs/dogs_5/txtRank") });

                Push(s.Game, "RAD5", new { GameState = 4, RemainTime = 5 });
                Assert.True(Frames.Until(() => Shown("PanelResult") && !Shown("PanelRackTrack")));
                // The result panel lists the top three dogs as one-based numbers: dogs 2, 0 and 4
                // show as "3", "1" and "5".
                Assert.Equal(new[] { "3", "1", "5" }, new[] { Text("PanelResult/txtTopDogs_0"), Text("PanelResult/txtTopDogs_1"), Text("PanelResult/txtTopDogs_2") });
                // RAD3 pays out; the 2500 win shows as "+2.500" and the balance becomes 301500.
                Push(s.Game, "RAD3", new { CurrentCash = 301500, WinCash = 2500 });
                Assert.True(Frames.Until(() => ClientConfig.UserInfo.CASH_GOLD == 301500));
                Assert.Equal("+2.500", Text("PanelBetting/Bg/txtMoneyWin"));

                TaiXiuTests.BackHome(s, Find("btnBack"), "RAD1");
                // The home scene's cash reads the balance paid in the game, shown as "301.500".
                Assert.True(Frames.Until(() => Scene.Find("HomeScene/textUserCash") != null && Scene.Find("HomeScene/textUserCash").ExistingComponent<Text>().text == "301.500"));
            }
        }

        [Fact]
        public void J44_ChatEmotesHistoryAndRichestManPanels()
        {
            Dictionary<string, object> game = Table();
            // The reply to bob's (7) kiss to ann (11) sets bob's cash to 298000, which the seat is
            // later expected to show.
            game["RAD10"] = Reply(new { FromID = 7, ToID = 11, Action = "kiss", CurrentCash = 298000 });
            game["RAD8"] = Reply(new { Histories = new[] { new { GameSession = 101, Result = new byte[] { 2, 0, 4, 1, 3, 5 }, WinCash = 2500, CashBets = new long[] { 1000, 0, 0, 0, 0, 0 }, CreateTime = "12:00" } } });
            game["SLT4"] = Reply(new { Tops = new[] { new { Nickname = "rich", Blind = 0, WinCash = 9000000, Description = "d", CreateTime = "c" } } });
            using (Servers s = EnterTable(game))
            {
                // A chat push from ann appears in her own seat's chat bubble.
                Push(s.Game, "RAD9", new { Nickname = "ann", Message = "go dog" });
                Assert.True(Frames.Until(() => Text("PanelBetting/Bg/Players/Player1/Chat/Text") == "go dog"));
                Push(s.Game, "RAD10", new { FromID = 11, ToID = 7, Action = "beer" });
                // An emote push from ann to bob spawns a "beer" effect copy under tfEffects.
                Assert.True(Frames.Until(() => Find("PanelBetting/tfEffects/beer(Clone)") != null));

                Scene.Click(Find("PanelBetting/Bg/Players/Player1/BgAvatar"));
                // Clicking ann's avatar opens the effects popup under Static, and the kiss button
                // there sends RAD10.
                Scene.Click("Static/popupEffects/tfButtons/Kiss/kiss");
                Assert.True(Frames.Until(() => Find("PanelBetting/tfEffects/kiss(Clone)") != null));
                JObject emote = Sent(s.Game.Requests, "RAD10")[0];
                Assert.Equal(new object[] { 11L, "kiss" }, new object[] { (long)emote[((int)RAD_ParameterCode.ToID).ToString()], (string)emote[((int)RAD_ParameterCode.Action).ToString()] });
                Assert.True(Frames.Until(() => Seat(0, "txtMoney") == "298.000"));

                Scene.Click(Find("PanelBetting/Bg/Header/btnHistory"));
                Assert.True(Frames.Until(() => Find("Feautures/PanelHistory/tranParentItem/itemPrefab(Clone)") != null));
                GameObject row = Find("Feautures/PanelHistory/tranParentItem/itemPrefab(Clone)");
                Assert.Equal(new[] { "#101", "1.000", "2.500" }, new[] { Scene.Text(row, "txtPhien"), Scene.Text(row, "txtBetDoor_0"), Scene.Text(row, "txtWin") });

                Scene.Click(Find("PanelBetting/Bg/Header/btnRanking"));
                GameObject list = null;
                // The lambda assigns `list` as it polls, so the assertion after the wait reads the
                // same object that was found.
                Assert.True(Frames.Until(() => (list = Find("Feautures/PanelRichestMan/Popup/Background/Content/ScrollView/Content")) != null && list.transform.childCount == 1));
                Assert.Equal("rich", Scene.Text(list.transform.GetChild(0).gameObject, "txtAccount"));
                // The SLT4 request names the game as "DOG_RACING".
                Assert.Equal("DOG_RACING", (string)Sent(s.Game.Requests, "SLT4")[0][((int)GameProtocol.SLT.SLT_ParameterCode.GameId).ToString()]);
            }
        }

        [Fact]
        public void StagePushesSwitchThePanelsAndANewBettingRoundClearsTheBetsAndEveryChip()
        {
            using (Servers s = EnterTable(Table()))
            {
                BetOn(0);
                Assert.True(Frames.Until(() => Door(0, "txtMyBet") == "1K"));
                // Ann's bet push raises door 0's total from 6000 to 7600, shown as "7.6K", without
                // changing bob's "1K".
                Push(s.Game, "RAD2", new { Nickname = "ann", CurrentCash = 48400, CashBet = 1600, TotalBet = 7600, DogId = 0 });
                Assert.True(Frames.Until(() => Door(0, "txtTotal") == "7.6K"));
                Push(s.Game, "RAD6", new { GameState = 2, RemainTime = 10, Players = new[] { TaiXiuTests.Player("ann", 48400, 11) } });
                Assert.True(Frames.Until(() => Text("PanelBetting/Bg/Header/txtCountTime") == "10"));
                // After both bets, four pooled chip copies lie on door 0.
                Assert.Equal(4, Chips(0));
                Push(s.Game, "RAD5", new { GameState = 5, RemainTime = 3 });
                // Stage 5 shows the betting-closed marker while the betting panel stays up.
                Assert.True(Frames.Until(() => Shown("PanelBetting/Bg/ObjNotBetFullTime")));
                Assert.True(Shown("PanelBetting"));
                Push(s.Game, "RAD5", new { GameState = 0, RemainTime = 0 });
                // Stage 0 hides the betting panel and shows the shared loading overlay.
                Assert.True(Frames.Until(() => !Shown("PanelBetting") && Static.Instance.transform.FindExisting("goLoading").gameObject.activeSelf));
                Push(s.Game, "RAD5", new { GameState = 2, RemainTime = 15 });
                Assert.True(Frames.Until(() => Shown("PanelBetting") && !Shown("PanelBetting/Bg/ObjNotBetFullTime")));
                // A new betting round empties both the personal and the total bet texts and
                // returns every chip to the pool.
                Assert.Equal(new[] { "", "" }, new[] { Door(0, "txtMyBet"), Door(0, "txtTotal") });
                Assert.InRange(int.Parse(Text("PanelBetting/Bg/Header/txtCountTime")), 13, 15);
                Assert.Equal(0, Chips(0));
            }
        }

        /// <summary>
        /// Selects a chip by turning its toggle on.
        /// </summary>
        static void Chip(int index) { Find("PanelBetting/Bg/Chips/chips_" + index).ExistingComponent<Toggle>().isOn = true; }

        static void Cash(Servers s, long cash)
        {
            // Sets the balance through a RAD3 push with no win, then waits until it is applied.
            Push(s.Game, "RAD3", new { CurrentCash = cash, WinCash = 0 });
            Assert.True(Frames.Until(() => ClientConfig.UserInfo.CASH_GOLD == cash));
        }

        [Fact]
        public void BetsAreSentOnlyInTheBettingStageWithinTheBalanceAndAboveZero()
        {
            using (Servers s = EnterTable(Table()))
            {
                // A click during stage 5 must not send a bet.
                Push(s.Game, "RAD5", new { GameState = 5, RemainTime = 3 });
                Assert.True(Frames.Until(() => Shown("PanelBetting/Bg/ObjNotBetFullTime")));
                BetOn(1);
                Push(s.Game, "RAD5", new { GameState = 2, RemainTime = 15 });
                Assert.True(Frames.Until(() => !Shown("PanelBetting/Bg/ObjNotBetFullTime")));
                // At a 500 balance with chip 1, and then at a zero balance with chip 4, the bets
                // on dogs 2 and 4 must not be sent.
                Cash(s, 500);
                Chip(1);
                BetOn(2);
                Cash(s, 0);
                Chip(4);
                BetOn(4);
                Cash(s, 300000);
                // With chip 4 still selected and a 300000 balance, this is the one bet expected to
                // go out.
                BetOn(3);
                Assert.True(Frames.Until(() => Sent(s.Game.Requests, "RAD2").Count == 1));
                // The extra half second lets any late request arrive before checking that only one
                // was sent.
                EngineLoop.RunFor(0.5f);
                List<JObject> bets = Sent(s.Game.Requests, "RAD2");
                Assert.Single(bets);
                Assert.Equal(new[] { 3L, 300000L }, new[] { (long)bets[0][((int)RAD_ParameterCode.DogId).ToString()], (long)bets[0][((int)RAD_ParameterCode.CashBet).ToString()] });
            }
        }

        [Fact]
        public void SittingDuringTheRaceRunsTheDogsFromTheReply()
        {
            Dictionary<string, object> game = Table();
            // The sitting reply is already in race stage 3 and carries the dog runs, so no betting
            // round comes first.
            game["RAD0"] = Reply(new { GameState = 3, RemainTime = 12, TotalBets = new long[6], CurrentBets = new long[6], DogRacings = Dogs(), Players = new[] { TaiXiuTests.Player("ann", 50000, 11) } });
            // Enters through Enter rather than EnterTable, so there is no wait for ann's seat on
            // the betting panel.
            using (Servers s = Enter("RACING_DOG", "GreyhoundRacingScene", game))
            {
                Assert.True(Frames.Until(() => Shown("PanelRackTrack") && Text("PanelRackTrack/Dogs/dogs_2/txtRank") == "1"));
                Assert.False(Shown("PanelBetting"));
            }
        }
    }
}
