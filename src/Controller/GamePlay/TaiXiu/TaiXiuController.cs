/*
 * Runs one table of a dice betting game. It requests the table snapshot, seats players, sends the
 * user's bet, leave, chat and effect requests, and turns server pushes into view updates.
 * StartController creates Players and PlayerSits before it sends the table-info request, because
 * that response fills both. Sending that request sets GameState to NONE, and the table push
 * handlers drop their pushes while the state is NONE. The snapshot handler then copies the
 * server's state. Responses and pushes run as coroutines on MonoInstance. A reconnect clears the
 * seats and players and requests the snapshot again.
 */
namespace Controller.GamePlay.TaiXiu
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using AppConfig;
    using Co;
    using Controller.Home.CharacterInfo;
    using CoreBase.Controller;
    using GameProtocol.BSF;
    using GameProtocol.CHD;
    using Interface;
    using Listener;
    using Network;
    using Network = global::Network;
    using UnityEngine;
    using Utilities.Common;
    using Utilities.Custom;
    using View.GamePlay.TaiXiu;

    public class TaiXiuController : ScreenController
    {
        /// <summary>
        /// The server's state byte from the BSF0 response and the BSF5 push is cast straight to
        /// this enum. NONE is also set locally, to mark the time between sending the table-info
        /// request and handling its response.
        /// </summary>
        private enum EGameState : byte
        {
            /// <summary>
            /// Set on network death and on reconnect. Unlike NONE, it does not stop the push
            /// handlers. ProcessDataQueue skips its replay only while the state is INNIT.
            /// </summary>
            INNIT = 0x00,
            WAITTING = 0x01,
            BETTING = 0x02,     //Đang đặt cược
            DICES = 0x03,       //lắc xúc xắc
            ENGAME = 0x04,      //mở bát
            REVIEW = 0x05,      //Xem lại van cược
            NONE = 0x06
        }

        private List<IEnumerator> DataQueue = new List<IEnumerator>();

        private EGameState GameState;
        /// <summary>
        /// Keyed by nickname. The local user is put at position 0 and server players at 1 and up.
        /// POSITION is the seat number the view uses for that player.
        /// </summary>
        private Dictionary<string, PlayerObject> Players;
        /// <summary>
        /// Maps seat numbers 1 to 8 to a taken flag. Position 0 has no entry, so the free-seat
        /// search in HandlerPushBSF0 never hands out the local user's spot.
        /// </summary>
        private Dictionary<int, bool> PlayerSits;
        /// <summary>
        /// A typed copy of the view for calls that OnUpdateView does not cover. The constructor's
        /// cast throws InvalidCastException if the view is not a TaiXiuViewScript.
        /// </summary>
        private TaiXiuViewScript view;

        public TaiXiuController(IView view) : base(view)
        {
            this.view = (TaiXiuViewScript)view;
        }

        public override void StartController()
        {
            base.StartController();
            Players = new Dictionary<string, PlayerObject>();
            InitPlayerSit();
            // The request goes out after both collections exist, because its response handler
            // writes into them through FillPlayerInfo.
            RequestGetTableInfoBSF0();
            this.RegisterEventHandler(RequestBetting);
            this.RegisterEventHandler(RequestLeaveGame);
            this.RegisterEventHandler(StartNetWork);
            this.RegisterEventHandler(StopNetWork);
            this.RegisterEventHandler(SendChat);
        }

        private void InitPlayerSit()
        {
            // All eight seats start free. FillPlayerInfo and HandlerPushBSF0 mark them taken or
            // free again as players come and go.
            PlayerSits = new Dictionary<int, bool>() { { 1, false }, { 2, false }, { 3, false }, { 4, false }, { 5, false }, { 6, false }, { 7, false }, { 8, false } };
        }

        protected override void RegisterPushHandlers()
        {
            base.RegisterPushHandlers();
            // These four prefixes cover every code that HandlePush switches on.
            // UnregisterPushHandlers removes the same set.
            PushManager.Instance.RegisterPushHandler("BSF", this);
            PushManager.Instance.RegisterPushHandler("ATH", this);
            PushManager.Instance.RegisterPushHandler("ACC", this);
            PushManager.Instance.RegisterPushHandler("CHD", this);
            Broadcast.BroadcastReceiver.Instance.AddMessenger(Broadcast.MessageCode.APP, this);
        }

        public override void UnregisterPushHandlers()
        {
            base.UnregisterPushHandlers();
            PushManager.Instance.UnRegisterPushHandler("BSF", this);
            PushManager.Instance.UnRegisterPushHandler("ATH", this);
            PushManager.Instance.UnRegisterPushHandler("ACC", this);
            PushManager.Instance.UnRegisterPushHandler("CHD", this);
            Broadcast.BroadcastReceiver.Instance.RemoveMessenger(Broadcast.MessageCode.APP, this);
        }

        protected override void HandleNetworkDeath(object Msg)
        {
            // The state drops to INNIT before the base handling runs. Push handlers still act in
            // INNIT, unlike in NONE.
            GameState = EGameState.INNIT;
            base.HandleNetworkDeath(Msg);
        }


        protected override void HandleNetworkDisconnect(object Msg)
        {
            base.HandleNetworkDisconnect(Msg);
        }

        protected override void HandleNetworkLostSession(object Msg)
        {
            base.HandleNetworkLostSession(Msg);
        }

        protected override void HandleNetworkConnected(object Msg)
        {
            base.HandleNetworkConnected(Msg);
        }

        protected override void HandleNetworkReconnected(object Msg)
        {
            base.HandleNetworkReconnected(Msg);
            // The table is rebuilt from scratch: bet slots and the chip pool are cleared in the
            // view first. Then every seated player is removed, and the new snapshot request sets
            // GameState to NONE until its response arrives.
            ResetDoorBet();
            View.OnUpdateView("RecyclleChipPool");
            GameState = EGameState.INNIT;
            // Seats are freed and old players are removed; FillPlayerInfo seats them again from
            // the fresh table info.
            foreach (var oldPlayer in Players.Values)
            {
                View.OnUpdateView("RemovePlayer", oldPlayer.POSITION);
            }
            Players.Clear();
            InitPlayerSit();
            RequestGetTableInfoBSF0();
        }

        public override void StopController()
        {
            Debug.LogError("------------------StopController");
            Network.Network.RemoveSequenceCode(AppConfig.GameConfig.RequestCode.BSF);
            // This stops every coroutine on the shared MonoInstance, not only this controller's.
            // Running animations and response handlers end here.
            MonoInstance.Instance.StopAllCoroutines();
            base.StopController();
        }

        protected override void HandleAppMessage(Broadcast.MessageType Type, object Msg)
        {
            base.HandleAppMessage(Type, Msg);
            // Only CashChanged gets extra handling: the view receives UpdateCashChange. Other
            // types get only the base behaviour.
            switch (Type)
            {
                case Broadcast.MessageType.CashChanged:
                    {
                        View.OnUpdateView("UpdateCashChange");

                        break;
                    }
            }
        }

        private void RequestGetTableInfoBSF0()
        {
            // The response is handled by HandlerResponseBSF0_FillTableInfo, which fills seats,
            // bets and history and then resumes the current phase.
            DataListener dataListener = new DataListener(HandlerResponseBSF0_FillTableInfo);
            BSF0_Request request = new BSF0_Request();
            Network.Network.SendOperation(request, dataListener);
            // Any push that arrives before HandlerResponseBSF0_FillTableInfo fills the table is
            // dropped by the NONE checks.
            GameState = EGameState.NONE;
        }

        private void RequestBetting(object[] param)
        {
            // param[0] must be a boxed int and param[1] a boxed long, or the casts throw. The int
            // goes through its decimal string into byte.Parse, so 3 becomes "3" and then byte 3. A
            // value below 0 or above 255 throws.
            byte slot = byte.Parse(((int)param[0]).ToString());
            long money = (long)param[1];
            DataListener dataListener = new DataListener(HandleResponsePlayerBetting);
            BSF2_Request request = new BSF2_Request()
            {
                SlotId = slot,
                CashBet = money
            };
            Network.Network.SendOperation(request, dataListener);
        }

        private void RequestLeaveGame(object[] param)
        {
            // The view goes home only when this response comes back.
            // HandleResponsePlayerLeaveTable does this whatever the response holds.
            DataListener dataListener = new DataListener(HandleResponsePlayerLeaveTable);
            BSF1_Request request = new BSF1_Request();
            Network.Network.SendOperation(request, dataListener);
        }

        private void StartNetWork(object[] param)
        {
            Network.Network.StartNetwork();
        }

        private void StopNetWork(object[] param)
        {
            Network.Network.StopNetwork();
        }
        private void SendChat(object[] param)
        {
            // param[0] must be the message string. The response handler only checks the error code
            // and shows nothing.
            string chat = (string)param[0];
            DataListener dataListener = new DataListener(HandlerResponseDOG9Chat);
            BSF9_Request request = new BSF9_Request()
            {
                Message = chat
            };
            Network.Network.SendOperation(request, dataListener);
        }

        /// <summary>
        /// Public, so code outside the event wiring can send an effect action aimed at the given
        /// id. HandlerResponseBSF10 applies any new cash and hands the response to the view.
        /// </summary>
        public void Request_EffectBSF10(long toId, string action)
        {
            DataListener dataListener = new DataListener(HandlerResponseBSF10);
            BSF10_Request request = new BSF10_Request()
            {
                ToID = toId,
                Action = action
            };
            Network.Network.SendOperation(request, dataListener);
        }


        private IEnumerator HandlerResponseBSF0_FillTableInfo(string coderun, Dictionary<byte, object> data)
        {
            BSF0_Response response = new BSF0_Response(data);
            // On an error the view shows the message and leaves. GameState stays NONE, so table
            // pushes go on being dropped.
            if (response.ErrorCode != 0)
            {
                View.OnUpdateView("ShowErrorAndLeaveTable", response.ErrorMsg);
                yield break;
            }
            View.OnUpdateView("ShowState", response.GameState);
            var length = response.Players.Length;
            //phần fullinfo cho chính máy này luôn ở ngay vị trí đầu tiên, phần còn lại chạy thì về sau
            FillPlayerInfo(0, ClientConfig.UserInfo.AVATAR, ClientConfig.UserInfo.CASH_GOLD, ClientConfig.UserInfo.DISPLAY_NAME, ClientConfig.UserInfo.USER_ID);
            for (int i = 0; i < length; i++)
            {
                FillPlayerInfo(i + 1, response.Players[i].Avatar, response.Players[i].Cash, response.Players[i].Nickname, response.Players[i].UserId);
            }

            // Array index i is passed to the view as the slot id, so both arrays are taken to be
            // ordered by slot.
            UpdateTotalBet(response.TotalBets);
            UpdateMyBet(response.CurrentBets);


            View.OnUpdateView("UpdateOldResult", response.OldDices);

            // GameState leaves NONE once the table is filled, so pushes during the replay are
            // handled.
            GameState = (EGameState)response.GameState;

            // A short real-time pause between filling the table and replaying the phase in
            // progress.
            yield return MonoInstance.Instance.StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.1f));

            //phần back to game
            switch (response.GameState)
            {
                // Betting resumes the countdown with the betting flag set. Dice replays the
                // opening and adds the result. Waiting replays the dealer shake. Review shows the
                // countdown without the flag, plus notice 3. ENGAME does nothing here.
                case 0x02:
                    View.OnUpdateView("CountDownTime", response.RemainTime, true);
                    break;
                case 0x03:
                    yield return MonoInstance.Instance.StartCoroutine(IEShowStateDices(response.Dices));
                    break;
                case 0x04:
                    break;
                case 0x01:
                    yield return MonoInstance.Instance.StartCoroutine(IEShowDealerShakeDisk());
                    break;
                case 0x05:
                    View.OnUpdateView("CountDownTime", response.RemainTime, false);
                    View.OnUpdateView("ShowNoty", 3);
                    break;
            }
            yield return null;
        }

        private IEnumerator HandleResponsePlayerBetting(string coderun, Dictionary<byte, object> data)
        {
            // A successful bet needs no work here, because the chips are drawn when
            // HandlePushBSF2PlayerBetting handles the bet push. Error code 2 opens the charging
            // prompt, and any other code shows the server's message.
            BSF2_Response response = new BSF2_Response(data);
            if (response.ErrorCode != 0)
            {
                if (response.ErrorCode == 2)
                {
                    view.ShowConfirmCharging();
                }
                else
                {
                    view.ShowDialog(response.ErrorMsg);
                }
                yield break;
            }

            yield return null;
        }

        private IEnumerator HandleResponsePlayerLeaveTable(string coderun, Dictionary<byte, object> data)
        {
            Debug.LogError("---------------HandleResponsePlayerLeaveTable");
            BSF1_Response response = new BSF1_Response(data);
            View.OnUpdateView("GoToHome");
            yield return null;
        }

        private IEnumerator HandlerResponseDOG9Chat(string coderun, Dictionary<byte, object> data)
        {
            BSF9_Response response = new BSF9_Response(data);
            if (response.ErrorCode != 0)
            {
                yield break;
            }
            yield return null;
        }

        private IEnumerator HandlerResponseBSF10(string coderun, Dictionary<byte, object> data)
        {
            BSF10_Response response = new BSF10_Response(data);

            // Cash is stored and CashChanged broadcast only when the error code is zero and
            // CurrentCash is not negative. The view receives the response in every case.
            if (response.ErrorCode == 0 && response.CurrentCash >= 0)
            {
                ClientConfig.UserInfo.CASH_GOLD = response.CurrentCash;
                Broadcast.BroadcastReceiver.Instance.BroadcastMessage(Broadcast.MessageCode.APP, Broadcast.MessageType.CashChanged);
            }

            view.OnResponseEffect(response);
            yield return null;
        }

        /// <summary>
        /// Yields each queued item in order and then clears the queue. While the state is INNIT the
        /// queue is left untouched.
        /// </summary>
        private IEnumerator ProcessDataQueue()
        {
            if (GameState != EGameState.INNIT)
            {
                IEnumerator ienum = DataQueue.GetEnumerator();
                while (ienum.MoveNext())
                    yield return ienum.Current;

                DataQueue.Clear();
            }
            yield return null;
        }

        public override IEnumerator HandlePush(string coderun, Dictionary<byte, object> data)
        {
            // Table pushes are awaited, so their animations finish before this call ends. ATH0,
            // ACC5 and CHD9 are started and left running on their own. Unknown codes do nothing.
            switch (coderun)
            {
                case "BSF0":
                    {
                        yield return MonoInstance.Instance.StartCoroutine(HandlerPushBSF0(data));
                        break;
                    }
                case "BSF2":
                    {
                        yield return MonoInstance.Instance.StartCoroutine(HandlePushBSF2PlayerBetting(data));
                        break;
                    }
                case "BSF3":
                    {
                        yield return MonoInstance.Instance.StartCoroutine(HandlerPushBSF3EndGame(data));
                        break;
                    }
                case "BSF4":
                    {
                        yield return MonoInstance.Instance.StartCoroutine(HandlePushBSF4OpenDices(data));
                        break;
                    }
                case "BSF5":
                    {
                        yield return MonoInstance.Instance.StartCoroutine(HandlePushBSF5ChangeStateGame(data));
                        break;
                    }
                case "BSF10":
                    {
                        yield return MonoInstance.Instance.StartCoroutine(HandlerPushBSF10(data));
                        break;
                    }
                case "ATH0":
                    {
                        MonoInstance.Instance.StartCoroutine(OnPush_LoginOnOtherDeviceATH0(data));
                        break;
                    }
                case "ACC5":
                    {
                        MonoInstance.Instance.StartCoroutine(PushACC5ADDKOIN(data));
                        break;
                    }
                case "CHD9":
                    {
                        MonoInstance.Instance.StartCoroutine(HandlerPushBSSF9Chat(data));
                        break;
                    }

            }
        }


        private IEnumerator HandlerPushBSF0(Dictionary<byte, object> data)
        {
            if (GameState == EGameState.NONE)
                yield break;

            BSF0_Push push = new BSF0_Push(data);

            // A Cash of -1 marks a player who left. Their seat is freed and they are removed; a
            // nickname not in Players is ignored.
            if (push.Player.Cash == -1)
            {
                if (Players.ContainsKey(push.Player.Nickname))
                {
                    View.OnUpdateView("RemovePlayer", Players[push.Player.Nickname].POSITION);
                    if (PlayerSits.ContainsKey(Players[push.Player.Nickname].POSITION))
                    {
                        PlayerSits[Players[push.Player.Nickname].POSITION] = false;
                    }
                    Players.Remove(push.Player.Nickname);
                }
            }
            else
            {
                // Used only when no seat is free, e.g. the local user plus eight seated others
                // gives 9. Otherwise the first free seat the dictionary enumerates is taken, e.g.
                // seats 1 and 2 taken gives 3.
                int position = Players.Count;
                try
                {
                    var emptySlots = PlayerSits.Where(p => p.Value == false);
                    if (emptySlots != null && emptySlots.Count() > 0)
                    {
                        position = emptySlots.FirstOrDefault().Key;
                    }
                }
                catch
                {
                    //Nothing to do
                }
                // A player already known keeps their position, so a repeated join push does not
                // move them.
                FillPlayerInfo(Players.ContainsKey(push.Player.Nickname) ? Players[push.Player.Nickname].POSITION : position, push.Player.Avatar, push.Player.Cash, push.Player.Nickname, push.Player.UserId);
            }

            yield return null;
        }

        private IEnumerator HandlePushBSF2PlayerBetting(Dictionary<byte, object> data)
        {
            // Bets are applied only in BETTING, so a bet push arriving after the state has moved
            // on is dropped. Nicknames not in Players are ignored.
            if (GameState == EGameState.NONE || GameState != EGameState.BETTING)
            {
                yield break;
            }

            BSF2_Push push = new BSF2_Push(data);

            if (Players.ContainsKey(push.Nickname))
            {
                // The local user is matched by display name here, and their stored cash follows
                // the push.
                if (push.Nickname.Equals(ClientConfig.UserInfo.DISPLAY_NAME))
                {
                    ClientConfig.UserInfo.CASH_GOLD = push.CurrentCash;
                }

                Players[push.Nickname].MONEY = push.CurrentCash;

                View.OnUpdateView("PlayerBettingChip", Players[push.Nickname].POSITION, push.SlotId, push.CashBet, push.CurrentCash, push.TotalBet, push.Nickname);
            }
            yield return null;
        }

        private IEnumerator HandlerPushBSF3EndGame(Dictionary<byte, object> data)
        {
            if (GameState == EGameState.NONE)
                yield break;

            BSF3_Push push = new BSF3_Push(data);

            // The end of the round runs in a fixed order. First the win effect plays, then losing
            // slots' chips go to the dealer, then winners are paid. Last, player cash is
            // refreshed. The door bets reset only after all four steps.
            yield return MonoInstance.Instance.StartCoroutine(IEShowEffectDoorWin(push.WinSlots));
            yield return MonoInstance.Instance.StartCoroutine(IEGatherChipDoorLoser(push.LoseSlots));
            yield return MonoInstance.Instance.StartCoroutine(IEPayMoneyToPlayer(push.MoneyPaySlots));
            yield return MonoInstance.Instance.StartCoroutine(IEUpdateInfoPlayer(push.Players));

            ResetDoorBet();

            yield return null;
        }

        private IEnumerator HandlePushBSF4OpenDices(Dictionary<byte, object> data)
        {
            if (GameState == EGameState.NONE)
                yield break;

            BSF4_Push push = new BSF4_Push(data);

            // Shows the opening state with notice 2 and waits 3 seconds. IEShowStateDices then
            // adds two more 3-second waits, about 9 seconds in all.
            View.OnUpdateView("ShowState", (byte)EGameState.ENGAME);
            View.OnUpdateView("ShowNoty", 2);
            yield return MonoInstance.Instance.StartCoroutine(CoroutineUtil.WaitForRealSeconds(3f));
            yield return MonoInstance.Instance.StartCoroutine(IEShowStateDices(push.Dices));

            yield return null;
        }

        private IEnumerator HandlePushBSF5ChangeStateGame(Dictionary<byte, object> data)
        {
            if (GameState == EGameState.NONE)
                yield break;

            BSF5_Push push = new BSF5_Push(data);

            // A WAITTING push that arrives while BETTING is ignored, so the state cannot step back
            // from betting to waiting. Any other push replaces GameState with the server's value.
            if (GameState == EGameState.BETTING && push.GameState == (byte)EGameState.WAITTING)
            {
                yield break;
            }

            GameState = (EGameState)push.GameState;

            View.OnUpdateView("ShowState", push.GameState);

            switch (push.GameState)
            {
                case (byte)EGameState.BETTING:
                    View.OnUpdateView("CountDownTime", push.RemainTime, true);
                    View.OnUpdateView("ShowNoty", 1);
                    // Holds this handler for 3 seconds after the betting notice.
                    yield return MonoInstance.Instance.StartCoroutine(CoroutineUtil.WaitForRealSeconds(3f));
                    break;
                case (byte)EGameState.DICES:
                    break;
                case (byte)EGameState.ENGAME:
                    break;
                case (byte)EGameState.WAITTING:
                    // Notice 0, then a 3-second wait, then the dealer shake with its own 3
                    // seconds: about 6 seconds before this handler ends.
                    View.OnUpdateView("ShowNoty", 0);
                    yield return MonoInstance.Instance.StartCoroutine(CoroutineUtil.WaitForRealSeconds(3f));
                    yield return MonoInstance.Instance.StartCoroutine(IEShowDealerShakeDisk());
                    break;
                case (byte)EGameState.REVIEW:
                    View.OnUpdateView("CountDownTime", push.RemainTime, false);
                    View.OnUpdateView("ShowNoty", 3);
                    break;
            }

            yield return null;
        }

        private IEnumerator OnPush_LoginOnOtherDeviceATH0(Dictionary<byte, object> data)
        {
            GameProtocol.ATH.ATH0_Push push = new GameProtocol.ATH.ATH0_Push(data);
            view.OnPush_LoginOnOtherDivice(push);
            yield return null;
        }

        private IEnumerator PushACC5ADDKOIN(Dictionary<byte, object> data)
        {
            GameProtocol.ACC.ACC5_Push push = new GameProtocol.ACC.ACC5_Push(data);

            // Cash comes straight from the push. CashChanged is broadcast after the view shows the
            // push message.
            ClientConfig.UserInfo.CASH_GOLD = push.Cash;

            View.OnUpdateView("ShowNoti", push.Message);

            Broadcast.BroadcastReceiver.Instance.BroadcastMessage(Broadcast.MessageCode.APP, Broadcast.MessageType.CashChanged);

            yield return null;
        }

        private IEnumerator HandlerPushBSSF9Chat(Dictionary<byte, object> data)
        {
            BSF9_Push push = new BSF9_Push(data);
            // Chat from a nickname not seated at this table is dropped.
            if (Players.ContainsKey(push.Nickname))
            {
                PlayerObject curPlayer = Players[push.Nickname];
                View.OnUpdateView("PlayerChat", curPlayer.POSITION, push.Message);
            }
            yield return null;
        }

        private IEnumerator HandlerPushBSF10(Dictionary<byte, object> data)
        {
            BSF10_Push push = new BSF10_Push(data);
            view.OnPushEffect(push);
            yield return null;
        }

        /// <summary>
        /// The only method that changes Players and PlayerSits together and tells the view. Cash of
        /// -1 removes the player and frees their seat. Otherwise an existing player is moved to pos
        /// and reinitialised, or a new one is created. The seat at pos is marked taken when pos is
        /// 1 to 8. Position 0 has no seat entry, so only the dictionary changes for it.
        /// </summary>
        private void FillPlayerInfo(int pos, string avatar, long cash, string nickname, long userId)
        {
            if (cash == -1)
            {
                if (Players.ContainsKey(nickname))
                {
                    View.OnUpdateView("RemovePlayer", Players[nickname].POSITION);

                    if (PlayerSits.ContainsKey(Players[nickname].POSITION))
                    {
                        PlayerSits[Players[nickname].POSITION] = false;
                    }

                    Players.Remove(nickname);
                }
            }
            else
            {
                if (Players.ContainsKey(nickname))
                {
                    Players[nickname].POSITION = pos;
                    Players[nickname].InitData(nickname, cash, avatar, userId);

                    if (PlayerSits.ContainsKey(Players[nickname].POSITION))
                    {
                        PlayerSits[Players[nickname].POSITION] = true;
                    }
                }
                else
                {
                    PlayerObject curPlayer = new PlayerObject()
                    {
                        MONEY = cash,
                        POSITION = pos
                    };
                    curPlayer.InitData(nickname, cash, avatar, userId);
                    Players.Add(nickname, curPlayer);

                    if (PlayerSits.ContainsKey(Players[nickname].POSITION))
                    {
                        PlayerSits[Players[nickname].POSITION] = true;
                    }
                }
                // Sent for new and existing players alike, so the view redraws the seat at pos
                // with the new data.
                View.OnUpdateView("FillBasicPlayerInfo", pos, avatar, cash, nickname, userId);
            }
        }

        /// <summary>
        /// Opens the dice, waits 3 seconds, adds the dice to the result history, then waits 3 more
        /// before the caller goes on.
        /// </summary>
        private IEnumerator IEShowStateDices(byte[] dices)
        {
            View.OnUpdateView("OpenDices", dices);
            yield return MonoInstance.Instance.StartCoroutine(CoroutineUtil.WaitForRealSeconds(3f));
            View.OnUpdateView("UpdateOldResult", dices);
            yield return MonoInstance.Instance.StartCoroutine(CoroutineUtil.WaitForRealSeconds(3f));
            yield return null;
        }

        private IEnumerator IEShowEffectDoorWin(byte[] DoorWin)
        {
            // All win effects start at once, stay for 2 seconds, then hide. A 0.2-second gap
            // follows before the losing chips move.
            for (int i = 0; i < DoorWin.Length; i++)
            {
                View.OnUpdateView("ShowEffectDoorWin", DoorWin[i]);
            }
            yield return MonoInstance.Instance.StartCoroutine(CoroutineUtil.WaitForRealSeconds(2f));
            View.OnUpdateView("HideEffectDoorWin");

            yield return MonoInstance.Instance.StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.2f));

        }

        private IEnumerator IEGatherChipDoorLoser(byte[] door)
        {
            for (int i = 0; i < door.Length; i++)
            {
                View.OnUpdateView("GatherChipOneDoorToDealer", door[i]);
            }
            yield return MonoInstance.Instance.StartCoroutine(CoroutineUtil.WaitForRealSeconds(1f));
        }

        private IEnumerator IEPayMoneyToPlayer(SlotPayCash[] slotPayCash)
        {
            // Each entry pairs a slot with the players paid on it. Only players still in Players
            // are animated, at their seat position, so a nickname paid on two slots gets two
            // payouts. After 4 seconds the chip pool is recycled.
            int length = slotPayCash.Length;
            for (int i = 0; i < length; i++)
            {
                int lengthPlayer = slotPayCash[i].Players.Length;
                for (int j = 0; j < lengthPlayer; j++)
                {
                    if (Players.ContainsKey(slotPayCash[i].Players[j].Nickname))
                    {
                        View.OnUpdateView("PayCashToDoorWin", slotPayCash[i].SlotId, slotPayCash[i].Players[j].Nickname,
                            slotPayCash[i].Players[j].WinLoseCash, Players[slotPayCash[i].Players[j].Nickname].POSITION);
                    }
                }
            }

            yield return MonoInstance.Instance.StartCoroutine(CoroutineUtil.WaitForRealSeconds(4f));
            View.OnUpdateView("RecyclleChipPool");
            yield return null;

        }

        private IEnumerator IEUpdateInfoPlayer(PlayerWinLose[] playerWinLose)
        {
            int length = playerWinLose.Length;
            for (int i = 0; i < length; i++)
            {
                if (Players.ContainsKey(playerWinLose[i].Nickname))
                {
                    PlayerObject curPlayer = Players[playerWinLose[i].Nickname];
                    // Stores the new cash. Position 0 or a nickname equal to the local display
                    // name also updates the user's own cash.
                    curPlayer.MONEY = playerWinLose[i].CurrentCash;

                    if (curPlayer.POSITION == 0)
                    {
                        ClientConfig.UserInfo.CASH_GOLD = playerWinLose[i].CurrentCash;
                    }
                    View.OnUpdateView("UpdateInfoPlayer", curPlayer.POSITION, playerWinLose[i].CurrentCash, playerWinLose[i].WinLoseCash);

                    if (playerWinLose[i].Nickname.Equals(ClientConfig.UserInfo.DISPLAY_NAME))
                    {
                        ClientConfig.UserInfo.CASH_GOLD = playerWinLose[i].CurrentCash;
                    }

                }
            }

            yield return MonoInstance.Instance.StartCoroutine(CoroutineUtil.WaitForRealSeconds(1f));
            yield return null;
        }

        private IEnumerator IEShowDealerShakeDisk()
        {
            // Starts the dealer shake and waits 3 seconds, so callers resume only once it has
            // played.
            View.OnUpdateView("DealerShakeDisk");
            yield return MonoInstance.Instance.StartCoroutine(CoroutineUtil.WaitForRealSeconds(3f));
        }

        /// <summary>
        /// Array index i is sent as the slot id, so index 0 updates slot 0.
        /// </summary>
        private void UpdateTotalBet(long[] totals)
        {
            int length = totals.Length;
            for (int i = 0; i < length; i++)
            {
                View.OnUpdateView("UpdateTotalBet", i, totals[i]);
            }
        }

        private void UpdateMyBet(long[] mybets)
        {
            int length = mybets.Length;
            for (int i = 0; i < length; i++)
            {
                View.OnUpdateView("UpdateMoneyMyBet", i, mybets[i]);
            }
        }

        private void ResetDoorBet()
        {
            View.OnUpdateView("ResetDoorBet");
        }
    }
}
