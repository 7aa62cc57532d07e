/*
 * Tests the home pop-ups (who-trust list, friends tabs, profile relation buttons, VIP ranking,
 * admin chat and private chat) and the emote picker in a Tai Xiu game, each against a scripted
 * server. The constructor clears the pop-ups' static load flags and Dispose logs out, so each test
 * starts from login with pop-ups that load anew. Home adds the login replies to a test's script,
 * starts the lobby server process and walks to the home scene. Helpers find objects under
 * Static/tfPopupFeatures, read Text components and the active pooled rows, and read request
 * parameters by enum code. Tests click, wait with Frames.Until and assert on the requests the
 * server logged.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using GameProtocol.ACC;
using GameProtocol.MSG;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.LoginTests;

namespace Game.Tests
{
    /// <summary>J32-J38: the social pop-ups opened from home (and the emote picker in a game).</summary>
    public class SocialTests : IDisposable
    {
        /// <summary>Each test is a fresh run of the program: the pop-ups' load-once flags start cleared.</summary>
        public SocialTests()
        {
            // The flags are static, so without this reset a pop-up loaded by an earlier test in
            // the same process would skip loading. GetField returns null for a missing field,
            // which makes the constructor throw.
            foreach (Type t in new[] { typeof(epic.popup.PopupProfileScript), typeof(epic.popup.PopupFriendsScript), typeof(epic.home.PopupWhoTrustScript), typeof(epic.popup.ChatAdminDialog), typeof(epic.popup.PopupChatWithOtherUser) })
                foreach (string flag in new[] { "inited", "initing" })
                    t.GetField(flag, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        }

        /// <summary>
        /// Logging out lets the next test's Home go through login again.
        /// </summary>
        public void Dispose() { LogOut(); }


        /// <summary>Play now to home; `rest` adds code runs to the lobby script.</summary>
        static ServerProcess Home(Dictionary<string, object> rest)
        {
            Frames.Fresh();
            // These login replies overwrite any same keys in the test's script: the player logs in
            // as user 7 with 100000 cash.
            rest["UDT0"] = Reply(new { LatestVersion = "4.0.2", BundleUrl = "bundles", IsEpicCard = 1, GooglePurchase = new int[0] });
            rest["ATH7"] = Reply(new { Username = "trial01", Password = "pw1234" });
            rest["ATH0"] = Reply(new { UserId = 7, Nickname = "bob", Cash = 100000, Session = "s1", Avatar = "" });
            // The whole dictionary becomes the server's script, so every reply a test needs must
            // be in it before this point.
            ServerProcess server = new ServerProcess(JsonConvert.SerializeObject(rest)).UseAsLobby();
            // If reaching home fails, the server process is disposed before the exception is
            // rethrown unchanged, so no process is left running.
            try { ToHome(); }
            catch (Exception) { server.Dispose(); throw; }
            return server;
        }

        /// <summary>
        /// Every row has Trust 3, VipPoint 1500, Vip 2 and VipName "Gold". The tests expect these
        /// as the star text "3", the level "Point.1.5K" and the sprite "sprVips_2"; a totalMsg
        /// above zero shows the message badge.
        /// </summary>
        static object Row(long id, string nickname, int totalMsg = 0) { return new { UserId = id, Nickname = nickname, Avatar = "", Language = "vi", Trust = 3, totalMsg = totalMsg, Vip = 2, VipName = "Gold", VipPoint = 1500 }; }

        /// <summary>
        /// An empty rows list, as in Rows(2), gives an empty page.
        /// </summary>
        static object Rows(int page, params object[] rows) { return Reply(new { Histories = rows, Page = page }); }

        /// <summary>
        /// The profile's buttons follow IsFriend. In these tests 10 shows add friend and like; 1
        /// shows confirm, cancel and like; 2 shows cancel, chat and like. With chatAble false, 3
        /// shows only cancel and like, and myself hides them all.
        /// </summary>
        static object Profile(int isFriend, bool isLiked = false, bool chatAble = true, bool myself = false)
        {
            return Reply(new { UserId = 42, Nickname = "alice", Cash = 5000, Trust = 4, Online = "online", IsFriend = isFriend, IsLiked = isLiked, ChatAble = chatAble, Myself = myself, Games = new int[0], VipDetails = new int[0], Language = "vi" });
        }

        const string Features = "Static/tfPopupFeatures/";

        static GameObject Find(string path) { return Scene.Find(Features + path); }

        /// <summary>
        /// False both when the object doesn't exist yet and when it is inactive, so it can be
        /// polled before a pop-up is created.
        /// </summary>
        static bool Shown(string path) { GameObject go = Find(path); return go != null && go.activeInHierarchy; }

        static string Text(string path) { return Find(path).ExistingComponent<Text>().text; }

        /// <summary>The active rows of a pool, in order, by the Text of `child` (or the row's own Text).</summary>
        static List<string> Rows(string pool, string child)
        {
            List<string> texts = new List<string>();
            if (Find(pool) == null) return texts;
            // Only active children named "(Clone)" count, which leaves out the pool's template and
            // any inactive recycled rows.
            foreach (Transform t in Find(pool).transform)
                if (t.gameObject.activeSelf && t.name.EndsWith("(Clone)"))
                    texts.Add(child == null ? t.gameObject.ExistingComponent<Text>().text : Scene.Text(t.gameObject, child));
            return texts;
        }

        /// <summary>
        /// Returns null until the first active clone exists, so Until can wait on it.
        /// </summary>
        static GameObject FirstRow(string pool)
        {
            if (Find(pool) == null) return null;
            foreach (Transform t in Find(pool).transform)
                if (t.gameObject.activeSelf && t.name.EndsWith("(Clone)")) return t.gameObject;
            return null;
        }

        /// <summary>
        /// Takes any enum (ACC, MSG or BSF codes) by converting it to its integer key.
        /// </summary>
        static long Long(JObject request, Enum code) { return (long)request[Convert.ToInt32(code).ToString()]; }

        /// <summary>
        /// Distance is used to tell which seat point an emote is closer to.
        /// </summary>
        static float Dist(Vector3 a, Vector3 b) { return (a - b).magnitude; }

        static void Click(string path) { Scene.Click(Find(path)); }

        /// <summary>
        /// Sets the InputField text directly, so no typing events run.
        /// </summary>
        static void Type(string path, string text) { Find(path).ExistingComponent<InputField>().text = text; }

        /// <summary>
        /// The object name itself ends with a dot.
        /// </summary>
        const string Buttons = "PopupProfile/userInfoView.";

        /// <summary>The relation buttons the profile shows.</summary>
        static string ShownButtons()
        {
            // The fixed order makes the result a stable comma-joined string such as
            // "btnAddFriend,btnLike", or "" when none is shown.
            List<string> shown = new List<string>();
            foreach (string b in new[] { "btnAddFriend", "btnConfirmFriend", "btnCancelFriend", "btnChat", "btnLike" })
                if (Shown(Buttons + b)) shown.Add(b);
            return string.Join(",", shown);
        }

        [Fact]
        public void J34_WhoTrustListsThePlayersAndARowOpensTheirProfile()
        {
            // Page 1 holds two rows, one with two unread messages and one with a 13-character
            // nickname.
            using (ServerProcess s = Home(new Dictionary<string, object> { { "ACC11", Rows(1, Row(42, "alice", 2), Row(43, "bobbybobbybob")) }, { "ACC0", Profile(10) } }))
            {
                Scene.Click("HomeScene/btnWhoTrust");
                Assert.True(Frames.Until(() => Shown("PopupWhoTrust") && Rows("PopupWhoTrust/objectPool", "textFullName").Count == 2));
                // Long names are cut to nine characters plus "...": "bobbybobbybob" becomes
                // "bobbybobb...".
                Assert.Equal(new[] { "alice", "bobbybobb..." }, Rows("PopupWhoTrust/objectPool", "textFullName"));
                Assert.Equal(new[] { "3", "3" }, Rows("PopupWhoTrust/objectPool", "textStar"));
                GameObject alice = FirstRow("PopupWhoTrust/objectPool");
                Assert.True(alice.transform.FindExisting("msgBadge").gameObject.activeSelf);
                Assert.Equal("2", Scene.Text(alice, "msgBadge/textMsgNumber"));
                Assert.Equal(1L, Long(Sent(s.Requests, "ACC11")[0], ACC_ParameterCode.Page));

                Scene.Click(alice);
                Assert.True(Frames.Until(() => Shown("PopupProfile/userInfoView.transform") && Text(Buttons + "textFullName") == "alice"));
                // Clicking a row fetches that player's profile with ACC0, keyed by the row's user
                // id.
                Assert.Equal("42", Field(Sent(s.Requests, "ACC0")[0], ACC_ParameterCode.UserId));
            }
        }

        [Fact]
        public void WhoTrustPagesFollowTheServerStopAfterAnEmptyPageAndRestartOnReopen()
        {
            object page1 = Rows(1, Row(42, "alice"));
            // The pages requested get these replies in turn: page 1, an empty page 2, then page 1
            // twice.
            using (ServerProcess s = Home(new Dictionary<string, object> { { "ACC11", new[] { page1, Rows(2), page1, page1 } } }))
            {
                Scene.Click("HomeScene/btnWhoTrust");
                Assert.True(Frames.Until(() => Rows("PopupWhoTrust/objectPool", "textFullName").Count == 1));
                // Prev on page 1 sends nothing; only Next's request for page 2 follows, as the
                // count of 2 shows.
                Click("PopupWhoTrust/btnPrev");
                Click("PopupWhoTrust/btnNext");
                Assert.True(Frames.Until(() => Sent(s.Requests, "ACC11").Count == 2));
                // This short wait lets the empty page be drawn before checking it.
                Frames.Until(() => false, 0.5f);
                // An empty page clears the rows but keeps the page number at 2.
                Assert.Empty(Rows("PopupWhoTrust/objectPool", "textFullName"));
                Assert.Equal("2", Text("PopupWhoTrust/textCurPage"));
                // After an empty page Next sends nothing, while Prev asks for page 1 again; hence
                // the pages 1, 2, 1.
                Click("PopupWhoTrust/btnNext");
                Click("PopupWhoTrust/btnPrev");
                Assert.True(Frames.Until(() => Rows("PopupWhoTrust/objectPool", "textFullName").Count == 1));
                Assert.Equal(new[] { 1L, 2L, 1L }, Sent(s.Requests, "ACC11").ConvertAll(r => Long(r, ACC_ParameterCode.Page)).ToArray());
                Assert.Equal("1", Text("PopupWhoTrust/textCurPage"));

                Click("PopupWhoTrust/btnClose");
                EngineLoop.RunFor(0.5f);
                Assert.False(Shown("PopupWhoTrust/container"));
                // Reopening starts again from page 1 with the fourth request.
                Scene.Click("HomeScene/btnWhoTrust");
                Assert.True(Frames.Until(() => Sent(s.Requests, "ACC11").Count == 4));
                Assert.Equal(1L, Long(Sent(s.Requests, "ACC11")[3], ACC_ParameterCode.Page));
            }
        }

        [Fact]
        public void J33_FriendsListsFriendsRequestsAndSuggestionsByTabEachFromPageOne()
        {
            // Each tab has its own request: ACC12 for friends (one row, then an empty page 2),
            // ACC13 for friend requests and ACC14 for find friends.
            Dictionary<string, object> script = new Dictionary<string, object>
            {
                { "ACC12", new[] { Rows(1, Row(42, "alice")), Rows(2) } }, { "ACC13", Rows(1, Row(44, "carl"), Row(45, "dora")) }, { "ACC14", Rows(1, Row(46, "erin")) }
            };
            using (ServerProcess s = Home(script))
            {
                Scene.Click("HomeScene/btnFriends");
                Assert.True(Frames.Until(() => Shown("PopupFriends") && Rows("PopupFriends/objectPoolFriends", "textFullName").Count == 1));
                Assert.True(Shown("PopupFriends/tfTabContents/friends"));
                Click("PopupFriends/btnNext");
                // Next on the friends tab asks for page 2, whose empty reply clears the list.
                Assert.True(Frames.Until(() => Sent(s.Requests, "ACC12").Count == 2 && Rows("PopupFriends/objectPoolFriends", "textFullName").Count == 0));

                Click("PopupFriends/tfTabs/friend requests");
                Assert.True(Frames.Until(() => Rows("PopupFriends/objectPoolFriendRequests", "textFullName").Count == 2));
                Assert.Equal(new[] { "carl", "dora" }, Rows("PopupFriends/objectPoolFriendRequests", "textFullName"));
                Assert.True(Shown("PopupFriends/tfTabContents/friend requests") && !Shown("PopupFriends/tfTabContents/friends"));
                // Switching tabs resets the page to 1, although the friends tab had reached page
                // 2.
                Assert.Equal("1", Text("PopupFriends/textCurPage"));

                Click("PopupFriends/tfTabs/find friends");
                Assert.True(Frames.Until(() => Rows("PopupFriends/objectPoolFindFriends", "textFullName").Count == 1));
                Assert.Equal("erin", Rows("PopupFriends/objectPoolFindFriends", "textFullName")[0]);
                Click("PopupFriends/btnNext");
                Assert.True(Frames.Until(() => Sent(s.Requests, "ACC14").Count == 2));
                // Find friends pages on its own from 1 to 2, and friend requests asked only for
                // page 1.
                Assert.Equal(new[] { 1L, 2L }, Sent(s.Requests, "ACC14").ConvertAll(r => Long(r, ACC_ParameterCode.Page)).ToArray());
                Assert.Equal(1L, Long(Sent(s.Requests, "ACC13")[0], ACC_ParameterCode.Page));

                // The loaded pop-up lives on with Static: after another scene it opens again.
                Click("PopupFriends/btnClose");
                // Reloading the home scene doesn't destroy the pop-up, and opening it again sends
                // a third friends request.
                UnityEngine.SceneManagement.SceneManager.LoadScene("HomeScene");
                EngineLoop.RunFor(0.5f);
                Scene.Click("HomeScene/btnFriends");
                Assert.True(Frames.Until(() => Shown("PopupFriends") && Sent(s.Requests, "ACC12").Count == 3));
            }
        }

        [Fact]
        public void J32_ProfileAddsAcceptsLikesAndUnfriendsRefetchingAfterEach()
        {
            // Five profiles serve the first open and one refetch after each of the four actions;
            // each action reply carries the alert text as ErrorMsg even without an error.
            Dictionary<string, object> script = new Dictionary<string, object>
            {
                { "ACC11", Rows(1, Row(42, "alice")) },
                { "ACC0", new[] { Profile(10), Profile(1), Profile(2), Profile(2, isLiked: true), Profile(10, isLiked: true) } },
                { "ACC10", Reply(new { TotalFriend = 0, ErrorMsg = "request sent" }) }, { "ACC15", Reply(new { TotalFriend = 1, ErrorMsg = "accepted" }) },
                { "ACC16", Reply(new { TotalFriend = 1 }) }, { "ACC17", Reply(new { TotalFriend = 0, ErrorMsg = "unfriended" }) }
            };
            using (ServerProcess s = Home(script))
            {
                Scene.Click("HomeScene/btnWhoTrust");
                Assert.True(Frames.Until(() => FirstRow("PopupWhoTrust/objectPool") != null));
                Scene.Click(FirstRow("PopupWhoTrust/objectPool"));
                Assert.True(Frames.Until(() => ShownButtons() == "btnAddFriend,btnLike"));
                Assert.Equal(new[] { "alice", "4", "5.000" }, new[] { Text(Buttons + "textFullName"), Text(Buttons + "textTrust"), Text(Buttons + "textCash") });

                // Add friend sends ACC10 for user 42; the refetched profile has IsFriend 1, a
                // pending request.
                Click(Buttons + "btnAddFriend");
                Assert.True(Frames.Until(() => ShownButtons() == "btnConfirmFriend,btnCancelFriend,btnLike"));
                Assert.Equal("request sent", LastAlert());
                Assert.Equal(42L, Long(Sent(s.Requests, "ACC10")[0], ACC_ParameterCode.UserId));

                Click(Buttons + "btnConfirmFriend");
                Assert.True(Frames.Until(() => ShownButtons() == "btnCancelFriend,btnChat,btnLike"));
                Assert.Equal("accepted", LastAlert());
                // Once the refetched profile is liked, the like button is hidden.
                Click(Buttons + "btnLike");
                Assert.True(Frames.Until(() => ShownButtons() == "btnCancelFriend,btnChat"));
                Click(Buttons + "btnCancelFriend");
                Assert.True(Frames.Until(() => ShownButtons() == "btnAddFriend"));
                Assert.Equal("unfriended", LastAlert());
                // Unfriending an accepted friend sends ACC17 with IsFriend true.
                Assert.True((bool)Sent(s.Requests, "ACC17")[0][((int)ACC_ParameterCode.IsFriend).ToString()]);
                Assert.Equal(new[] { 1, 1, 1 }, new[] { Sent(s.Requests, "ACC15").Count, Sent(s.Requests, "ACC16").Count, Sent(s.Requests, "ACC17").Count });
                // Five ACC0 requests: the open plus one refetch per action.
                Assert.Equal(5, Sent(s.Requests, "ACC0").Count);
            }
        }

        [Fact]
        public void ProfileButtonsFollowTheRelationAndCancellingARequestRejectsIt()
        {
            Dictionary<string, object> script = new Dictionary<string, object>
            {
                { "ACC11", Rows(1, Row(42, "alice")) },
                { "ACC0", new[] { Profile(1), Profile(3, chatAble: false), Profile(2, myself: true) } },
                { "ACC17", new[] { Reply(new { TotalFriend = 0, ErrorMsg = "rejected" }), Reply(new { ErrorCode = 1, ErrorMsg = "failed" }) } }
            };
            using (ServerProcess s = Home(script))
            {
                Scene.Click("HomeScene/btnWhoTrust");
                Assert.True(Frames.Until(() => FirstRow("PopupWhoTrust/objectPool") != null));
                Scene.Click(FirstRow("PopupWhoTrust/objectPool"));
                Assert.True(Frames.Until(() => ShownButtons() == "btnConfirmFriend,btnCancelFriend,btnLike"));
                // Cancelling a pending request (IsFriend 1) sends ACC17 with IsFriend false, and
                // the refetch with IsFriend 3 and chatAble false leaves cancel and like.
                Click(Buttons + "btnCancelFriend");
                Assert.True(Frames.Until(() => ShownButtons() == "btnCancelFriend,btnLike"));
                Assert.False((bool)Sent(s.Requests, "ACC17")[0][((int)ACC_ParameterCode.IsFriend).ToString()]);

                Click(Buttons + "btnCancelFriend");
                // On the failed cancel only the alert shows: ACC0 stays at two requests, and this
                // ACC17 carried IsFriend true for relation 3.
                Assert.True(Frames.Until(() => LastAlert() == "failed"));
                EngineLoop.RunFor(0.5f);
                Assert.Equal(2, Sent(s.Requests, "ACC0").Count);
                Assert.True((bool)Sent(s.Requests, "ACC17")[1][((int)ACC_ParameterCode.IsFriend).ToString()]);

                // The third profile is the player's own, which shows no relation buttons.
                Scene.Click(FirstRow("PopupWhoTrust/objectPool"));
                Assert.True(Frames.Until(() => Sent(s.Requests, "ACC0").Count == 3 && Shown("PopupProfile/userInfoView.transform")));
                Assert.Equal("", ShownButtons());
            }
        }

        [Fact]
        public void J35_VipRankingShowsBadgesForTheTopThreeThenNumbers()
        {
            object[] rows = { Row(50, "v1"), Row(51, "v2"), Row(52, "v3"), Row(53, "v4") };
            using (ServerProcess s = Home(new Dictionary<string, object> { { "ACC18", Reply(new { Histories = rows }) } }))
            {
                Scene.Click("HomeScene/btnVip");
                // Waiting on Row4 waits for the fourth of the four replied rows to be filled.
                Assert.True(Frames.Until(() => Scene.Find("HomeScene/popupVip/tfGrid/Row4").activeSelf));
                GameObject grid = Scene.Find("HomeScene/popupVip/tfGrid");
                Transform r1 = grid.transform.GetChild(0), r4 = grid.transform.GetChild(3);
                // The top three rows show the Number badges in place of the number text, and later
                // rows show their rank as text.
                Assert.True(r1.FindExisting("Number1").gameObject.activeSelf);
                Assert.False(r1.FindExisting("TextNumber").gameObject.activeSelf);
                Assert.True(grid.transform.GetChild(2).FindExisting("Number3").gameObject.activeSelf);
                Assert.Equal(new[] { "v1", "Point.1.5K", "Gold", "sprVips_2" }, new[] { Scene.Text(r1.gameObject, "TextFullname"), Scene.Text(r1.gameObject, "TextLevel"), Scene.Text(r1.gameObject, "TextVipName"), r1.FindExisting("ImageVip").gameObject.ExistingComponent<Image>().sprite.name });
                Assert.Equal(new[] { "4", "v4" }, new[] { Scene.Text(r4.gameObject, "TextNumber"), Scene.Text(r4.gameObject, "TextFullname") });
                Assert.False(r4.FindExisting("Number1").gameObject.activeSelf);
                // Grid rows beyond the reply's four stay hidden, and opening asks for the ranking
                // only once.
                Assert.False(grid.transform.GetChild(4).gameObject.activeSelf);
                Assert.Single(Sent(s.Requests, "ACC18"));
            }
        }

        [Fact]
        public void J36_ChatWithAdminJoinsPollsSendsAndLeavesAndSendsNoBlankMessage()
        {
            using (ServerProcess s = Home(new Dictionary<string, object> { { "MSG1", Reply(new { Chats = new[] { new { Nickname = "admin", Message = "welcome" } } }) } }))
            {
                Scene.Click("HomeScene/btnChatAdmin");
                // Each admin chat row is one rich-text line, with the admin's name in green and
                // the player's own name in orange.
                Assert.True(Frames.Until(() => Shown("ChatAdminDialog") && Rows("ChatAdminDialog/objectPool", null).Count == 1));
                Assert.Equal("<color=#0FCA00>admin</color>: welcome", Rows("ChatAdminDialog/objectPool", null)[0]);
                Assert.True(Frames.Until(() => Sent(s.Requests, "MSG5").Count == 1));
                // Opening the chat sends MSG5 with Type 1, and closing it sends Type 2.
                Assert.Equal(1L, Long(Sent(s.Requests, "MSG5")[0], MSG_ParameterCode.Type));

                // A message of spaces only sends nothing. The next one is trimmed, shown at once,
                // clears the input and is then sent as MSG0.
                Type("ChatAdminDialog/inputField", "   ");
                Click("ChatAdminDialog/btnSend");
                Type("ChatAdminDialog/inputField", " hello admin ");
                Click("ChatAdminDialog/btnSend");
                Assert.Equal("<color=#FFA400>bob</color>: hello admin", Rows("ChatAdminDialog/objectPool", null)[1]);
                Assert.Equal("", Find("ChatAdminDialog/inputField").ExistingComponent<InputField>().text);
                Assert.True(Frames.Until(() => Sent(s.Requests, "MSG0").Count == 1));
                Assert.Equal("hello admin", Field(Sent(s.Requests, "MSG0")[0], MSG_ParameterCode.Message));

                Func<int> polls = () => Sent(s.Requests, "MSG1").FindAll(r => Long(r, MSG_ParameterCode.Type) == 1).Count;
                // At least two Type 1 MSG1 requests show the chat polling on its own.
                Assert.True(Frames.Until(() => polls() >= 2));
                Click("ChatAdminDialog/btnClose");
                Assert.True(Frames.Until(() => Sent(s.Requests, "MSG5").Count == 2));
                Assert.Equal(2L, Long(Sent(s.Requests, "MSG5")[1], MSG_ParameterCode.Type));
                int after = polls();
                // After closing, 4 seconds plus a short wait bring no new poll, so leaving stops
                // the polling.
                EngineLoop.RunFor(4f);
                Frames.Until(() => false, 0.3f);
                Assert.Equal(after, polls());
                // One MSG0 overall confirms the blank message was never sent.
                Assert.Single(Sent(s.Requests, "MSG0"));
            }
        }

        [Fact]
        public void J37_PrivateChatFromTheProfileJoinsPollsSendsAndLeaves()
        {
            Dictionary<string, object> script = new Dictionary<string, object>
            {
                { "ACC11", Rows(1, Row(42, "alice")) }, { "ACC0", Profile(2) },
                { "MSG3", Reply(new { Chats = new[] { new { Nickname = "alice", Message = "hi" } } }) }
            };
            using (ServerProcess s = Home(script))
            {
                Scene.Click("HomeScene/btnWhoTrust");
                Assert.True(Frames.Until(() => FirstRow("PopupWhoTrust/objectPool") != null));
                Scene.Click(FirstRow("PopupWhoTrust/objectPool"));
                Assert.True(Frames.Until(() => Shown(Buttons + "btnChat")));
                Click(Buttons + "btnChat");
                // Opening from the profile's chat button joins with MSG4 Type 1 for user 42 and
                // polls MSG3 for that user.
                Assert.True(Frames.Until(() => Shown("PopupChatWithOtherUser") && Rows("PopupChatWithOtherUser/objectPool", "textMsgLeft").Count == 1));
                Assert.Equal("hi", Rows("PopupChatWithOtherUser/objectPool", "textMsgLeft")[0]);
                Assert.True(Frames.Until(() => Sent(s.Requests, "MSG4").Count == 1));
                Assert.Equal(new[] { 1L, 42L }, new[] { Long(Sent(s.Requests, "MSG4")[0], MSG_ParameterCode.Type), Long(Sent(s.Requests, "MSG4")[0], MSG_ParameterCode.UserId) });
                Assert.Equal(42L, Long(Sent(s.Requests, "MSG3")[0], MSG_ParameterCode.UserId));

                // An empty message sends nothing; the typed one shows in the second row's
                // right-hand text and goes out as MSG2 with Type 2 and user 42.
                Type("PopupChatWithOtherUser/inputField", "");
                Click("PopupChatWithOtherUser/btnSend");
                Type("PopupChatWithOtherUser/inputField", "hello alice");
                Click("PopupChatWithOtherUser/btnSend");
                Assert.Equal("hello alice", Rows("PopupChatWithOtherUser/objectPool", "textMsgRight")[1]);
                Assert.True(Frames.Until(() => Sent(s.Requests, "MSG2").Count == 1));
                JObject sent = Sent(s.Requests, "MSG2")[0];
                Assert.Equal(new object[] { "hello alice", 2L, 42L }, new object[] { Field(sent, MSG_ParameterCode.Message), Long(sent, MSG_ParameterCode.Type), Long(sent, MSG_ParameterCode.UserId) });
                // Polling goes on after the send, up to at least a second MSG3.
                Assert.True(Frames.Until(() => Sent(s.Requests, "MSG3").Count >= 2 && Rows("PopupChatWithOtherUser/objectPool", "textMsgLeft").Count == 1));

                Click("PopupChatWithOtherUser/btnClose");
                // Closing sends MSG4 Type 2 and stops MSG3 polling, checked over 4 seconds plus a
                // short wait.
                Assert.True(Frames.Until(() => Sent(s.Requests, "MSG4").Count == 2));
                Assert.Equal(2L, Long(Sent(s.Requests, "MSG4")[1], MSG_ParameterCode.Type));
                int polls = Sent(s.Requests, "MSG3").Count;
                EngineLoop.RunFor(4f);
                Frames.Until(() => false, 0.3f);
                Assert.Equal(polls, Sent(s.Requests, "MSG3").Count);
                Assert.Single(Sent(s.Requests, "MSG2"));
            }
        }

        [Fact]
        public void J38_TheEmotePickerThrowsAtASeatAnotherPlayersEmotePlaysAndTheAvatarOpensTheProfile()
        {
            // BSF0 seats two other players (11 and 12). BSF10 is the reply to the player's emote,
            // and ACC0 is the profile of player 11.
            Dictionary<string, object> game = new Dictionary<string, object>
            {
                { "BSF0", Reply(new { GameState = 2, RemainTime = 20, CurrentBets = new long[29], TotalBets = new long[29], Players = new[] { new { Nickname = "ann", Cash = 50000, Avatar = "", UserId = 11 }, new { Nickname = "cid", Cash = 90000, Avatar = "", UserId = 12 } }, Dices = new[] { 1, 2, 3 }, OldDices = new[] { 4, 5, 6 } }) },
                { "BSF10", Reply(new { ToID = 11, Action = "beer", CurrentCash = 299000 }) },
                { "ACC0", Reply(new { UserId = 11, Nickname = "ann", Games = new int[0], VipDetails = new int[0], IsFriend = 10 }) }
            };
            // Enters the Tai Xiu game with 300000 cash and no further readiness condition.
            using (TaiXiuTests.Servers s = TaiXiuTests.Enter("TAI_XIU", "TaiXiuScene", 300000, game, ready => true))
            {
                const string players = "TaiXiuScene/Background/Players/";
                Assert.True(Frames.Until(() => Scene.Text(Scene.Find(players + "Player1"), "Info/bgInfo/txtUserName") == "ann"));
                // Fixing the three seats' effect points makes each emote's start and end positions
                // measurable.
                Scene.Find(players + "MePlayer/pointEffect").transform.localPosition = new Vector3(-100, 0, 0);
                Scene.Find(players + "Player1/pointEffect").transform.localPosition = new Vector3(200, 50, 0);
                Scene.Find(players + "Player2/pointEffect").transform.localPosition = new Vector3(300, 80, 0);

                // The avatar opens the picker, a click on its background closes it, and choosing
                // an emote also closes it.
                Assert.False(Scene.Find("Static/popupEffects/tfContainer").activeSelf);
                Scene.Click(players + "Player1/BgAvatar");
                Assert.True(Scene.Find("Static/popupEffects/tfContainer").activeSelf);
                Scene.Click("Static/popupEffects/tfBackground");
                Assert.False(Scene.Find("Static/popupEffects/tfContainer").activeSelf);
                Scene.Click(players + "Player1/BgAvatar");
                Scene.Click("Static/popupEffects/tfButtons/Beer/beer");
                Assert.False(Scene.Find("Static/popupEffects/tfContainer").activeSelf);
                GameObject beer = null;
                Assert.True(Frames.Until(() => (beer = Scene.Find("TaiXiuScene/tfEffects/beer(Clone)")) != null));
                Assert.Single(Sent(s.Game.Requests, "BSF10"));
                JObject emote = Sent(s.Game.Requests, "BSF10")[0];
                Assert.Equal(new object[] { 11L, "beer" }, new object[] { Long(emote, GameProtocol.BSF.BSF_ParameterCode.ToID), Field(emote, GameProtocol.BSF.BSF_ParameterCode.Action) });
                // Just after it appears the beer is nearer the player's point than the target's,
                // and 0.6 seconds later it sits exactly on Player1's point with its Animator
                // enabled.
                Assert.True(Dist(beer.transform.localPosition, new Vector3(-100, 0, 0)) < Dist(beer.transform.localPosition, new Vector3(200, 50, 0)));
                EngineLoop.RunFor(0.6f);
                Assert.Equal(new Vector3(200, 50, 0), beer.transform.localPosition);
                Assert.True(beer.ExistingComponent<Animator>().enabled);

                // A pushed emote from user 12 starts near Player2's point and lands on Player1's,
                // without a request.
                Push(s.Game, "BSF10", new { FromID = 12, ToID = 11, Action = "kiss" });
                GameObject kiss = null;
                Assert.True(Frames.Until(() => (kiss = Scene.Find("TaiXiuScene/tfEffects/kiss(Clone)")) != null));
                Assert.True(Dist(kiss.transform.localPosition, new Vector3(300, 80, 0)) < Dist(kiss.transform.localPosition, new Vector3(200, 50, 0)));
                EngineLoop.RunFor(0.6f);
                Assert.Equal(new Vector3(200, 50, 0), kiss.transform.localPosition);

                // The picker's avatar button fetches the profile through the game server's ACC0,
                // and sends no further emote.
                Scene.Click(players + "Player1/BgAvatar");
                Scene.Click("Static/popupEffects/btnAvatar");
                Assert.True(Frames.Until(() => Shown("PopupProfile/userInfoView.transform") && Text(Buttons + "textFullName") == "ann"));
                Assert.Equal("11", Field(Sent(s.Game.Requests, "ACC0")[0], ACC_ParameterCode.UserId));
                Assert.Single(Sent(s.Game.Requests, "BSF10"));
            }
        }
    }
}
