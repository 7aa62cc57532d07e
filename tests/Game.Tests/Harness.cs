/*
 * Test plumbing shared by the UI tests. ServerProcess starts GameServer.dll as a child process
 * with a JSON script and records the request lines it prints. Frames resets the client's static
 * state and drives the engine loop until a condition holds, Scene finds objects by a path that
 * starts with a root name and replays pointer events on them, and Recorder captures the broadcasts
 * of one message code. A test calls Frames.Fresh first, then starts a ServerProcess and points the
 * lobby at it, then alternates Scene clicks with Frames.Until polls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AppConfig;
using Broadcast;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>The stand-in game server in a child process, on a free loopback port, answering from a script.</summary>
    public sealed class ServerProcess : IDisposable
    {
        readonly Process process;
        public readonly int Port;
        /// <summary>The requests the server logged ("&lt;- CODE #id {fields}"), in order.</summary>
        public readonly List<string> Requests = new List<string>();

        public ServerProcess(string scriptJson)
        {
            // Binding to port 0 lets the OS pick a free port, and the listener is stopped at once
            // so the child process can bind the same number.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string script = Path.Combine(Path.GetTempPath(), "script-" + Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(script, scriptJson);
            // Both paths are quoted so that a temp folder containing spaces still reaches the
            // child as a single argument.
            ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "GameServer.dll") + "\" \"" + script + "\"")
            {
                RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false
            };
            // The child process takes its listening host and port from these environment variables
            // rather than from its arguments.
            info.Environment["GAME_SERVER_HOST"] = "127.0.0.1";
            info.Environment["GAME_SERVER_PORT"] = Port.ToString();
            process = Process.Start(info);
            // Output events arrive on another thread, so additions lock the list, and any reader
            // should lock it too; only lines starting with "<- " are kept.
            process.OutputDataReceived += (s, e) => { if (e.Data != null && e.Data.StartsWith("<- ")) lock (Requests) Requests.Add(e.Data); };
            // Standard error is read and thrown away so that its pipe never fills and stalls the
            // child.
            process.ErrorDataReceived += (s, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            Stopwatch sw = Stopwatch.StartNew();
            // Tries to connect every 100 ms until the server accepts, for up to 20 s; after the
            // time-out the constructor returns without raising an error.
            while (sw.ElapsedMilliseconds < 20000)
            {
                try { using (TcpClient c = new TcpClient("127.0.0.1", Port)) break; }
                catch (SocketException) { Thread.Sleep(100); }
            }
        }

        /// <summary>Points the client's lobby address at this server.</summary>
        public ServerProcess UseAsLobby()
        {
            // Static settings, read by the client on its next lobby connection. Returning this
            // lets `new ServerProcess(...).UseAsLobby()` sit inside a using statement.
            ServerConfig.LOBBY_HOST = "127.0.0.1";
            ServerConfig.LOBBY_PORT = Port;
            return this;
        }

        /// <summary>A console command: `push CODERUN {json}` or `drop`.</summary>
        public void Command(string line) { process.StandardInput.WriteLine(line); process.StandardInput.Flush(); }

        public void Dispose()
        {
            // Kill(true) ends the whole process tree. It throws InvalidOperationException when the
            // process has already exited, and that case is ignored.
            try { process.Kill(true); } catch (InvalidOperationException) { }
            process.Dispose();
        }
    }

    /// <summary>Runs the engine stand-in's frames; a fresh engine and player data for each test.</summary>
    public static class Frames
    {
        /// <summary>
        /// Each test gets its own data folder under the temp path, so stored prefs and cache files
        /// do not carry over. The server, user and game statics are also cleared so that no earlier
        /// login leaks into the test.
        /// </summary>
        public static void Fresh()
        {
            EngineLoop.Reset();
            Application.SetDataPath(Path.Combine(Path.GetTempPath(), "player-" + Guid.NewGuid().ToString("N")));
            ServerConfig.GAMESERVER_HOST = string.Empty;
            ServerConfig.GAMESERVER_PORT = 0;
            ClientConfig.UserInfo.UNAME = string.Empty;
            ClientConfig.UserInfo.ClearUserInfo();
            GameConfig.GameID.CURRENT_GAME_ID = string.Empty;
            BrareVo.Home.ButtonMiniGameScript.DicGameConfig = new System.Collections.Generic.Dictionary<string, GameProtocol.ATH.GameConfig>();
        }

        /// <summary>Runs frames, with real time for the network, until the condition holds (false after the time-out).</summary>
        public static bool Until(Func<bool> condition, float seconds = 10f)
        {
            Stopwatch sw = Stopwatch.StartNew();
            // The condition is tested before any frame runs, so a condition that already holds
            // returns true at once; the time-out is checked only between frames.
            while (!condition())
            {
                if (sw.Elapsed.TotalSeconds > seconds) return false;
                EngineLoop.RunFrame();
                // The short sleep gives socket replies real time to arrive between frames.
                Thread.Sleep(2);
            }
            return true;
        }
    }

    /// <summary>Finds and clicks scene objects as the player does (PATH from a root object's name).</summary>
    public static class Scene
    {
        public static GameObject Find(string path)
        {
            // Splits into at most two parts: "HomeScene/popupSettings/btnSoundOn" gives
            // "HomeScene" and "popupSettings/btnSoundOn".
            string[] segs = path.Split(new[] { '/' }, 2);
            foreach (GameObject root in Hierarchy.Roots())
                if (root && root.name == segs[0])
                {
                    if (segs.Length == 1) return root;
                    Transform t = root.transform.FindExisting(segs[1]);
                    if (t != null) return t.gameObject;
                }
            return null;
        }

        public static string Text(GameObject parent, string child)
        {
            return parent.transform.FindExisting(child).gameObject.ExistingComponent<UnityEngine.UI.Text>().text;
        }

        /// <summary>
        /// Sends down, up and then click, the same order a real tap produces.
        /// </summary>
        public static void Click(GameObject go)
        {
            UnityEngine.EventSystems.PointerEventData data = new UnityEngine.EventSystems.PointerEventData();
            go.ExistingComponent<UnityEngine.EventSystems.IPointerDownHandler>().OnPointerDown(data);
            go.ExistingComponent<UnityEngine.EventSystems.IPointerUpHandler>().OnPointerUp(data);
            go.ExistingComponent<UnityEngine.EventSystems.IPointerClickHandler>().OnPointerClick(data);
        }

        public static void Click(string path) { Click(Find(path)); }
    }

    /// <summary>Records the broadcasts of one message code.</summary>
    public sealed class Recorder : Messenger
    {
        public readonly List<KeyValuePair<MessageType, object>> Seen = new List<KeyValuePair<MessageType, object>>();

        /// <summary>
        /// Registers itself when constructed, so it must exist before the action whose broadcast it
        /// should catch.
        /// </summary>
        public Recorder(MessageCode code) { BroadcastReceiver.Instance.AddMessenger(code, this); }

        public void HandleMessage(MessageCode code, MessageType type, object msg) { Seen.Add(new KeyValuePair<MessageType, object>(type, msg)); }

        public bool Has(MessageType type) { return Seen.Exists(p => p.Key == type); }
    }
}
