/*
 * Covers the home lobby and the services around it against a scripted server: user info, game
 * tiles and their polling, switching to a game's own server, logout, server pushes, event pop-ups,
 * the top jackpot list, settings, the floating mini game button, badges, the promo pop-up,
 * language tables, avatar loading and its disk cache, sounds and asset bundles. Script merges
 * per-test replies over a base set that logs in as "tester" with id 77. Most tests walk to home
 * with ToHome, then click and poll with Frames.Until. Some tests instead call static services
 * directly and check the sprites, sources and callbacks they produce. Dispose logs out and turns
 * both sound flags back on, since the settings and sound tests switch them off in static state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using AppConfig;
using AssetBundles;
using CoUp.Modules.Sound;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.LoginTests;

namespace Game.Tests
{
    /// <summary>J06-J11, J15-J17: the home lobby (J45: the dog-racing tile) and its pop-ups and pushes; J52-J55: language, images, sound, bundles.</summary>
    public class HomeTests : IDisposable
    {
        public void Dispose()
        {
            LogOut();
            ClientConfig.Sound.ENABLE = true;
            ClientConfig.Sound.ENABLE_BGSOUND = true;
        }


        /// <summary>
        /// One entry of the ATH8 game list, serialized through Newtonsoft.Json. A non-zero port
        /// points the tile at its own server on loopback.
        /// </summary>
        static object Game(string id, bool active, bool show, long[] jackpots, long[] blinds, int port = 0, bool isEvent = false)
        {
            return new { GameID = id, Active = active, IsShow = show, Jackpots = jackpots, Blinds = blinds, IsEvent = isEvent, Address = "127.0.0.1", Port = port };
        }

        static long[] L(params long[] v) { return v; }

        /// <summary>Play now to home as "tester" (id 77); `more` adds or replaces code runs (ATH8 = the game list, EVN1 none by default).</summary>
        static string Script(Dictionary<string, object> more)
        {
            Dictionary<string, object> s = new Dictionary<string, object>
            {
                { "UDT0", Reply(new { LatestVersion = "4.0.2", BundleUrl = "bundles", PolicyUrl = "https://policy.example/", IsEpicCard = 1, GooglePurchase = new int[0] }) },
                { "ATH7", Reply(new { Username = "trial01", Password = "pw1234" }) },
                { "ATH0", Reply(new { UserId = 77, Nickname = "tester", Cash = 125000, CashSafe = 2500000, Avatar = "3", Session = "s77", GameId = "" }) },
                { "ATH8", Reply(new { Games = new object[0] }) }, { "EVN1", Reply(new { Popups = new int[0] }) },
                { "MSG1", Reply(new { Chats = new int[0] }) }, { "MBS1", Reply(new { Dices = new[] { 1, 2, 3 } }) }
            };
            // Keys in `more` replace the base replies, so a test can swap ATH8, EVN1 or UDT0. A
            // value may also be an array of replies, which the tests expect to be given in order.
            foreach (KeyValuePair<string, object> p in more) s[p.Key] = p.Value;
            return JsonConvert.SerializeObject(s);
        }


        static GameObject Home(string path) { return Scene.Find("HomeScene/" + path); }

        /// <summary>
        /// activeInHierarchy is false when any parent is inactive, and a missing object also counts
        /// as inactive.
        /// </summary>
        static bool Active(string path) { GameObject go = Scene.Find(path); return go != null && go.activeInHierarchy; }

        /// <summary>
        /// Returns null for a missing object instead of throwing, so it can be polled.
        /// </summary>
        static string TextAt(string path) { GameObject go = Scene.Find(path); return go == null ? null : go.ExistingComponent<Text>().text; }

        static List<string> ChildTexts(string path)
        {
            List<string> texts = new List<string>();
            foreach (Transform t in Scene.Find(path).transform)
                if (t.gameObject.activeSelf) texts.Add(t.gameObject.GetComponentInChildren<Text>().text);
            return texts;
        }

        /// <summary>What the stand-ins log while `act` runs (the web view and browser calls only log).</summary>
        static string Logged(Action act)
        {
            TextWriter old = Console.Error;
            StringWriter log = new StringWriter();
            // Captures Console.Error while `act` runs; the finally block restores the old writer
            // even when `act` throws.
            Console.SetError(log);
            try { act(); } finally { Console.SetError(old); }
            return log.ToString();
        }

        /// <summary>A 150x80 PNG on disk whose file URL contains `tag`.</summary>
        static string PngUrl(string tag)
        {
            // Moves the file behind a fresh CaptchaUrl to a name made of the tag and a GUID, so
            // each call yields a distinct file URL.
            string file = new Uri(CaptchaUrl()).LocalPath, named = Path.Combine(Path.GetDirectoryName(file), tag + "-" + Guid.NewGuid().ToString("N") + ".png");
            File.Move(file, named);
            return new Uri(named).AbsoluteUri;
        }

        [Fact]
        public void HomeShowsTheUserAndTheListedTilesAndPollsTheList()
        {
            Frames.Fresh();
            // SLOT3 is active and shown with two jackpots, MINI_POKER is inactive, TAI_XIU is
            // active but not shown, and XOSO is active and shown. CAO_THAP is not in the list at
            // all.
            object first = Reply(new { Games = new[] { Game("SLOT3", true, true, L(1000000, 2000000), L(100, 1000), isEvent: true), Game("MINI_POKER", false, true, L(500000), L(100)),
                Game("TAI_XIU", true, false, L(), L()), Game("XOSO", true, true, L(), L()) } });
            // The second list raises SLOT3's first jackpot to 1500000, which is what the polling
            // check waits for.
            object second = Reply(new { Games = new[] { Game("SLOT3", true, true, L(1500000, 2000000), L(100, 1000)) } });
            using (ServerProcess server = new ServerProcess(Script(new Dictionary<string, object> { { "ATH8", new[] { first, second } } })).UseAsLobby())
            {
                ToHome();
                Assert.Equal("tester", TextAt("HomeScene/txtUsername"));
                Assert.Equal("ID: 77", TextAt("HomeScene/txtUserId"));
                Assert.True(Frames.Until(() => TextAt("HomeScene/textUserCash") == "125.000"));
                // 2500000 in the safe is shortened to "2.5M", while the main balance is written in
                // full.
                Assert.Equal("2.5M", TextAt("HomeScene/textSafesCash"));

                // Tile objects are named after the game id plus "_4.0.2", the LatestVersion in
                // UDT0.
                Assert.True(Frames.Until(() => ChildTexts("HomeScene/SLOT3_4.0.2/Jackpots").Contains("2.000.000")));
                Assert.Equal(new[] { "1.000.000", "2.000.000" }, ChildTexts("HomeScene/SLOT3_4.0.2/Jackpots"));
                Assert.True(Active("HomeScene/SLOT3_4.0.2/IconEvent"));
                // An inactive tile shows its ComingSoon child and a grayscale material, with no
                // jackpot texts.
                Assert.True(Active("HomeScene/MINI_POKER_4.0.2/ComingSoon"));
                Assert.Equal("matGrayScale", Home("MINI_POKER_4.0.2").ExistingComponent<Image>().material.name);
                Assert.Empty(ChildTexts("HomeScene/MINI_POKER_4.0.2/Jackpots"));
                Assert.False(Active("HomeScene/TAI_XIU_4.0.2"));
                Assert.False(Active("HomeScene/CAO_THAP_4.0.2"));
                // XOSO is expected under the "_4.0.1" name, and its "_4.0.2" object is expected to
                // stay inactive.
                Assert.True(Active("HomeScene/XOSO_4.0.1"));
                Assert.False(Active("HomeScene/XOSO_4.0.2"));

                // Counts the ATH8 requests sent so far; a later larger count proves the list is
                // asked for again without any user action.
                int asked = Sent(server.Requests, "ATH8").Count;
                Assert.True(Frames.Until(() => ChildTexts("HomeScene/SLOT3_4.0.2/Jackpots")[0] == "1.500.000"));
                Assert.True(Sent(server.Requests, "ATH8").Count > asked);
                // Without a WelvaToImage in UDT0 the promo pop-up does not open.
                Assert.Null(Scene.Find("WelvaToInitializer/WelvaToPopup"));
            }
        }

        [Fact]
        public void ASwitchServerTileOpensItsGameThroughItsServerAndOtherTilesOpenInTheLobby()
        {
            Frames.Fresh();
            // A second server stands in for the dog-racing game and answers ATH0 only; it is not
            // made the lobby.
            using (ServerProcess game = new ServerProcess(@"{ ""ATH0"": { ""reply"": { ""UserId"": 77, ""Nickname"": ""tester"", ""Cash"": 125000, ""Session"": ""s77"", ""GameId"": ""DOG_RACING"" } } }"))
            {
                // Only DOG_RACING carries a port, that of the game server; the other tiles keep
                // port 0.
                object list = Reply(new { Games = new[] { Game("DOG_RACING", true, true, L(0), L(100), game.Port), Game("CAO_THAP", true, true, L(0), L(100)), Game("MINI_POKER", false, true, L(0), L(100)) } });
                using (new ServerProcess(Script(new Dictionary<string, object> { { "ATH8", list } })).UseAsLobby())
                {
                    ToHome();
                    Assert.True(Frames.Until(() => Active("HomeScene/CAO_THAP_4.0.2")));
                    // Clicking the inactive MINI_POKER tile must open nothing; CAO_THAP then opens
                    // inside the mini game holder.
                    Scene.Click("HomeScene/MINI_POKER_4.0.2");
                    Scene.Click("HomeScene/CAO_THAP_4.0.2");
                    EngineLoop.RunFor(0.5f);
                    Assert.True(Active("ButtonMiniGame/minigameHolder/CaoThap/inGame"));
                    Assert.False(Active("ButtonMiniGame/minigameHolder/MiniPoker"));
                    // Neither tile opened in the lobby has contacted the game server.
                    Assert.Empty(game.Requests);

                    Scene.Click("HomeScene/DOG_RACING_4.0.2");
                    Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "DuaChoScene"));
                    Assert.NotNull(Scene.Find("DuaChoScene").ExistingComponent<View.GamePlay.DuaCho.RacingDogView>());
                    // Opening DOG_RACING loads its scene and sends exactly one ATH0 to the game
                    // server.
                    Assert.Single(Sent(game.Requests, "ATH0"));
                }
            }
        }

        [Fact]
        public void LogoutAsksFirstThenSendsAth2AndReturnsToLogin()
        {
            Frames.Fresh();
            using (ServerProcess server = new ServerProcess(Script(new Dictionary<string, object>())).UseAsLobby())
            {
                ToHome();
                // The first back click only asks for confirmation.
                Scene.Click("HomeScene/btnBack");
                Assert.Equal("Bạn có muốn đăng xuất tài khoản?", TextAt("Static/tfPopups/ConfirmDialog(Clone)/txtMessage"));
                EngineLoop.RunFor(0.5f);
                // Closing the dialog keeps the user logged in on home and sends no ATH2.
                Scene.Click("Static/tfPopups/ConfirmDialog(Clone)/btnClose");
                EngineLoop.RunFor(1f);
                Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
                Assert.Empty(Sent(server.Requests, "ATH2"));
                Assert.True(ClientConfig.UserInfo.IS_LOGGED_IN);

                Scene.Click("HomeScene/btnBack");
                EngineLoop.RunFor(0.5f);
                // Confirming sends a single ATH2 and returns to the login scene, logged out.
                Scene.Click("Static/tfPopups/ConfirmDialog(Clone)/btnConfirm");
                Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "LoginScene" && Sent(server.Requests, "ATH2").Count == 1));
                Assert.False(ClientConfig.UserInfo.IS_LOGGED_IN);
            }
        }

        [Fact]
        public void LoggedInElsewhereClearsTheUserAndReturnsToLoginWithItsAlert()
        {
            Frames.Fresh();
            using (ServerProcess server = new ServerProcess(Script(new Dictionary<string, object>())).UseAsLobby())
            {
                ToHome();
                // An ATH0 push with a Message, sent while already logged in, clears the user id
                // and login flag.
                Push(server, "ATH0", new { Message = "logged in elsewhere" });
                Assert.True(Frames.Until(() => LastAlert() == "logged in elsewhere"));
                Assert.Equal(0L, ClientConfig.UserInfo.USER_ID);
                Assert.False(ClientConfig.UserInfo.IS_LOGGED_IN);
                Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "LoginScene"));
                EngineLoop.RunFor(0.5f);
                // The alert is still the most recent one after the scene change.
                Assert.Equal("logged in elsewhere", LastAlert());
            }
        }

        [Fact]
        public void CashPushUpdatesTheBalanceAndTheTickerTakesNewsAtTheEndOfAPass()
        {
            Frames.Fresh();
            using (ServerProcess server = new ServerProcess(Script(new Dictionary<string, object>())).UseAsLobby())
            {
                ToHome();
                // An ACC5 push sets the balance to Cash, alerts its Message and sets the VIP level
                // from VipId.
                Push(server, "ACC5", new { Cash = 300000, GiveCash = 175000, Message = "you got 175000", VipId = 2, VipPoint = 5 });
                Assert.True(Frames.Until(() => LastAlert() == "you got 175000"));
                Assert.True(Frames.Until(() => TextAt("HomeScene/textUserCash") == "300.000"));
                Assert.Equal(2, ClientConfig.UserInfo.VIP);

                const string ticker = "HomeScene/panelMSG2/txtMSG2";
                Push(server, "MSG2", new { Messages = new[] { "news 1", "news 2" } });
                // Messages are joined into one line, each followed by padding spaces.
                Assert.True(Frames.Until(() => TextAt(ticker) == "news 1       news 2       "));
                EngineLoop.RunFor(1f);
                float x = Scene.Find(ticker).transform.localPosition.x;
                EngineLoop.RunFor(1f);
                // The x position drops between two samples a second apart, so the ticker scrolls
                // left.
                Assert.True(Scene.Find(ticker).transform.localPosition.x < x);
                Push(server, "MSG2", new { Messages = new[] { "news 3" } });
                EngineLoop.RunFor(0.5f);
                // A MSG2 push in mid-pass leaves the current text in place.
                Assert.StartsWith("news 1", TextAt(ticker));
                // The new text replaces the old only once the running pass ends, hence the longer
                // time-out.
                Assert.True(Frames.Until(() => TextAt(ticker) == "news 3      ", 20));
            }
        }

        [Fact]
        public void EventPopupsShowOneAfterAnotherAndAnImageOpensItsLink()
        {
            Frames.Fresh();
            // The first pop-up is an image with a link and the second is text only; the second
            // must wait for the first to close.
            object popups = Reply(new { Popups = new object[] { new { UrlImage = PngUrl("event"), PopupType = 0, PopupInfo = "https://event.example/x" }, new { UrlImage = "", PopupType = 2, PopupInfo = "second event" } } });
            using (new ServerProcess(Script(new Dictionary<string, object> { { "EVN1", popups } })).UseAsLobby())
            {
                ToHome();
                const string img = "HomeScene/popupEVN1Parent/popupEVN1Img(Clone)";
                // The image pop-up is ready once its sprite has the 150-pixel texture width of the
                // loaded PNG.
                Assert.True(Frames.Until(() => Active(img + "/contentImage") && Scene.Find(img + "/contentImage").ExistingComponent<Image>().sprite.texture.width == 150));
                Assert.Null(Scene.Find("HomeScene/popupEVN1Parent/popupEVN1Text(Clone)"));
                // Clicking the image logs a window.open call with the link and "_blank".
                Assert.Contains("window.open('https://event.example/x','_blank')", Logged(() => Scene.Click(img + "/Child 0")));
                Scene.Click(img + "/closeButton");
                Assert.True(Frames.Until(() => TextAt("HomeScene/popupEVN1Parent/popupEVN1Text(Clone)/contentText") == "second event"));
            }
        }

        [Fact]
        public void EventsBoxListsTheShownEventsAndShowsAnEvn0Error()
        {
            Frames.Fresh();
            // A local builder for event entries; EventInfo is "info " plus the title, so the shown
            // info text reveals which event is selected.
            object Ev(int id, string title, bool isNew, bool show) { return new { EventId = id, Title = title, IsNew = isNew, IsShow = show, EventType = 0, UrlIcon = "", UrlImage = "", ImageLobby = "", EventInfo = "info " + title, JoinEvent = "", TopEvent = "" }; }
            // The first EVN0 request gets three events, one hidden; the second gets an error
            // reply.
            object[] evn0 = { Reply(new { Events = new[] { Ev(1, "A", true, true), Ev(2, "H", false, false), Ev(3, "B", false, true) } }), Reply(new { ErrorCode = 1, ErrorMsg = "events closed" }) };
            using (new ServerProcess(Script(new Dictionary<string, object> { { "EVN0", evn0 } })).UseAsLobby())
            {
                ToHome();
                Scene.Click("HomeScene/btnEvents");
                Assert.True(Frames.Until(() => TextAt("EventView/txtEventInfo") == "info A"));
                Assert.True(Active("EventView/container"));
                // Event 2 has IsShow false, so only A and B get tabs. Tabs are named "Event_" plus
                // the id, and only events with IsNew true show IconNew.
                Assert.Equal(new[] { "A", "B" }, ChildTexts("EventView/tabParent"));
                Assert.True(Active("EventView/tabParent/Event_1/IconNew"));
                Assert.False(Active("EventView/tabParent/Event_3/IconNew"));
                Scene.Click("EventView/tabParent/Event_3");
                Assert.Equal("info B", TextAt("EventView/txtEventInfo"));

                Scene.Click("EventView/btnClose");
                Assert.False(Active("EventView/container"));
                Scene.Click("HomeScene/btnEvents");
                // Reopening asks EVN0 again, and the error text takes the place of the event info.
                Assert.True(Frames.Until(() => TextAt("EventView/txtEventInfo") == "events closed"));
                EngineLoop.RunFor(0.1f);
                // After the error reply no tab stays active.
                Assert.Empty(ChildTexts("EventView/tabParent"));
            }
        }

        [Fact]
        public void TopJackpotsListTheFirstBlindLargestFirstAndATabSwitchesBlind()
        {
            Frames.Fresh();
            // For the first blind (100) the jackpots are SLOT3 1000000, CAO_THAP 700000 and
            // MINI_POKER 500000. For the second blind (1000) they are SLOT3 2000000 and CAO_THAP
            // 3000000, and MINI_POKER has no second entry.
            object list = Reply(new { Games = new[] { Game("SLOT3", true, true, L(1000000, 2000000), L(100, 1000)), Game("MINI_POKER", true, true, L(500000), L(100)), Game("CAO_THAP", true, true, L(700000, 3000000), L(100, 1000)) } });
            using (new ServerProcess(Script(new Dictionary<string, object> { { "ATH8", list } })).UseAsLobby())
            {
                ToHome();
                const string top = "TopHuInitializer/prefab(Clone)/";
                // Waits until the list has three entries and the named item shows 1.000.000, so
                // the list has been filled from ATH8.
                Assert.True(Frames.Until(() => Scene.Find(top + "jackpotParent") != null && ChildTexts(top + "jackpotParent").Count == 3 && TextAt(top + "jackpotParent/startupPools_12.prefab(Clone)/moneyTxt") == "1.000.000"));
                Assert.Equal(Vector3.one, Scene.Find(top + "container").transform.localScale);
                Transform items = Scene.Find(top + "jackpotParent").transform;
                // Items are sorted largest first, so child 0 is SLOT3 and shows its display name
                // and icon top_slot3.
                Assert.Equal("Chim điên", Scene.Text(items.GetChild(0).gameObject, "gameName"));
                Assert.Equal("700.000", Scene.Text(items.GetChild(1).gameObject, "moneyTxt"));
                Assert.Equal("Mini poker", Scene.Text(items.GetChild(2).gameObject, "gameName"));
                Assert.Equal("top_slot3", items.GetChild(0).FindExisting("iconImage").gameObject.ExistingComponent<Image>().sprite.name);

                Transform tabs = Scene.Find(top + "blindTabParent").transform;
                Assert.Equal("100", tabs.GetChild(0).gameObject.ExistingComponent<Text>().text);
                // Blind tab labels use the short form, so 1000 becomes "1K".
                Assert.Equal("1K", tabs.GetChild(1).gameObject.ExistingComponent<Text>().text);
                Scene.Click(tabs.GetChild(1).gameObject);
                // After the switch to blind 1000, CAO_THAP's 3000000 comes before SLOT3's 2000000,
                // and MINI_POKER drops out, leaving two items.
                Assert.True(Frames.Until(() => Scene.Text(items.GetChild(0).gameObject, "moneyTxt") == "3.000.000"));
                Assert.Equal("Cao thấp", Scene.Text(items.GetChild(0).gameObject, "gameName"));
                Assert.Equal("2.000.000", Scene.Text(items.GetChild(1).gameObject, "moneyTxt"));
                Assert.Equal(2, ChildTexts(top + "jackpotParent").Count);
                // The selected tab is yellow and the others are white.
                Assert.Equal(Color.yellow, tabs.GetChild(1).gameObject.ExistingComponent<Text>().color);
                Assert.Equal(Color.white, tabs.GetChild(0).gameObject.ExistingComponent<Text>().color);
                Scene.Click(tabs.GetChild(0).gameObject);
                Assert.True(Frames.Until(() => ChildTexts(top + "jackpotParent").Count == 3 && Scene.Text(items.GetChild(2).gameObject, "moneyTxt") == "500.000"));
                // Returning to blind 100 restores the three items in descending order.
                Assert.Equal("1.000.000 700.000 500.000", string.Join(" ", Scene.Text(items.GetChild(0).gameObject, "moneyTxt"), Scene.Text(items.GetChild(1).gameObject, "moneyTxt"), Scene.Text(items.GetChild(2).gameObject, "moneyTxt")));
            }
        }

        [Fact]
        public void SettingsToggleAndStoreSoundAndMusicAndThePolicyOpensInTheWebView()
        {
            Frames.Fresh();
            using (new ServerProcess(Script(new Dictionary<string, object>())).UseAsLobby())
            {
                ToHome();
                Scene.Click("HomeScene/btnMenu");
                Assert.True(Frames.Until(() => Active("HomeScene/popupSettings/btnSoundOn") && Active("HomeScene/popupSettings/btnMusicOn")));
                Scene.Click("HomeScene/popupSettings/btnSoundOn");
                Scene.Click("HomeScene/popupSettings/btnMusicOn");
                Assert.False(ClientConfig.Sound.ENABLE);
                Assert.False(ClientConfig.Sound.ENABLE_BGSOUND);
                // The defaults passed are the opposite of the expected values, so each assert
                // proves that a value was stored and not just read back as a default.
                Assert.Equal(0, PlayerPrefs.GetInt("sound_enable", 1));
                Assert.Equal(0, PlayerPrefs.GetInt("bgsound_enable", 1));
                Assert.True(Active("HomeScene/popupSettings/btnSoundOff"));
                Assert.False(Active("HomeScene/popupSettings/btnSoundOn"));
                Scene.Click("HomeScene/popupSettings/btnSoundOff");
                Assert.True(ClientConfig.Sound.ENABLE);
                Assert.Equal(1, PlayerPrefs.GetInt("sound_enable", 0));
                Scene.Click("HomeScene/popupSettings/btnChangeLanguage");
                // The language button only shows a notice alert.
                Assert.Equal("Chức năng sắp ra mắt.", LastAlert());

                // The policy button loads PolicyUrl from UDT0 in the web view, which in these
                // tests only logs the load.
                Assert.Contains("UniWebView: load https://policy.example/", Logged(() => { Scene.Click("SettingView/btnPolicy"); EngineLoop.RunFor(0.5f); }));
                Assert.True(Active("SettingView/popupPolicyParent/popupPolicy(Clone)"));
            }
        }

        [Fact]
        public void FloatingButtonOpensItsPanelMiniPokerAndCaoThap()
        {
            Frames.Fresh();
            using (new ServerProcess(Script(new Dictionary<string, object>())).UseAsLobby())
            {
                ToHome();
                // The floating button hides itself and shows its panel.
                Scene.Click("ButtonMiniGame/btnButton");
                Assert.True(Active("ButtonMiniGame/btnPanel"));
                Assert.False(Active("ButtonMiniGame/btnButton"));
                Scene.Click("ButtonMiniGame/btnMiniPoker");
                Assert.True(Frames.Until(() => Active("ButtonMiniGame/minigameHolder/MiniPoker/inGame")));
                // Opening a mini game closes the panel and brings the floating button back.
                Assert.True(Frames.Until(() => Active("ButtonMiniGame/btnButton") && !Active("ButtonMiniGame/btnPanel")));
                Scene.Click("ButtonMiniGame/btnButton");
                Scene.Click("ButtonMiniGame/btnCaoThap");
                Assert.True(Frames.Until(() => Active("ButtonMiniGame/minigameHolder/CaoThap/inGame")));
            }
        }

        [Fact]
        public void BadgePushesSetTheBadgesAndNegativeCountsKeepThem()
        {
            Frames.Fresh();
            using (ServerProcess server = new ServerProcess(Script(new Dictionary<string, object>())).UseAsLobby())
            {
                ToHome();
                Assert.False(Active("HomeScene/imgBadgerMail"));
                // DotChat 1 shows the admin chat badge and DotMail 0 keeps the mail badge hidden;
                // TotalMsg and InviteTotal set the chat and friend counts.
                Push(server, "ATH2", new { DotChat = 1, DotMail = 0, TotalMsg = 4, InviteTotal = 2 });
                Assert.True(Frames.Until(() => TextAt("HomeScene/imgBadgeChat/Child 0") == "4"));
                Assert.Equal("2", TextAt("HomeScene/imgBadgeFriends/Child 0"));
                Assert.True(Active("HomeScene/imgBadgeChatAdmin"));
                Assert.False(Active("HomeScene/imgBadgerMail"));

                // Negative values leave the earlier badges as they were, while InviteTotal 3 still
                // updates.
                Push(server, "ATH2", new { DotChat = -1, DotMail = -1, TotalMsg = -1, InviteTotal = 3 });
                Assert.True(Frames.Until(() => TextAt("HomeScene/imgBadgeFriends/Child 0") == "3"));
                Assert.Equal("4", TextAt("HomeScene/imgBadgeChat/Child 0"));
                Assert.True(Active("HomeScene/imgBadgeChatAdmin"));

                // An ATH1 push with Type 1 turns the mail badge on.
                Push(server, "ATH1", new { Message = "new mail", Type = 1 });
                Assert.True(Frames.Until(() => Active("HomeScene/imgBadgerMail")));
                // ACC10 sets the friend count from InviteTotal and the chat count from MsgTotal.
                Push(server, "ACC10", new { InviteTotal = 5, MsgTotal = 7 });
                Assert.True(Frames.Until(() => TextAt("HomeScene/imgBadgeChat/Child 0") == "7"));
                Assert.Equal("5", TextAt("HomeScene/imgBadgeFriends/Child 0"));
            }
        }

        [Fact]
        public void ServerAlertPushShowsItsMessage()
        {
            Frames.Fresh();
            using (ServerProcess server = new ServerProcess(Script(new Dictionary<string, object>())).UseAsLobby())
            {
                ToHome();
                Push(server, "MSG0", new { Message = "server notice" });
                Assert.True(Frames.Until(() => LastAlert() == "server notice"));
            }
        }

        [Fact]
        public void WelvaToPopupOpensOnTheFirstHomeVisitWithTheUdt0ImageAndItsButtonOpensTheUdt0Link()
        {
            Frames.Fresh();
            // UDT0 carries an image and a link for the promo pop-up, which should open by itself
            // on the first home visit.
            object udt0 = Reply(new { LatestVersion = "4.0.2", BundleUrl = "bundles", IsEpicCard = 1, GooglePurchase = new int[0], WelvaToImage = PngUrl("promo"), WelvaToUrl = "https://promo.example/" });
            using (new ServerProcess(Script(new Dictionary<string, object> { { "UDT0", udt0 } })).UseAsLobby())
            {
                ToHome();
                const string popup = "WelvaToInitializer/WelvaToPopup/";
                Assert.True(Frames.Until(() => Scene.Find(popup + "panelImage") != null && Scene.Find(popup + "panelImage").ExistingComponent<Image>().sprite.texture.width == 150));
                Assert.True(Frames.Until(() => Active(popup + "bgHide")));
                // With no browser present, the button's external call is only logged, so the
                // logged text is what the test checks.
                Assert.Contains("Application.ExternalCall (no browser): window.open https://promo.example/ _blank", Logged(() => Scene.Click(popup + "btnWelvaTo")));
            }
        }

        [Fact]
        public void AChosenLanguageLoadsItsTableAndLocalizedTextsFollow()
        {
            Frames.Fresh();
            // The language is kept here and restored in finally, because LANGUAGE_CODE is static
            // and outlives the test.
            string before = ClientConfig.Language.LANGUAGE_CODE;
            GameObject label = new GameObject("label");
            Text text = label.AddComponent<Text>();
            label.AddComponent<LangLocalize>().Key = "Quick";
            try
            {
                ClientConfig.Language.LANGUAGE_CODE = "vi";
                // One frame runs after the first switch so that the new label picks up the table;
                // the later switches update the text with no frame.
                EngineLoop.RunFrame();
                Assert.Equal("Nhanh", text.text);
                ClientConfig.Language.LANGUAGE_CODE = "en";
                Assert.Equal("Quick", text.text);
                ClientConfig.Language.LANGUAGE_CODE = "vi";
                Assert.Equal("Nhanh", text.text);
                // The chosen code is saved under the pref key "pref_lan".
                Assert.Equal("vi", PlayerPrefs.GetString("pref_lan", ""));
                ClientConfig.Language.LANGUAGE_CODE = "th";
                // An unsupported code "th" gives the same text as "en".
                Assert.Equal("Quick", text.text);
                // A key missing from the table is returned unchanged.
                Assert.Equal("no.such.key", ClientConfig.Language.GetText("no.such.key"));
            }
            finally { ClientConfig.Language.LANGUAGE_CODE = before; }
        }

        [Fact]
        public void AvatarsComeFromTheAtlasByNumberAndSocialPicturesFromTheWebThenTheDiskCache()
        {
            Frames.Fresh();
            Image image = new GameObject("avatar").AddComponent<Image>();
            Sprite got = null;
            ImageLoader.OnFinishCallback done = s => got = s;
            // A numeric string picks the atlas sprite with that number, padded to two digits: "3"
            // gives img_avatar_03. A string that is not a number gives img_avatar_00.
            Run(ImageLoader.HTTPLoadImage(image, "3", done));
            Assert.True(Frames.Until(() => got != null));
            Assert.Equal("img_avatar_03", image.sprite.name);
            got = null;
            Run(ImageLoader.HTTPLoadImage(image, "not-a-number", done));
            Assert.True(Frames.Until(() => got != null));
            Assert.Equal("img_avatar_00", image.sprite.name);

            // The cache file is named by the URL's base64; a '/' in it would name a folder that does not exist.
            string url;
            do url = PngUrl("facebook"); while (Convert.ToBase64String(Encoding.UTF8.GetBytes(url)).Contains("/"));
            // The cache file sits one folder above persistentDataPath and is named by the URL's
            // base64 plus ".png".
            string cache = string.Format("{0}/../{1}.png", Application.persistentDataPath, Convert.ToBase64String(Encoding.UTF8.GetBytes(url)));
            got = null;
            Run(ImageLoader.HTTPLoadImage(image, url, done));
            Assert.True(Frames.Until(() => got != null));
            Assert.Equal(150, image.sprite.texture.width);
            // The first load of the URL reads the PNG and writes the cache file.
            Assert.True(File.Exists(cache));
            // With the source deleted, the second load can only succeed from the cache, and the
            // 80-pixel height shows it did.
            File.Delete(new Uri(url).LocalPath);
            image.sprite = null;
            got = null;
            Run(ImageLoader.HTTPLoadImage(image, url, done));
            Assert.True(Frames.Until(() => got != null));
            Assert.Equal(80, image.sprite.texture.height);
            File.Delete(cache);

            got = null;
            // With both the source and the cache gone, the load falls back to the default avatar
            // img_avatar_00.
            Run(ImageLoader.HTTPLoadImage(image, url, done));
            Assert.True(Frames.Until(() => got != null));
            Assert.Equal("img_avatar_00", image.sprite.name);
        }

        /// <summary>
        /// Coroutines need a MonoBehaviour to host them, so each call adds a new object carrying
        /// the empty Runner.
        /// </summary>
        static void Run(System.Collections.IEnumerator routine) { new GameObject("runner").AddComponent<Runner>().StartCoroutine(routine); }

        sealed class Runner : MonoBehaviour { }

        [Fact]
        public void SoundsAreMappedAtTheSplashAndPlayAndStopAsTheSettingsAllow()
        {
            Frames.Fresh();
            using (new ServerProcess(Script(new Dictionary<string, object>())).UseAsLobby())
            {
                ToLogin();
                // The SoundHelper object exists once the login scene has loaded, and it holds one
                // AudioSource per clip; Source finds one by clip name.
                GameObject helper = Scene.Find("SoundHelper");
                AudioSource Source(string clip) { return Array.Find(helper.GetComponentsInChildren<AudioSource>(), a => a.clip.name == clip); }

                ClientConfig.Sound.PlaySound(ClientConfig.Sound.SoundId.ButtonClick);
                Assert.True(Source("ButtonClick").playing);
                Assert.False(Source("ButtonClick").loop);
                // With ENABLE off, a one-shot sound is not played.
                ClientConfig.Sound.ENABLE = false;
                ClientConfig.Sound.PlaySound(ClientConfig.Sound.SoundId.Slot_ItemMoving);
                Assert.False(Source("item_move").playing);

                ClientConfig.Sound.PlayLoopSound(ClientConfig.Sound.SoundId.Background_Pokemon);
                AudioSource music = Source("background_slot_53");
                Assert.True(music.playing && music.loop);
                // Turning ENABLE_BGSOUND off stops the looping music that is already playing, and
                // later PlayLoopSound calls do not start it.
                ClientConfig.Sound.ENABLE_BGSOUND = false;
                Assert.False(music.playing);
                ClientConfig.Sound.PlayLoopSound(ClientConfig.Sound.SoundId.Background_Pokemon);
                Assert.False(music.playing);
                ClientConfig.Sound.ENABLE_BGSOUND = true;
                // Turning it back on resumes the music.
                Assert.True(music.playing);
                ClientConfig.Sound.StopSound(ClientConfig.Sound.SoundId.Background_Pokemon);
                Assert.False(music.playing);
            }
        }

        [Fact]
        public void BundlesHandOutPrefabCopiesCachedSpritesAndScenes()
        {
            Frames.Fresh();
            List<GameObject> copies = new List<GameObject>();
            bool failed = false, nullGiven = false;
            // Loads are asynchronous, so no copy exists right after the calls. The unknown prefab
            // name must call the failure callback and never the success callback with null.
            LoadAssetBundle.LoadPrefab(TagAssetBundle.Tag_Prefab.TAG_PREFAB_HOME, "WelvaToPopup", copies.Add);
            LoadAssetBundle.LoadPrefab(TagAssetBundle.Tag_Prefab.TAG_PREFAB_HOME, "WelvaToPopup", copies.Add);
            LoadAssetBundle.LoadPrefab(TagAssetBundle.Tag_Prefab.TAG_PREFAB_HOME, "NoSuchPopup", go => nullGiven = true, () => failed = true);
            Assert.Empty(copies);
            Assert.True(Frames.Until(() => copies.Count == 2 && failed));
            Assert.False(nullGiven);
            // Each load gives a separate copy, named after the prefab and carrying its component.
            Assert.NotSame(copies[0], copies[1]);
            Assert.Equal("WelvaToPopup", copies[0].name);
            Assert.NotNull(copies[1].ExistingComponent<WelvaToScript>());

            List<Sprite> sprites = new List<Sprite>();
            LoadAssetBundle.LoadSpriteToAtlas(TagAssetBundle.Tag_UI.TAG_UI_HOME, TagAssetBundle.AtlasName.HOME_ATLAS, "top_slot3", sprites.Add);
            Assert.True(Frames.Until(() => sprites.Count == 1));
            LoadAssetBundle.LoadSpriteToAtlas(TagAssetBundle.Tag_UI.TAG_UI_HOME, TagAssetBundle.AtlasName.HOME_ATLAS, "top_slot3", sprites.Add);
            Assert.True(Frames.Until(() => sprites.Count == 2));
            // Sprites are cached, so two loads of the same name give the same instance.
            Assert.Same(sprites[0], sprites[1]);
            Assert.Equal("top_slot3", sprites[0].name);

            bool loaded = false;
            // The last argument is 0.5; after 0.3 s of engine time the callback has not yet run,
            // and later the login scene becomes active.
            LoadAssetBundle.LoadScene(TagAssetBundle.Tag_Scene.TAG_SCENE_LOGIN, TagAssetBundle.SceneName.LOGIN_SCENE, () => loaded = true, 0.5f);
            EngineLoop.RunFor(0.3f);
            Assert.False(loaded);
            Assert.True(Frames.Until(() => loaded));
            Assert.Equal("LoginScene", SceneManager.GetActiveScene().name);
        }
    }
}
