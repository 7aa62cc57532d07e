/*
 * Keeps one server connection alive and matches each reply to the listener that asked for it.
 * Update pumps the peer, so every status, reply and push callback below runs inside Update. Update
 * also counts down the retry delay that Retry sets and the ping timer. Sends that pass a listener
 * are tracked in the pending table, keyed by the listener's hash with a count of replies still
 * owed. OnOperationResponse removes one count and starts the handler as a coroutine. Connect and
 * Disconnect set the wanted flag, and only a wanted connection broadcasts a drop or retries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using AppConfig;
using Broadcast;
using ExitGames.Client.Photon;
using GameProtocol.ATH;
using GameProtocol.PNG;
using GameProtocol.Protocol;
using GameProtocol.UDT;
using Listener;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Network
{
    /// <summary>
    /// The connection to the server: owns the Photon peer and pumps it from Update, so every
    /// reply, push and state change runs on the frame loop. States reach screens as
    /// MessageCode.NETWORK broadcasts: Connecting (each attempt) and Connected; then Ready, or,
    /// when a login is saved, the reply of the automatic ATH0 login as Reconnected (accepted) or
    /// LostSession (refused). When an open connection drops: Disconnect, a new attempt every
    /// RECONNECT_INTERVAL seconds, and Death after RECONNECT_ATTEMPTS failures. A UDT0 push is
    /// also broadcast as UpdateChange, and the PNG0 round trip every PING_INTERVAL seconds as
    /// Ping (milliseconds, boxed float).
    /// </summary>
    public class PhotonClient : MonoBehaviour, IPhotonPeerListener
    {
        /// <summary>
        /// Every request travels as this one operation; its CodeRun tells them apart.
        /// </summary>
        public const byte OPERATION_CODE = 1;
        public const float RECONNECT_INTERVAL = 2f;
        /// <summary>
        /// Traced after a drop: Disconnect schedules attempt 1, each ExceptionOnConnect schedules
        /// the next, and the failure of attempt 5 broadcasts Death. That makes about
        /// RECONNECT_ATTEMPTS × RECONNECT_INTERVAL seconds of retrying, plus connect time.
        /// </summary>
        public const int RECONNECT_ATTEMPTS = 5;
        public const float PING_INTERVAL = 5f;

        private static PhotonClient instance;
        /// <summary>
        /// One entry per SenderId; Count is how many sent requests still await a reply, and CodeRun
        /// is the code run of the send that created the entry.
        /// </summary>
        private readonly Dictionary<int, Pending> pending = new Dictionary<int, Pending>();
        private PhotonPeer peer;
        /// <summary>
        /// True from Connect until Disconnect or Death; Retry and the Disconnect status do nothing
        /// while it is false.
        /// </summary>
        private bool wanted;
        /// <summary>
        /// While true, Update counts retryIn down to zero and then calls Open.
        /// </summary>
        private bool retrying;
        private int attempts;
        private float retryIn;
        /// <summary>
        /// Seconds left before the next ping; reset to PING_INTERVAL on each new connection and
        /// after each ping is sent.
        /// </summary>
        private float pingIn = PING_INTERVAL;
        /// <summary>
        /// Non-null while a ping is in flight, which blocks a new ping; it is cleared by the ping
        /// reply, Disconnect and a dropped connection.
        /// </summary>
        private Stopwatch pingWatch;

        /// <summary>
        /// The one client, created on first use on an object that survives scene loads.
        /// </summary>
        public static PhotonClient Instance
        {
            get
            {
                // A destroyed Unity object also compares equal to null here, so a fresh client is
                // created if the old one was destroyed.
                if (instance == null)
                {
                    var go = new GameObject("PhotonClient");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<PhotonClient>();
                }
                return instance;
            }
        }

        public ClientState State { get; private set; }

        public bool IsConnected
        {
            get { return peer != null && peer.PeerState == PeerStateValue.Connected; }
        }

        /// <summary>
        /// Opens the connection unless one is open or opening; a new call after Death starts the
        /// attempts again.
        /// </summary>
        public void Connect()
        {
            // Resetting attempts here gives a Connect after Death the full RECONNECT_ATTEMPTS
            // again.
            wanted = true;
            attempts = 0;
            Open();
        }

        public void Disconnect()
        {
            // Clearing wanted first makes OnStatusChanged ignore the Disconnect status this call
            // leads to, so no broadcast or retry follows.
            wanted = false;
            retrying = false;
            pending.Clear();
            pingWatch = null;
            State = ClientState.INIT;
            if (peer != null)
            {
                peer.Disconnect();
            }
        }

        /// <summary>
        /// Points the next connection at a game's own server; an empty host points it back at
        /// the lobby. The caller reconnects (StopNetwork, StartNetwork).
        /// </summary>
        public void SetGameServerAddress(string host, int port)
        {
            // A null host is stored as empty, and an empty host forces port 0.
            ServerConfig.GAMESERVER_HOST = host ?? string.Empty;
            ServerConfig.GAMESERVER_PORT = string.IsNullOrEmpty(host) ? 0 : port;
        }

        public void Send(MessageBase request, DataListener listener)
        {
            request.SetCodeRun();
            if (listener != null)
            {
                request.SenderId = listener.GetHashCode();
            }
            // A request sent while offline is dropped and never gets a pending entry, so its
            // handler never runs.
            if (!IsConnected)
            {
                Debug.LogWarning("Network: not connected, " + request.CodeRun + " not sent");
                return;
            }
            Dictionary<byte, object> data = request.ToDictionary();
            if (listener != null)
            {
                Pending wait;
                // Example: one listener sends two requests, giving Count 2. The first reply lowers
                // it to 1 and keeps the entry, and the second removes it.
                if (!pending.TryGetValue(request.SenderId, out wait))
                {
                    wait = new Pending { CodeRun = request.CodeRun, Listener = listener };
                    pending[request.SenderId] = wait;
                }
                wait.Count++;
            }
            // When the peer refuses to queue the operation, the count just added is taken back, so
            // no reply is awaited for it.
            if (!peer.OpCustom(OPERATION_CODE, data, true) && listener != null)
            {
                Forget(request.SenderId);
            }
        }

        /// <summary>
        /// Drops the awaited replies of requests whose code run starts with the given code.
        /// </summary>
        public void RemovePending(string code)
        {
            // Ids are collected first because removing entries while enumerating the dictionary
            // would throw.
            var ids = new List<int>();
            foreach (KeyValuePair<int, Pending> pair in pending)
            {
                // A null or empty code matches every entry, since any string starts with the empty
                // string; "BSF" matches "BSF1" but not "BS".
                if (pair.Value.CodeRun != null && pair.Value.CodeRun.StartsWith(code ?? string.Empty, StringComparison.Ordinal))
                {
                    ids.Add(pair.Key);
                }
            }
            foreach (int id in ids)
            {
                pending.Remove(id);
            }
        }

        private void Awake()
        {
            // A second PhotonClient added elsewhere does not replace the existing instance.
            if (instance == null)
            {
                instance = this;
            }
        }

        private void Update()
        {
            if (peer != null)
            {
                // Service delivers the queued callbacks (OnStatusChanged, OnOperationResponse,
                // OnEvent) on this thread, inside this frame.
                peer.Service();
            }
            if (retrying && wanted)
            {
                // Unscaled time keeps retries and pings running while Time.timeScale is zero.
                retryIn -= Time.unscaledDeltaTime;
                if (retryIn <= 0f)
                {
                    attempts++;
                    Open();
                }
            }
            // No ping runs while the relogin reply is awaited, because State stays CONNECTED until
            // that reply arrives.
            if (IsConnected && pingWatch == null && (State == ClientState.READY || State == ClientState.RECONNECTED))
            {
                pingIn -= Time.unscaledDeltaTime;
                if (pingIn <= 0f)
                {
                    pingIn = PING_INTERVAL;
                    pingWatch = Stopwatch.StartNew();
                    Send(new PNG0_Request(), new DataListener(OnResponse_PingPNG0));
                }
            }
        }

        private void OnDestroy()
        {
            if (peer != null)
            {
                peer.Disconnect();
            }
            if (instance == this)
            {
                instance = null;
            }
        }

        private void Open()
        {
            // Clearing retrying stops the countdown; if the peer is already connecting or
            // connected, the call ends with no broadcast.
            retrying = false;
            if (peer == null)
            {
                peer = new PhotonPeer(this, ConnectionProtocol.Tcp);
            }
            if (peer.PeerState != PeerStateValue.Disconnected)
            {
                return;
            }
            State = ClientState.CONNECTING;
            Notify(MessageType.Connecting, null);
            // A true result only means the attempt started; success or failure arrives later
            // through OnStatusChanged.
            if (!peer.Connect(ServerConfig.CurrentAddress(), ServerConfig.APP_NAME))
            {
                State = ClientState.CONNECT_FAIL;
                Retry();
            }
        }

        private void Retry()
        {
            if (!wanted)
            {
                return;
            }
            // Only Update raises attempts, once per scheduled retry, and connecting successfully
            // resets it to zero.
            if (attempts >= RECONNECT_ATTEMPTS)
            {
                wanted = false;
                State = ClientState.DEATH;
                Notify(MessageType.Death, null);
                return;
            }
            retrying = true;
            retryIn = RECONNECT_INTERVAL;
        }

        /// <summary>
        /// Logs in again with the saved credentials; false when none are saved.
        /// </summary>
        private bool Relogin()
        {
            string username = ClientConfig.UserInfo.UNAME;
            string password = ClientConfig.UserInfo.PASSWORD;
            string session = ClientConfig.UserInfo.SESSION;
            // A username plus either a password or a session is required; otherwise the caller
            // broadcasts Ready instead.
            if (string.IsNullOrEmpty(username) || (string.IsNullOrEmpty(password) && string.IsNullOrEmpty(session)))
            {
                return false;
            }
            Send(new ATH0_Request
            {
                Username = username,
                Password = password,
                Session = session,
                Language = ClientConfig.Language.LANGUAGE_CODE
            }, new DataListener(OnResponse_ReloginATH0));
            return true;
        }

        private IEnumerator OnResponse_ReloginATH0(string coderun, Dictionary<byte, object> data)
        {
            var response = new ATH0_Response(data);
            if (response.ErrorCode != 0)
            {
                // After a refusal State becomes READY, so pings start and the screens can ask for
                // a fresh login.
                ClientConfig.UserInfo.IS_LOGGED_IN = false;
                State = ClientState.READY;
                Notify(MessageType.LostSession, response);
                yield break;
            }
            ClientConfig.UserInfo.USER_ID = response.UserId;
            ClientConfig.UserInfo.DISPLAY_NAME = response.Nickname;
            ClientConfig.UserInfo.AVATAR = response.Avatar;
            ClientConfig.UserInfo.CASH_GOLD = response.Cash;
            ClientConfig.UserInfo.CASH_SILVER = response.CashSilver;
            ClientConfig.UserInfo.CASH_SAFE = response.CashSafe;
            ClientConfig.UserInfo.VIP = response.VipId;
            // The session from the reply replaces the saved one, and the next automatic login
            // sends it.
            ClientConfig.UserInfo.SESSION = response.Session;
            ClientConfig.UserInfo.IS_LOGGED_IN = true;
            State = ClientState.RECONNECTED;
            Notify(MessageType.Reconnected, response);
        }

        private IEnumerator OnResponse_PingPNG0(string coderun, Dictionary<byte, object> data)
        {
            if (pingWatch != null)
            {
                // The time runs from the send in Update to the Service call that delivered the
                // reply, so it includes up to a frame of waiting.
                float ping = (float)pingWatch.Elapsed.TotalMilliseconds;
                pingWatch = null;
                Notify(MessageType.Ping, ping);
            }
            yield break;
        }

        private void Notify(MessageType type, object msg)
        {
            BroadcastReceiver.Instance.BroadcastMessage(MessageCode.NETWORK, type, msg);
        }

        private void Forget(int id)
        {
            Pending wait;
            // The count is lowered first, and the entry is removed once no replies remain owed.
            if (pending.TryGetValue(id, out wait) && --wait.Count <= 0)
            {
                pending.Remove(id);
            }
        }

        private void Run(IEnumerator routine, string what)
        {
            try
            {
                // A handler that returned null is skipped.
                if (routine != null)
                {
                    StartCoroutine(routine);
                }
            }
            catch (Exception e)
            {
                Debug.LogError("Network: " + what + " failed: " + e);
            }
        }

        #region IPhotonPeerListener

        public void DebugReturn(DebugLevel level, string message)
        {
            if (level == DebugLevel.ERROR)
            {
                Debug.LogError("Photon: " + message);
            }
            else
            {
                Debug.LogWarning("Photon: " + message);
            }
        }

        public void OnOperationResponse(OperationResponse operationResponse)
        {
            object id, code;
            operationResponse.Parameters.TryGetValue((byte)ParameterCode.SenderId, out id);
            operationResponse.Parameters.TryGetValue((byte)ParameterCode.CodeRun, out code);
            Pending wait;
            // Replies with no int SenderId are dropped. So are replies whose entry is gone: sent
            // without a listener, removed by RemovePending, or cleared when the connection
            // dropped.
            if (!(id is int) || !pending.TryGetValue((int)id, out wait))
            {
                Debug.LogWarning("Network: reply " + code + " #" + id + " is awaited by no listener, dropped");
                return;
            }
            // The count is lowered before the handler starts, so a handler that sends again with
            // the same listener gets a correct count.
            Forget((int)id);
            if (wait.Listener.Handler != null)
            {
                // The reply's own code run is preferred; the stored one is used when the reply has
                // none.
                Run(wait.Listener.Handler(code as string ?? wait.CodeRun, operationResponse.Parameters), "reply " + code);
            }
        }

        public void OnEvent(EventData eventData)
        {
            object code;
            eventData.Parameters.TryGetValue((byte)ParameterCode.CodeRun, out code);
            string codeRun = code as string;
            // UDT0 is broadcast and is still offered to the push handlers below.
            if (codeRun == "UDT0")
            {
                Notify(MessageType.UpdateChange, new UDT0_Response(eventData.Parameters));
            }
            // This client runs the push coroutines, so they stop if its object is destroyed.
            if (PushManager.Instance.HandlePush(codeRun, eventData.Parameters, this) == 0)
            {
                Debug.Log("Network: push " + codeRun + " has no handler");
            }
        }

        public void OnStatusChanged(StatusCode statusCode)
        {
            switch (statusCode)
            {
                // Connecting resets the retry count and the ping timer before any login, so a
                // later drop again gets the full number of attempts.
                case StatusCode.Connect:
                    attempts = 0;
                    pingIn = PING_INTERVAL;
                    State = ClientState.CONNECTED;
                    Notify(MessageType.Connected, null);
                    if (!Relogin())
                    {
                        State = ClientState.READY;
                        Notify(MessageType.Ready, null);
                    }
                    break;
                case StatusCode.ExceptionOnConnect:
                    State = ClientState.CONNECT_FAIL;
                    Retry();
                    break;
                // Other status codes fall through this switch and change nothing.
                case StatusCode.Disconnect:
                    if (!wanted)
                    {
                        break;
                    }
                    // Replies awaited on the dropped connection are forgotten, so their handlers
                    // never run after a reconnect.
                    pending.Clear();
                    pingWatch = null;
                    State = ClientState.DISCONNECT;
                    Notify(MessageType.Disconnect, null);
                    Retry();
                    break;
            }
        }

        #endregion

        /// <summary>
        /// One entry of the pending table; Count tracks the replies still owed to Listener.
        /// </summary>
        private class Pending
        {
            public string CodeRun;
            public DataListener Listener;
            public int Count;
        }
    }
}
