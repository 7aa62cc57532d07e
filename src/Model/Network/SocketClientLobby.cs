namespace Model.Network
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using AppConfig;
    using Base.Utils;
    using Broadcast;
    using GameProtocol.RAD;
    using Interface;
    using Listener;
    using UnityEngine;

    /// <summary>
    /// The racing table's client over the game connection (RAD messages). It sits, bets, chats and
    /// leaves for the controller, keeps the race state the server sends (stage, time left, door
    /// totals, own bets, odds, dogs, seated players) and hands each change to the started
    /// controllers as a network event. Seat 0 of PlayerInfos is the local player; a row is
    /// { UserId, Cash, Nickname, Avatar, Seat, bet this round, Cash }, an empty row a free seat.
    /// </summary>
    public class SocketClientLobby : IPushHandler, Messenger
    {
        public const string NETWORK_EVENT_PLAYER_BET = "NETWORK_EVENT_PLAYER_BET";
        public const string NETWORK_EVENT_PLAYER_LEAVE = "NETWORK_EVENT_PLAYER_LEAVE";
        public const string NETWORK_EVENT_PLAYER_EFFECT = "NETWORK_EVENT_PLAYER_EFFECT";

        public enum EnumDeviceId : byte
        {
            DeveloperMini = 0
        }

        /// <summary>
        /// Stage in which bets are taken.
        /// </summary>
        public const byte STAGE_BETTING = 2;
        const int DOORS = 6;

        private static SocketClientLobby instance;
        private readonly List<ControllerBase> controllers = new List<ControllerBase>();

        public static SocketClientLobby Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SocketClientLobby();
                }
                return instance;
            }
        }

        private SocketClientLobby()
        {
            Clear();
        }

        public bool LoginLobbyServer { get; private set; }
        public bool IsTryLogin { get; private set; }
        /// <summary>
        /// True once this race's dogs have come in; cleared when a betting round starts.
        /// </summary>
        public bool ReceiveResult { get; private set; }
        public byte StageType { get; private set; }
        public long RemainTime { get; private set; }
        public RacingDog[] Dogs { get; private set; }
        /// <summary>
        /// Total bet on each door (dog).
        /// </summary>
        public long[] TotalBet { get; private set; }
        /// <summary>
        /// The local player's bet on each door this round.
        /// </summary>
        public long[] MyBet { get; private set; }
        /// <summary>
        /// Odds of each door, as the last RAD6 sent them.
        /// </summary>
        public float[][] WinFactors { get; private set; }
        public List<List<object>> PlayerInfos { get; private set; }

        public void AddController(ControllerBase controller)
        {
            if (!controllers.Contains(controller))
            {
                controllers.Add(controller);
            }
        }

        /// <summary>
        /// When the last screen of the table goes, the table is left too.
        /// </summary>
        public void RemoveController(ControllerBase controller)
        {
            controllers.Remove(controller);
            if (controllers.Count == 0 && (LoginLobbyServer || IsTryLogin))
            {
                GreyhoundRacingSendQuitGame();
            }
        }

        /// <summary>
        /// Joins the table's pushes. The session of the game connection is the lobby login: when it
        /// is up, the login succeeds at once; otherwise the network is started and the login
        /// succeeds when the connection is ready.
        /// </summary>
        public void Init(bool useLobby)
        {
            if (!useLobby)
                return;
            global::Network.PushManager.Instance.RegisterPushHandler("RAD", this);
            BroadcastReceiver.Instance.AddMessenger(MessageCode.NETWORK, this);
            IsTryLogin = true;
            if (global::Network.Network.IsNetworkConnected())
            {
                OnLogin();
            }
            else
            {
                global::Network.Network.StartNetwork();
            }
        }

        public void HandleMessage(MessageCode Code, MessageType Type, object Msg)
        {
            if (Code != MessageCode.NETWORK)
                return;
            switch (Type)
            {
                case MessageType.Ready:
                    if (IsTryLogin)
                        OnLogin();
                    break;
                case MessageType.Reconnected:
                    // The seat went with the old session: log in again so the controller sits.
                    if (IsTryLogin || LoginLobbyServer)
                        OnLogin();
                    break;
                case MessageType.Death:
                    LoginLobbyServer = false;
                    IsTryLogin = false;
                    break;
            }
        }

        private void OnLogin()
        {
            IsTryLogin = false;
            LoginLobbyServer = true;
            Raise(EventManager.NETWORK_EVENT_LOGIN_SSS_SUCCESS);
        }

        /// <summary>
        /// Sits at the table (RAD0); the reply fills the race state. The device id is not sent.
        /// </summary>
        public void GreyhoundRacingSitGame(byte deviceId)
        {
            global::Network.Network.SendOperation(new RAD0_Request(), new DataListener(OnResponseRAD0));
        }

        /// <summary>
        /// Asks for the race result: the dogs already received are handed out again, otherwise
        /// the table is asked again (RAD0), whose reply carries the dogs.
        /// </summary>
        public void SendHashCode()
        {
            if (ReceiveResult && Dogs != null)
            {
                Raise(EventManager.NETWORK_EVENT_GAMEBET);
            }
            else
            {
                GreyhoundRacingSitGame(0);
            }
        }

        /// <summary>
        /// Bets on a dog (RAD2). Refused, and nothing sent, unless seated and in the betting stage.
        /// </summary>
        public bool GreyhoundRacingBettingRequest(byte dogId, long cashBet)
        {
            if (!LoginLobbyServer || StageType != STAGE_BETTING || dogId >= DOORS || cashBet <= 0)
            {
                Debug.Log("SocketClientLobby: bet refused, stage " + StageType);
                return false;
            }
            RAD2_Request request = new RAD2_Request() { DogId = dogId, CashBet = cashBet };
            global::Network.Network.SendOperation(request, new DataListener(OnResponseRAD2));
            return true;
        }

        /// <summary>
        /// State 1 is chat: the text goes out as a RAD9 message (an empty text sends nothing).
        /// </summary>
        public void GreyhoundRacingSendState(byte state, string data)
        {
            if (state != 1 || string.IsNullOrEmpty(data))
                return;
            global::Network.Network.SendOperation(new RAD9_Request() { Message = data }, new DataListener(OnResponseIgnored));
        }

        /// <summary>
        /// Throws an emote at a player (RAD10); the reply comes back as NETWORK_EVENT_PLAYER_EFFECT.
        /// </summary>
        public void GreyhoundRacingSendEffect(long toId, string action)
        {
            RAD10_Request request = new RAD10_Request() { FromID = ClientConfig.UserInfo.USER_ID, ToID = toId, Action = action };
            global::Network.Network.SendOperation(request, new DataListener(OnResponseRAD10));
        }

        /// <summary>
        /// The local player's race history (RAD8), handed to onHistory (empty on an error).
        /// </summary>
        public void GreyhoundRacingRequestHistory(Action<RacingDogHistoryByUser[]> onHistory)
        {
            global::Network.Network.SendOperation(new RAD8_Request(), new DataListener((code, data) => OnResponseRAD8(data, onHistory)));
        }

        /// <summary>
        /// Leaves the table (RAD1) and forgets its state; the next Init logs in again.
        /// </summary>
        public void GreyhoundRacingSendQuitGame()
        {
            if (LoginLobbyServer)
            {
                global::Network.Network.SendOperation(new RAD1_Request(), new DataListener(OnResponseIgnored));
            }
            global::Network.PushManager.Instance.UnRegisterPushHandler("RAD", this);
            BroadcastReceiver.Instance.RemoveMessenger(MessageCode.NETWORK, this);
            LoginLobbyServer = false;
            IsTryLogin = false;
            Clear();
        }

        /// <summary>
        /// Test commands of the old lobby server; the racing protocol has none, so nothing is sent.
        /// </summary>
        public void SuSaiTest(string command, int value)
        {
            Debug.Log("SocketClientLobby: no test command " + command + " " + value);
        }

        private void Clear()
        {
            StageType = 0;
            RemainTime = 0;
            Dogs = null;
            ReceiveResult = false;
            TotalBet = new long[DOORS];
            MyBet = new long[DOORS];
            WinFactors = new float[0][];
            PlayerInfos = new List<List<object>>();
        }

        private void Raise(string eventName, params object[] parameters)
        {
            foreach (ControllerBase controller in controllers.ToArray())
            {
                try
                {
                    controller.OnHandlerNetworkEvents(eventName, parameters);
                }
                catch (Exception e)
                {
                    Debug.LogError("SocketClientLobby: " + eventName + " failed: " + e);
                }
            }
        }

        /// <summary>
        /// A new stage; entering the betting stage starts a new round (no bets, no dogs).
        /// </summary>
        private void SetStage(byte stage, long remainTime)
        {
            if (stage == STAGE_BETTING && StageType != STAGE_BETTING)
            {
                TotalBet = new long[DOORS];
                MyBet = new long[DOORS];
                Dogs = null;
                ReceiveResult = false;
                foreach (List<object> row in PlayerInfos)
                {
                    if (row.Count > 5)
                        row[5] = 0L;
                }
            }
            StageType = stage;
            RemainTime = remainTime;
        }

        private void RaiseStage()
        {
            Raise(EventManager.NETWORK_EVENT_GAMESTATE);
            if (StageType == 4 && Dogs != null)
            {
                Raise(EventManager.NETWORK_EVENT_LAST_RESULT, (object)Dogs);
            }
        }

        private static long[] PerDoor(long[] values)
        {
            long[] doors = new long[DOORS];
            if (values != null)
                Array.Copy(values, doors, Math.Min(values.Length, DOORS));
            return doors;
        }

        private static bool IsMe(DogPlayer player)
        {
            return player.UserId == ClientConfig.UserInfo.USER_ID || (player.UserId == 0 && player.Nickname == ClientConfig.UserInfo.DISPLAY_NAME);
        }

        private int FindSeat(string nickname)
        {
            if (nickname == ClientConfig.UserInfo.DISPLAY_NAME)
                return 0;
            for (int i = 1; i < PlayerInfos.Count; i++)
            {
                if (PlayerInfos[i].Count > 2 && Equals(PlayerInfos[i][2], nickname))
                    return i;
            }
            return -1;
        }

        private int FindSeat(long userId)
        {
            for (int i = 1; i < PlayerInfos.Count; i++)
            {
                if (PlayerInfos[i].Count > 0 && Equals(PlayerInfos[i][0], userId))
                    return i;
            }
            return -1;
        }

        private void SetMyCash(long cash)
        {
            ClientConfig.UserInfo.CASH_GOLD = cash;
            if (PlayerInfos.Count > 0 && PlayerInfos[0].Count > 6)
            {
                PlayerInfos[0][1] = cash;
                PlayerInfos[0][6] = cash;
            }
            BroadcastReceiver.Instance.BroadcastMessage(MessageCode.APP, MessageType.CashChanged);
        }

        private static List<object> Row(DogPlayer player, int seat)
        {
            return Row(player.UserId, player.Cash, player.Nickname ?? string.Empty, player.Avatar ?? string.Empty, seat);
        }

        private static List<object> Row(long userId, long cash, string nickname, string avatar, int seat)
        {
            return new List<object> { userId, cash, nickname, avatar, seat, 0L, cash };
        }

        /// <summary>
        /// Seats a player who came in (the first free seat from 1) or frees the seat of one who left
        /// (a cash below zero), and tells the controllers.
        /// </summary>
        private void SeatPlayer(DogPlayer player)
        {
            if (player == null || IsMe(player) || PlayerInfos.Count == 0)
                return;
            int seat = FindSeat(player.UserId);
            if (player.Cash < 0)
            {
                if (seat > 0)
                {
                    PlayerInfos[seat] = new List<object>();
                    Raise(NETWORK_EVENT_PLAYER_LEAVE, seat);
                }
                return;
            }
            if (seat < 0)
            {
                seat = PlayerInfos.FindIndex(1, row => row.Count == 0);
                if (seat < 0)
                {
                    seat = PlayerInfos.Count;
                    PlayerInfos.Add(null);
                }
            }
            PlayerInfos[seat] = Row(player, seat);
            Raise(EventManager.NETWORK_EVENT_PLAYER_STATE, seat);
        }

        /// <summary>
        /// The full list of players at the table: the local player takes seat 0, players already
        /// seated keep their seats, those missing from the list leave.
        /// </summary>
        private void SetPlayers(DogPlayer[] players)
        {
            if (players == null)
                return;
            List<object> me = Row(ClientConfig.UserInfo.USER_ID, ClientConfig.UserInfo.CASH_GOLD, ClientConfig.UserInfo.DISPLAY_NAME, ClientConfig.UserInfo.AVATAR, 0);
            if (PlayerInfos.Count == 0)
                PlayerInfos.Add(me);
            else
                PlayerInfos[0] = me;
            for (int seat = 1; seat < PlayerInfos.Count; seat++)
            {
                List<object> row = PlayerInfos[seat];
                if (row.Count > 0 && !Array.Exists(players, p => p != null && Equals(row[0], p.UserId)))
                {
                    PlayerInfos[seat] = new List<object>();
                    Raise(NETWORK_EVENT_PLAYER_LEAVE, seat);
                }
            }
            Raise(EventManager.NETWORK_EVENT_PLAYER_STATE, 0);
            foreach (DogPlayer player in players)
            {
                SeatPlayer(player);
            }
        }

        private IEnumerator OnResponseRAD0(string codeRun, Dictionary<byte, object> data)
        {
            RAD0_Response response = new RAD0_Response(data);
            if (response.ErrorCode != 0)
            {
                Debug.LogWarning("SocketClientLobby: RAD0 " + response.ErrorCode + " " + response.ErrorMsg);
                yield break;
            }
            SetStage(response.GameState, response.RemainTime);
            if (data.ContainsKey((byte)RAD_ParameterCode.TotalBets))
                TotalBet = PerDoor(response.TotalBets);
            if (data.ContainsKey((byte)RAD_ParameterCode.CurrentBets))
                MyBet = PerDoor(response.CurrentBets);
            if (response.DogRacings != null && response.DogRacings.Length > 0)
                Dogs = response.DogRacings;
            SetPlayers(response.Players ?? new DogPlayer[0]);
            RaiseStage();
            // Sitting down during the race: the dogs are in the reply.
            if (StageType == 3 && Dogs != null)
            {
                ReceiveResult = true;
                Raise(EventManager.NETWORK_EVENT_GAMEBET);
            }
        }

        private IEnumerator OnResponseRAD2(string codeRun, Dictionary<byte, object> data)
        {
            RAD2_Response response = new RAD2_Response(data);
            if (response.ErrorCode != 0)
            {
                // The chip already flew on screen: put the table back as the server has it.
                Debug.LogWarning("SocketClientLobby: RAD2 " + response.ErrorCode + " " + response.ErrorMsg);
                Raise(EventManager.NETWORK_EVENT_GAMESTATE);
            }
            yield break;
        }

        private IEnumerator OnResponseRAD10(string codeRun, Dictionary<byte, object> data)
        {
            RAD10_Response response = new RAD10_Response(data);
            if (response.ErrorCode == 0 && data.ContainsKey((byte)RAD_ParameterCode.CurrentCash) && response.CurrentCash >= 0)
            {
                SetMyCash(response.CurrentCash);
            }
            Raise(NETWORK_EVENT_PLAYER_EFFECT, response);
            yield break;
        }

        private IEnumerator OnResponseRAD8(Dictionary<byte, object> data, Action<RacingDogHistoryByUser[]> onHistory)
        {
            RAD8_Response response = new RAD8_Response(data);
            if (onHistory != null)
                onHistory(response.ErrorCode == 0 && response.Histories != null ? response.Histories : new RacingDogHistoryByUser[0]);
            yield break;
        }

        private IEnumerator OnResponseIgnored(string codeRun, Dictionary<byte, object> data)
        {
            yield break;
        }

        public IEnumerator HandlePush(string coderun, Dictionary<byte, object> data)
        {
            switch (coderun)
            {
                case "RAD0":
                    SeatPlayer(new RAD0_Push(data).Player);
                    break;
                case "RAD2":
                    OnPushBet(new RAD2_Push(data));
                    break;
                case "RAD3":
                    {
                        // The payout of the race to this player.
                        RAD3_Push push = new RAD3_Push(data);
                        SetMyCash(push.CurrentCash);
                        Raise(EventManager.NETWORK_EVENT_CASHINFO, push.WinCash);
                        break;
                    }
                case "RAD4":
                    {
                        RAD4_Push push = new RAD4_Push(data);
                        if (push.DogRacings != null && push.DogRacings.Length > 0)
                        {
                            Dogs = push.DogRacings;
                            ReceiveResult = true;
                            Raise(EventManager.NETWORK_EVENT_GAMEBET);
                        }
                        break;
                    }
                case "RAD5":
                    {
                        RAD5_Push push = new RAD5_Push(data);
                        SetStage(data.ContainsKey((byte)RAD_ParameterCode.GameState) ? push.GameState : StageType, push.RemainTime);
                        RaiseStage();
                        break;
                    }
                case "RAD6":
                    {
                        RAD6_Push push = new RAD6_Push(data);
                        if (push.WinFactors != null)
                            WinFactors = push.WinFactors;
                        SetStage(data.ContainsKey((byte)RAD_ParameterCode.GameState) ? push.GameState : StageType, push.RemainTime);
                        SetPlayers(push.Players);
                        RaiseStage();
                        break;
                    }
                case "RAD9":
                    {
                        RAD9_Push push = new RAD9_Push(data);
                        int seat = FindSeat(push.Nickname);
                        Raise(EventManager.NETWORK_EVENT_PLAYER_CHAT, seat, seat < 0 ? push.Nickname + ": " + push.Message : push.Message);
                        break;
                    }
                case "RAD10":
                    Raise(NETWORK_EVENT_PLAYER_EFFECT, new RAD10_Push(data));
                    break;
            }
            yield break;
        }

        /// <summary>
        /// A bet at the table, the local player's included: the door total, and for the local player
        /// the own bet and the balance.
        /// </summary>
        private void OnPushBet(RAD2_Push push)
        {
            if (push.DogId >= DOORS)
                return;
            int seat = FindSeat(push.Nickname);
            TotalBet[push.DogId] = push.TotalBet;
            if (seat == 0)
            {
                MyBet[push.DogId] += push.CashBet;
                SetMyCash(push.CurrentCash);
            }
            if (seat >= 0 && seat < PlayerInfos.Count && PlayerInfos[seat].Count > 6)
            {
                PlayerInfos[seat][1] = push.CurrentCash;
                PlayerInfos[seat][5] = Convert.ToInt64(PlayerInfos[seat][5]) + push.CashBet;
                PlayerInfos[seat][6] = push.CurrentCash;
            }
            Raise(NETWORK_EVENT_PLAYER_BET, seat, push.DogId, push.CashBet, push.CurrentCash, push.TotalBet);
        }
    }
}
