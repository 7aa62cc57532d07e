/*
 * Exercises the network session directly, without scenes. It covers connecting to a scripted
 * lobby, routing replies to each request's own listener, and routing server pushes to handlers by
 * prefix. It also covers surviving a dropped connection through an automatic re-login, pinging,
 * and switching to a second server. Listeners and push handlers collect what they receive in
 * lists, which the tests poll with Frames.Until.
 */
using System.Collections;
using System.Collections.Generic;
using AppConfig;
using Broadcast;
using GameProtocol.ACC;
using GameProtocol.ATH;
using Interface;
using Listener;
using Network;
using Xunit;

namespace Game.Tests
{
    /// <summary>J57: the network session against the stand-in server.</summary>
    public class NetworkTests
    {
        /// <summary>
        /// ATH0 answers with session s2, which the automatic re-login after a drop must also get
        /// back.
        /// </summary>
        const string Script = @"{
          ""ATH0"": { ""reply"": { ""UserId"": 7, ""Nickname"": ""bob"", ""Cash"": 1000, ""Session"": ""s2"" } },
          ""ACC0"": { ""reply"": { ""UserId"": 7, ""Nickname"": ""lobby"" } } }";

        /// <summary>
        /// Records the code of every push it receives; HandlePush does no further work.
        /// </summary>
        sealed class PushLog : IPushHandler
        {
            public readonly List<string> Codes = new List<string>();
            public IEnumerator HandlePush(string coderun, Dictionary<byte, object> data) { Codes.Add(coderun); yield break; }
        }

        static DataListener Listen(List<Dictionary<byte, object>> replies)
        {
            // Collects each reply dictionary, and the empty enumerator means no follow-up work.
            return new DataListener((code, data) => { replies.Add(data); return new object[0].GetEnumerator(); });
        }

        [Fact]
        public void SessionConnectsRoutesReconnectsWithReloginPingsAndSwitchesServer()
        {
            Frames.Fresh();
            using (ServerProcess lobby = new ServerProcess(Script).UseAsLobby())
            using (ServerProcess game = new ServerProcess(@"{ ""ACC0"": { ""reply"": { ""UserId"": 7, ""Nickname"": ""game"" } } }"))
            {
                Recorder net = new Recorder(MessageCode.NETWORK);
                Network.Network.StartNetwork();
                Assert.True(Frames.Until(() => net.Has(MessageType.Ready)));

                List<Dictionary<byte, object>> replies = new List<Dictionary<byte, object>>();
                Network.Network.SendOperation(new ATH0_Request { Username = "bob", Password = "pw" }, Listen(replies));
                Assert.True(Frames.Until(() => replies.Count == 1));
                Assert.Equal("bob", new ATH0_Response(replies[0]).Nickname);

                PushLog push = new PushLog();
                // Registered under the ACC prefix, so the ACC5 push reaches it. It is removed once
                // seen so it does not record later pushes.
                PushManager.Instance.RegisterPushHandler("ACC", push);
                lobby.Command(@"push ACC5 {""Cash"":5}");
                Assert.True(Frames.Until(() => push.Codes.Contains("ACC5")));
                PushManager.Instance.UnRegisterPushHandler("ACC", push);

                // Re-login needs stored credentials, so they are set before the connection is
                // dropped.
                ClientConfig.UserInfo.UNAME = "bob";
                ClientConfig.UserInfo.PASSWORD = "pw";
                lobby.Command("drop");
                // The drop must produce both Disconnect and Reconnected, with the longer limit of
                // 20 for the reconnect.
                Assert.True(Frames.Until(() => net.Has(MessageType.Reconnected), 20));
                Assert.True(net.Has(MessageType.Disconnect));
                // The Reconnected message carries the ATH0 response from the re-login.
                ATH0_Response relogin = (ATH0_Response)net.Seen.Find(p => p.Key == MessageType.Reconnected).Value;
                Assert.Equal("s2", relogin.Session);
                Assert.True(ClientConfig.UserInfo.IS_LOGGED_IN);

                // Pings must keep coming after the reconnect.
                Assert.True(Frames.Until(() => net.Has(MessageType.Ping), 20));

                // The game-server address is set before the restart, so the next StartNetwork
                // connects to the second server and ACC0 is answered from there.
                PhotonClient.Instance.SetGameServerAddress("127.0.0.1", game.Port);
                Network.Network.StopNetwork();
                Network.Network.StartNetwork();
                Assert.True(Frames.Until(() => Network.Network.IsNetworkConnected()));
                replies.Clear();
                Network.Network.SendOperation(new ACC0_Request(), Listen(replies));
                Assert.True(Frames.Until(() => replies.Count == 1));
                Assert.Equal("game", new ACC0_Response(replies[0]).Nickname);
                // Clears the stored user name that was set for the re-login.
                ClientConfig.UserInfo.UNAME = "";
            }
        }

        [Fact]
        public void RepliesReachOnlyTheirListenerAndPushesEveryHandlerOfThePrefix()
        {
            Frames.Fresh();
            using (ServerProcess lobby = new ServerProcess(Script).UseAsLobby())
            {
                Recorder net = new Recorder(MessageCode.NETWORK);
                Network.Network.StartNetwork();
                Assert.True(Frames.Until(() => net.Has(MessageType.Ready)));

                List<Dictionary<byte, object>> dropped = new List<Dictionary<byte, object>>();
                List<Dictionary<byte, object>> kept = new List<Dictionary<byte, object>>();
                Network.Network.SendOperation(new ATH0_Request { Username = "bob", Password = "pw" }, Listen(dropped));
                // Removing the ATH sequence code after sending drops the pending ATH0 listener, so
                // its reply never reaches dropped while ACC0 still reaches kept.
                Network.Network.RemoveSequenceCode("ATH");
                Network.Network.SendOperation(new ACC0_Request(), Listen(kept));
                Assert.True(Frames.Until(() => kept.Count == 1));
                // The result is ignored; the loop just runs for the short limit so a late ATH0
                // reply would have time to arrive.
                Frames.Until(() => false, 0.5f);
                Assert.Empty(dropped);

                // Two handlers share the ACC prefix and one sits under ATH: the single ACC5 push
                // must reach both ACC handlers once and the ATH handler not at all.
                PushLog first = new PushLog(), second = new PushLog(), other = new PushLog();
                PushManager.Instance.RegisterPushHandler("ACC", first);
                PushManager.Instance.RegisterPushHandler("ACC", second);
                PushManager.Instance.RegisterPushHandler("ATH", other);
                lobby.Command(@"push ACC5 {""Cash"":5}");
                Assert.True(Frames.Until(() => first.Codes.Count == 1 && second.Codes.Count == 1));
                Assert.Empty(other.Codes);
                PushManager.Instance.UnRegisterPushHandler("ACC", first);
                PushManager.Instance.UnRegisterPushHandler("ACC", second);
                PushManager.Instance.UnRegisterPushHandler("ATH", other);
            }
        }
    }
}
