/*
 * Drives the Cao Thap mini game panel against a scripted server process. Each test builds extra
 * replies keyed by request code and hands them to Script with a first argument (50000 or 500). It
 * opens the panel from its home tile, clicks panel buttons, then checks the request fields sent,
 * the panel's sprites, texts and button states, and CASH_GOLD. Every small helper resolves a path
 * under the panel root, so Open has to run first: until the panel exists, Find can return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppConfig;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.LoginTests;
using static Game.Tests.MiniPokerTests;

namespace Game.Tests
{
    /// <summary>J48 Cao Thap (high-low cards): opened from its home tile over the home scene.</summary>
    public class CaoThapTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test and disposes it afterwards, so every test ends
        /// logged out.
        /// </summary>
        public void Dispose() { LogOut(); }

        static GameObject Find(string path) { return Scene.Find("ButtonMiniGame/minigameHolder/CaoThap/" + path); }

        static string TextOf(string path) { return Find(path).ExistingComponent<Text>().text; }

        static string SpriteOf(string path) { return Find(path).ExistingComponent<Image>().sprite.name; }

        /// <summary>
        /// A button counts as usable only when it is active in the hierarchy and its Button is
        /// interactable, so a hidden but interactable button still counts as off.
        /// </summary>
        static bool On(string button) { return Find(button).activeInHierarchy && Find(button).ExistingComponent<Button>().interactable; }

        /// <summary>A drawn card, the round going on: the stake now, the prizes for higher and lower, the cards so far.</summary>
        static object Card(int card, long blind, long high, long low, int[] history, int aces = 0)
        {
            // CurrentCash becomes the client balance, so every Card reply sets CASH_GOLD to 49000
            // while a round runs. A prize of 0 turns its button off, as HighCash 0 does for
            // btnHight after the second card.
            return Reply(new { CurrentCash = 49000, CurrentSilver = 9000, CurrentBlind = blind, HighCash = high, LowCash = low, CurrentCard = card, CardHistories = history, JackpotCards = aces, RemainTime = 120, IsContinue = true });
        }

        /// <summary>Home, then the Cao Thap tile; returns once `ready` holds (the HOL0 state has reached the panel).</summary>
        static void Open(Func<bool> ready)
        {
            ToHome();
            GameObject tile = null;
            // The lambda assigns tile as a side effect so the found object can be clicked after
            // the wait, and the tile must be active as well as present.
            Assert.True(Frames.Until(() => (tile = Scene.Find("HomeScene/CAO_THAP_4.0.2")) != null && tile.activeInHierarchy));
            Scene.Click(tile);
            // The btnPlay null check comes first because ready usually calls On, which
            // dereferences Find's result and would throw before the panel is built.
            Assert.True(Frames.Until(() => Find("btnPlay") != null && ready()));
        }

        [Fact]
        public void RoundFromTheTileDrawsACardGoesHigherAndTakesThePrize()
        {
            Frames.Fresh();
            // HOL1 answers the play click with the first card. HOL2 is a list answered in order:
            // the first entry answers the higher choice, and the second answers the take-prize
            // click with the new balance 50500 and CurrentCard 0.
            Dictionary<string, object> more = new Dictionary<string, object>
            {
                { "HOL1", Card(92, 1000, 1500, 3000, new[] { 92 }) },
                { "HOL2", new[] { Card(143, 1500, 0, 2000, new[] { 92, 143 }, 1), Reply(new { CurrentCash = 50500, CurrentSilver = 9000, CurrentBlind = 1500, CurrentCard = 0 }) } }
            };
            using (ServerProcess server = new ServerProcess(Script(50000, more)).UseAsLobby())
            {
                Open(() => On("btnPlay"));
                // JKP0 goes out when the panel opens, and its fields 10, 11 and 22 must read 100,
                // CAO_THAP and 0.
                Assert.Equal("100 CAO_THAP 0", string.Join(" ", First(server.Requests, "JKP0")["10"], First(server.Requests, "JKP0")["11"], First(server.Requests, "JKP0")["22"]));

                // Bet1 picks the 1000 stake that HOL1 field 11 carries below.
                Scene.Click(Find("tfButtonPayBets/Bet1"));
                Scene.Click(Find("btnPlay"));
                // The card sprite and the high prize come from the HOL1 reply: HighCash 1500 shows
                // as 1.500, with a dot as the thousands separator.
                Assert.True(Frames.Until(() => SpriteOf("card") == "sprCards_34" && TextOf("textHighCash") == "1.500"));
                Assert.Equal("1000 0", First(server.Requests, "HOL1")["11"] + " " + First(server.Requests, "HOL1")["22"]);
                Assert.Equal(new[] { "1.000", "3.000" }, new[] { TextOf("textCurCash"), TextOf("textLowCash") });
                // During a round, higher and lower are on, taking the prize is off until a choice
                // is won, and btnPlay is hidden.
                Assert.Equal(new[] { true, true, false, false }, new[] { On("btnHight"), On("btnLow"), On("btnAnNon"), Find("btnPlay").activeSelf });
                Assert.Equal(49000, ClientConfig.UserInfo.CASH_GOLD);

                Scene.Click(Find("btnHight"));
                Assert.True(Frames.Until(() => SpriteOf("card") == "sprCards_0" && TextOf("textCurCash") == "1.500"));
                // Field 19 of HOL2 is 2 for higher here, 1 for lower in the next test and 0 for
                // taking the prize.
                Assert.Equal(2, (long)First(server.Requests, "HOL2")["19"]);
                // HighCash 0 in this reply turns btnHight off, while lower and take stay on.
                Assert.Equal(new[] { false, true, true }, new[] { On("btnHight"), On("btnLow"), On("btnAnNon") });
                // Only active history slots count, one per CardHistories entry, and each one's
                // label is the Text on its first child.
                Assert.Equal(new[] { "9", "A" }, Find("tfHistories").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.GetChild(0).gameObject.ExistingComponent<Text>().text));
                // JackpotCards 1 lights only the first ace marker.
                Assert.True(Find("tfCardAces/Ace0").activeSelf && !Find("tfCardAces/Ace1").activeSelf);

                Scene.Click(Find("btnAnNon"));
                Assert.True(Frames.Until(() => Find("imgWinEffect").activeSelf && On("btnPlay")));
                // Taking the prize sends a second HOL2 whose field 19 is 0.
                Assert.True(Frames.Until(() => Sent(server.Requests, "HOL2").Count == 2 && (long)Sent(server.Requests, "HOL2")[1]["19"] == 0));
                // The effect shows the 1500 stake in short form as +1.5K with a trailing space,
                // and the balance becomes the reply's CurrentCash of 50500.
                Assert.Equal("+1.5K ", TextOf("textWinEffect"));
                Assert.Equal(50500, ClientConfig.UserInfo.CASH_GOLD);
            }
        }

        [Fact]
        public void ARoundInProgressResumesFromHol0LowerSendsItsChoiceAndTheServerClosesItWithHol5()
        {
            Frames.Fresh();
            Dictionary<string, object> more = new Dictionary<string, object>
            {
                { "HOL0", Reply(new { Blind = 1000, CurrentBlind = 1800, HighCash = 9000, LowCash = 2400, CurrentCard = 52, CardHistories = new[] { 92, 52 }, RemainTime = 60 }) },
                { "HOL2", Card(22, 2400, 2600, 0, new[] { 92, 52, 22 }) }
            };
            using (ServerProcess server = new ServerProcess(Script(50000, more)).UseAsLobby())
            {
                // Resuming is ready once btnAnNon is usable, since btnPlay stays hidden.
                Open(() => On("btnAnNon"));
                // Blind 1000 selects Bet1, and CurrentBlind 1800 becomes the current stake 1.800.
                Assert.Equal(new[] { "sprCards_30", "sprBtnBetSelected", "1.800" }, new[] { SpriteOf("imgCurCard"), SpriteOf("tfButtonPayBets/Bet1"), TextOf("textCurCash") });
                Assert.Equal(new[] { false, false, true, true }, new[] { Find("btnPlay").activeSelf, On("tfButtonPayBets/Bet0"), On("btnHight"), On("btnLow") });

                Scene.Click(Find("btnLow"));
                Assert.True(Frames.Until(() => SpriteOf("card") == "sprCards_27" && TextOf("textCurCash") == "2.400"));
                Assert.Equal(1, (long)First(server.Requests, "HOL2")["19"]);
                // LowCash 0 in the HOL2 reply turns btnLow off, the mirror of HighCash 0 in the
                // first test.
                Assert.Equal(new[] { true, false }, new[] { On("btnHight"), On("btnLow") });

                // The server pushes HOL5 without a request and it ends the round: CurrentBlind
                // 2500 is the prize shown, and CurrentCash 61000 is the new balance.
                Push(server, "HOL5", new { CurrentCash = 61000, CurrentBlind = 2500, CurrentSilver = 9000 });
                Assert.True(Frames.Until(() => Find("imgWinEffect").activeSelf && On("btnPlay")));
                // The timer reads 00:00 once the server has closed the round.
                Assert.Equal(new[] { "+2.5K ", "00:00" }, new[] { TextOf("textWinEffect"), TextOf("textTimeLeft") });
                Assert.Equal(new[] { false, false, true }, new[] { On("btnHight"), On("btnLow"), On("tfButtonPayBets/Bet0") });
                Assert.Equal(61000, ClientConfig.UserInfo.CASH_GOLD);
            }
        }

        [Fact]
        public void StartOverTheBalanceIsRefusedWithTheTopUpPromptAndAServerRefusalWithItsToast()
        {
            Frames.Fresh();
            Dictionary<string, object> more = new Dictionary<string, object>
            {
                { "HOL1", Reply(new { ErrorCode = 2, ErrorMsg = "Bạn đang chơi ở nơi khác" }) }
            };
            // With 500 as the first Script argument, CASH_GOLD stays 500 throughout, which is
            // below the 1000 stake of Bet1.
            using (ServerProcess server = new ServerProcess(Script(500, more)).UseAsLobby())
            {
                Open(() => On("btnPlay"));
                Scene.Click(Find("tfButtonPayBets/Bet1"));
                Scene.Click(Find("btnPlay"));
                // Bet1's 1000 exceeds the 500 balance, so the client raises the top-up confirm
                // dialog by itself.
                Assert.True(Frames.Until(() => TaiXiuTests.Popups("ConfirmDialog").Contains("Số dư không đủ, vui lòng nạp thêm.")));
                // Frames.Until with a 0.5 second limit returns false here, which shows that no
                // HOL1 left the client.
                Assert.False(Frames.Until(() => Sent(server.Requests, "HOL1").Count > 0, 0.5f));
                Assert.True(On("btnPlay") && On("tfButtonPayBets/Bet0"));

                Scene.Click(Find("tfButtonPayBets/Bet0"));
                Scene.Click(Find("btnPlay"));
                // Right after the click, before any reply arrives, play and the stake buttons are
                // locked.
                Assert.False(On("btnPlay") || On("tfButtonPayBets/Bet1"));
                Assert.True(Frames.Until(() => Find("toast").activeSelf && TextOf("toast/textMessage") == "Bạn đang chơi ở nơi khác"));
                Assert.Equal(100, (long)First(server.Requests, "HOL1")["11"]);
                // The refusal unlocks them again and leaves the balance untouched.
                Assert.True(On("btnPlay") && On("tfButtonPayBets/Bet1"));
                Assert.Equal(500, ClientConfig.UserInfo.CASH_GOLD);
            }
        }

        [Fact]
        public void HistoryAndGuideOpenOverTheGame()
        {
            Frames.Fresh();
            Dictionary<string, object> more = new Dictionary<string, object>
            {
                { "HOL3", Reply(new { Histories = new[] { new { GameSession = 21, Blind = 1000, Cards = new[] { 92, 143 }, WinCash = 1500, CreateTime = "2024-01-03 11:00" } } }) }
            };
            using (ServerProcess server = new ServerProcess(Script(50000, more)).UseAsLobby())
            {
                Open(() => On("btnPlay"));
                Scene.Click(Find("btnHistory"));
                Assert.True(Frames.Until(() => Find("popupHistory/listContent/Row(Clone)/Session") != null));
                // Each cell of the history row maps one reply field, and Blind and WinCash are
                // formatted like stakes.
                Assert.Equal(new[] { "21", "2024-01-03 11:00", "1.000", "1.500" }, new[] { "Session", "Time", "Blind", "Win" }.Select(t => TextOf("popupHistory/listContent/Row(Clone)/" + t)));

                // The shared Guide helper is handed the panel root path, the same prefix that Find
                // uses.
                Guide("ButtonMiniGame/minigameHolder/CaoThap/");
            }
        }
    }
}
