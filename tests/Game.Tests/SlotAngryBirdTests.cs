/*
 * Plays the Angry Bird slot scene end to end against scripted game-server replies. Machine maps
 * request codes to canned replies, and Spin builds the spin reply. EnterMachine goes from home
 * into the SLOT3 tile and returns once the scene is seated and has asked for the jackpot. Each
 * test may first replace one entry of Machine's dictionary. It then clicks scene objects by path,
 * waits with Frames.Until and checks texts, sprites, balances and the requests logged on the game
 * server. Where an entry holds an array of replies, the tests expect them used in request order,
 * as AutoSpin's three spins show.
 */
using System;
using System.Collections.Generic;
using AppConfig;
using GameProtocol.SLT;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using View.GamePlay.Slot;
using Xunit;
using static Game.Tests.LoginTests;
using static Game.Tests.TaiXiuTests;

namespace Game.Tests
{
    /// <summary>J40 Angry Bird slot: from home through the SLOT3 tile's own game server.</summary>
    public class SlotAngryBirdTests
    {
        /// <summary>A spin reply: 3x3 and 2x3 reels, win lines (index, cash), total and new balance.</summary>
        static object Spin(int winType, long winCash, long cash, params int[] lines)
        {
            // lines holds flat (index, cash) pairs, so an odd trailing value is dropped by the
            // integer division; Spin(0, 135, 5035, 4, 100, 6, 35) yields two lines, {4, 100} and
            // {6, 35}.
            object[] winLines = new object[lines.Length / 2];
            for (int i = 0; i < winLines.Length; i++) winLines[i] = new { Index = lines[2 * i], WinCash = lines[2 * i + 1] };
            // Every spin uses the same reels; the J40 test reads their diagonal, 6, 2 and 6, back
            // as sprite names.
            return Reply(new { MainSlots = new[] { new[] { 6, 3, 5 }, new[] { 5, 2, 3 }, new[] { 2, 3, 6 } }, SubSlots = new[] { new[] { 0, 0, 3 }, new[] { 5, 0, 0 } }, WinType = winType, WinLines = winLines, WinCash = winCash, CurrentCash = cash });
        }

        /// <summary>Two others at the machine, the jackpot, a winning spin (lines 4 and 6) and the leave.</summary>
        static Dictionary<string, object> Machine()
        {
            // The winning spin squares with the starting balance of 5000: 5000 minus the 100 stake
            // plus 135 won gives the reply's 5035.
            return new Dictionary<string, object>
            {
                { "SLT5", Reply(new { Players = new[] { new { UserId = 8, Nickname = "red", Cash = 90000, Avatar = "" }, new { UserId = 9, Nickname = "chuck", Cash = 80000, Avatar = "" } } }) },
                { "JKP0", Reply(new { Jackpot = 765432, IconEvent = "x4" }) },
                { "SLT2", Spin(0, 135, 5035, 4, 100, 6, 35) },
                { "SLT7", Reply(new { }) }
            };
        }

        static Servers EnterMachine(Dictionary<string, object> game)
        {
            // 5000 is the balance the player enters with. The scene counts as ready once seat 1
            // shows user 8 from the SLT5 reply and a JKP0 request has been logged.
            return Enter("SLOT3", "AngryBirdScene", 5000, game, s => Seated(1) == 8 && Sent(s.GameLog, "JKP0").Count > 0);
        }

        /// <summary>
        /// Paths are relative to the scene's root object.
        /// </summary>
        static GameObject Find(string path) { return Scene.Find("AngryBirdScene/" + path); }

        static string Text(string path) { return Find(path).ExistingComponent<Text>().text; }

        /// <summary>
        /// Gives the seat's userId, which the J40 test expects to be -1 for an empty seat.
        /// </summary>
        static long Seated(int seat) { return Find("playersManager/players_" + seat).ExistingComponent<ItemPlayer>().userId; }

        /// <summary>
        /// Returns null rather than throwing when there is no Image or no sprite, so callers can
        /// compare names directly.
        /// </summary>
        static string Sprite(string path) { Image i = Find(path).ExistingComponent<Image>(); return i == null || i.sprite == null ? null : i.sprite.name; }

        /// <summary>The highlighted win lines (0-based, as HighLightResultView numbers them).</summary>
        static List<int> Lines()
        {
            List<int> on = new List<int>();
            for (int i = 0; i < 27; i++) if (Find("Effect/WinLines_" + i).activeSelf) on.Add(i);
            return on;
        }

        /// <summary>The cash the win-line effect counts up to.</summary>
        static long LineCash() { return Find("Effect/EffectWin/bgMoneyWin/Text").ExistingComponent<EffectText>().END_VALUE; }

        /// <summary>
        /// Request parameters are keyed by the code's integer value as a string; the cast throws if
        /// the key is absent.
        /// </summary>
        static long Field(JObject request, SLT_ParameterCode code) { return (long)request[((int)code).ToString()]; }

        [Fact]
        public void J40_TheTileSwitchesServerTheMachineListsPlayersAndJackpotASpinPaysAndLeavingReturnsHome()
        {
            using (Servers s = EnterMachine(Machine()))
            {
                // Seat 0 holds the player (user 7), seats 1 and 2 follow the SLT5 list order, and
                // seat 3 stays empty.
                Assert.Equal(new[] { 7L, 8L, 9L, -1L }, new[] { Seated(0), Seated(1), Seated(2), Seated(3) });
                Assert.Equal("SLOT3", (string)First(s.GameLog, "JKP0")[((int)SLT_ParameterCode.GameId).ToString()]);
                // The jackpot 765432 is shown with dot grouping, as "765.432".
                Frames.Until(() => Text("txtJackpot") == "765.432");
                Assert.Equal("765.432", Text("txtJackpot"));
                Assert.True(Find("bgContentGamePlay/x4Jackpot").activeSelf);

                Scene.Click(Find("Footer/BtnRoll"));
                // The 100 stake is taken off the shown balance as soon as the spin starts, before
                // any reply arrives: 5000 becomes "4.900".
                Assert.Equal("4.900", Text("txtMoneyPlayer"));
                Assert.True(Frames.Until(() => Sent(s.GameLog, "SLT2").Count == 1 && Text("txtMoneyWin") == "135"));
                Assert.Equal(100, Field(First(s.GameLog, "SLT2"), SLT_ParameterCode.Blind));
                Assert.Equal(new[] { "sprites_6", "sprites_2", "sprites_6" }, new[] { Sprite("_columnResult3x3_0/Item_1/imgResult"), Sprite("_columnResult3x3_1/Item_2/imgResult"), Sprite("_columnResult3x3_2/Item_3/imgResult") });
                // After the win is paid, 4900 + 135 shows as "5.035" and is stored in the user's
                // cash.
                Assert.True(Frames.Until(() => Text("txtMoneyPlayer") == "5.035"));
                Assert.Equal(5035, ClientConfig.UserInfo.CASH_GOLD);

                // Back stays disabled while the spin plays out and is re-enabled only afterwards;
                // BackHome then expects the SLT7 leave request.
                Assert.False(Find("Header/BtnBack").ExistingComponent<CoUp.View.UIButton>().interactable);
                Assert.True(Frames.Until(() => Find("Header/BtnBack").ExistingComponent<CoUp.View.UIButton>().interactable));
                BackHome(s, Find("Header/BtnBack"), "SLT7");
            }
        }

        [Fact]
        public void TheReplysWinLinesLightTogetherThenOneByOneWithTheirCash()
        {
            using (Servers s = EnterMachine(Machine()))
            {
                Scene.Click(Find("Footer/BtnRoll"));
                // Both reply lines light together first, then each one alone with its own cash
                // (100, then 35), and finally none.
                Assert.True(Frames.Until(() => Lines().Count > 0));
                Assert.Equal(new[] { 3, 5 }, Lines());
                Assert.True(Frames.Until(() => Lines().Count == 1));
                Assert.Equal(new[] { 3 }, Lines());
                Assert.Equal(100, LineCash());
                Assert.True(Frames.Until(() => Lines().Count == 1 && Lines()[0] == 5));
                Assert.Equal(35, LineCash());
                Assert.True(Frames.Until(() => Lines().Count == 0));
            }
        }

        [Fact]
        public void TrialPlaySpinsLocalResultsWithoutARequestAndLeavesTheBalance()
        {
            using (Servers s = EnterMachine(Machine()))
            {
                // In trial mode the spin is produced locally.
                Scene.Click(Find("Header/BtnTrialPlay"));
                Scene.Click(Find("Footer/BtnRoll"));
                Assert.Equal("5.000", Text("txtMoneyPlayer"));
                Assert.True(Frames.Until(() => !string.IsNullOrEmpty(Text("txtMoneyWin"))));
                // Extra run time gives any request a chance to be sent before asserting that none
                // was.
                EngineLoop.RunFor(3f);
                Assert.True(NoneSent(s.GameLog, "SLT2"));
                Assert.Equal("5.000", Text("txtMoneyPlayer"));
                Assert.Equal(5000, ClientConfig.UserInfo.CASH_GOLD);
                Assert.StartsWith("sprites_", Sprite("_columnResult3x3_0/Item_1/imgResult"));
            }
        }

        [Fact]
        public void ASpinOverTheBalanceOffersTheChargingBoxAndARefusedSpinRestoresTheBalance()
        {
            Dictionary<string, object> game = Machine();
            // The spin reply becomes an error whose message the client must show.
            game["SLT2"] = Reply(new { ErrorCode = 1, ErrorMsg = "machine busy" });
            using (Servers s = EnterMachine(game))
            {
                Scene.Click(Find("Footer/BtnBlind"));
                // Blinds_2 is a stake the 5000 balance can't cover: the confirm dialog leads to
                // the charging box and no spin is sent.
                Scene.Click(Find("Blinds_2"));
                Scene.Click(Find("Footer/BtnRoll"));
                Assert.True(Frames.Until(() => Popups("ConfirmDialog").Count == 1));
                ClickPopup("ConfirmDialog", "btnConfirm");
                Assert.True(Frames.Until(ChargingBoxShown));
                Assert.True(NoneSent(s.GameLog, "SLT2"));

                Scene.Click(Find("Footer/BtnBlind"));
                // Back to the 100 stake, which is debited at once and restored when the server
                // refuses the spin.
                Scene.Click(Find("Blinds_0"));
                Scene.Click(Find("Footer/BtnRoll"));
                Assert.Equal("4.900", Text("txtMoneyPlayer"));
                Assert.True(Frames.Until(() => Popups("AlertDialog").Contains("machine busy")));
                Assert.Equal("5.000", Text("txtMoneyPlayer"));
                Scene.Click(Find("Footer/BtnRoll"));
                // The refusal leaves spinning usable: a further roll sends the second SLT2.
                Assert.True(Frames.Until(() => Sent(s.GameLog, "SLT2").Count == 2, 3f));
            }
        }

        [Fact]
        public void AutoSpinRepeatsUntilAJackpotStopsIt()
        {
            Dictionary<string, object> game = Machine();
            game["SLT2"] = new[] { Spin(0, 0, 4900), Spin(0, 135, 5035, 4, 100, 6, 35), Spin(3, 50000, 55035, 14, 50000) };
            using (Servers s = EnterMachine(game))
            {
                Scene.Click(Find("Footer/BtnAutoRotate"));
                Assert.True(Frames.Until(() => Text("txtMoneyWin") == "50.000", 30f));
                // Running 5 more seconds and then waiting briefly gives a fourth spin time to
                // appear; exactly three proves auto spin stopped at the jackpot, and its button
                // shows "sprAuto" again.
                EngineLoop.RunFor(5f);
                Frames.Until(() => Sent(s.GameLog, "SLT2").Count > 3, 0.5f);
                Assert.Equal(3, Sent(s.GameLog, "SLT2").Count);
                Assert.Equal("sprAuto", Sprite("Footer/BtnAutoRotate"));
                Assert.Equal(55035, ClientConfig.UserInfo.CASH_GOLD);
            }
        }

        [Fact]
        public void EmotesFlyBetweenSeatsAndPlayerPushesFreeAndFillSeats()
        {
            Dictionary<string, object> game = Machine();
            // The emote reply carries the new balance, 4000, which replaces the 5000 in the user
            // data and the shown text.
            game["SLT6"] = Reply(new { FromID = 7, ToID = 8, Action = "beer", CurrentCash = 4000 });
            using (Servers s = EnterMachine(game))
            {
                // Clicking another player's seat opens the shared emote picker under Static.
                Scene.Click(Find("playersManager/players_1"));
                Scene.Click(Scene.Find("Static/popupEffects/tfButtons/Beer/beer"));
                Assert.True(Frames.Until(() => Find("playersManager/tfEffects/beer(Clone)") != null));
                JObject emote = First(s.GameLog, "SLT6");
                Assert.Equal(8L, Field(emote, SLT_ParameterCode.ToID));
                Assert.Equal(4000, ClientConfig.UserInfo.CASH_GOLD);
                Assert.Equal("4.000", Text("txtMoneyPlayer"));

                // A server-pushed emote between two other players plays without a request.
                Push(s.Game, "SLT6", new { FromID = 8, ToID = 9, Action = "kiss" });
                Assert.True(Frames.Until(() => Find("playersManager/tfEffects/kiss(Clone)") != null));
                // A player push with Cash -1 frees that player's seat (user 9, seat 2).
                Push(s.Game, "SLT5", new { Player = new { UserId = 9, Nickname = "chuck", Cash = -1, Avatar = "" } });
                Assert.True(Frames.Until(() => Seated(2) == -1));
                // User 8 with positive cash keeps seat 1, and the new user 10 takes seat 2, the
                // lower of the free seats 2 and 3.
                Push(s.Game, "SLT5", new { Player = new { UserId = 8, Nickname = "red", Cash = 1, Avatar = "" } });
                Push(s.Game, "SLT5", new { Player = new { UserId = 10, Nickname = "bomb", Cash = 70000, Avatar = "" } });
                Assert.True(Frames.Until(() => Seated(2) == 10));
                Assert.Equal(new[] { 8L, -1L }, new[] { Seated(1), Seated(3) });
            }
        }

        [Fact]
        public void TheHistoryPanelListsThisMachinesRecords()
        {
            Dictionary<string, object> game = Machine();
            game["SLT3"] = Reply(new
            {
                Histories = new[] { new { GameSession = 301, Blind = 100, Slot = new[] { new[] { 6, 3, 5 }, new[] { 5, 2, 3 }, new[] { 2, 3, 6 } }, Combo = new[] { new[] { 0, 0, 3 }, new[] { 5, 0, 0 } }, WinLines = new[] { 4, 6 }, WinCash = 135, CreateTime = "12:00" } }
            });
            using (Servers s = EnterMachine(game))
            {
                // Opening the history sends SLT3, whose single record fills one pooled row; its
                // detail view draws the record's reels.
                Scene.Click(Find("Header/MenuOption/BtnNote"));
                GameObject row = null;
                Assert.True(Frames.Until(() => (row = Find("Feautures/PanelHistory/Popup/Background/Content/ScrollView/Content/startupPools_0.prefab(Clone)")) != null));
                Assert.Equal(new[] { "#301", "100", "135" }, new[] { Scene.Text(row, "txtSession"), Scene.Text(row, "txtBlind"), Scene.Text(row, "txtWin") });
                Scene.Click(row.transform.FindExisting("BtnDetail").gameObject);
                Assert.True(Frames.Until(() => Sprite("Feautures/PanelHistory/imgColumn3x3_3_2") == "sprites_6"));
            }
        }
    }
}
