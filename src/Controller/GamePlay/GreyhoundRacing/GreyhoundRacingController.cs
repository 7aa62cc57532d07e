/*
 * Connects the greyhound-racing screen to the lobby socket client. View actions arrive in
 * OnHandleUIEvent as string names with loose arguments. Each one that talks to the server becomes
 * a call on SocketClientLobby.Instance, made only when AppConfig.ClientConfig.UseLobby is set.
 * Network events arrive in OnHandlerNetworkEvents, which reads either the state held on
 * SocketClientLobby.Instance or the event arguments. It then pushes them to the view through
 * pUpdateView.ExcuteCommand, using command names that the view has registered as handlers. The
 * view's IsReceiveResult flag is shared state: the controller sets it when it asks for a race
 * result, and clears it on login and when the race data arrives.
 */
namespace Controller.GamePlay.GreyhoundRacing
{
    using System;
    using Model.Network;
    using Interface;
    using GameProtocol.RAD;
    using epic.common;
    using View.GamePlay.GreyhoundRacing;
    using Base.Utils;
    using GameProtocol;
    using GameProtocol.cmd;

    /// <summary>
    /// The view given to the constructor is handed to the base class. The casts of pUpdateView to
    /// GreyhoundRacingView below need that view to be a GreyhoundRacingView.
    /// </summary>
    public class GreyhoundRacingController : ControllerBase, IController
    {

        DateTime _lastsend;

        public GreyhoundRacingController(CoreBase.IUpdateView pView)
            : base(pView)
        {

        }

        public override void OnHandleUIEvent(string pActionName, params object[] parameters)
        {
            // The base handler runs first for every action, and the switch then handles the
            // racing-specific names.
            base.OnHandleUIEvent(pActionName, parameters);

            switch (pActionName)
            {
                case "StartNetWork":
                    if (AppConfig.ClientConfig.UseLobby)
                    {
                        // A lobby login starts only when the client is neither logged in nor
                        // already trying to log in. Repeated StartNetWork calls, such as from the
                        // view's retry popup, therefore do not start a second attempt.
                        if (!SocketClientLobby.Instance.LoginLobbyServer && !SocketClientLobby.Instance.IsTryLogin)
                        {
                            SocketClientLobby.Instance.Init(true);
                        }
                    }
                    break;                                  

                // Convert.ToByte and Convert.ToInt64 accept any boxed numeric type, so the view
                // may pass an int. A door index outside 0–255 throws OverflowException.
                case "RequestBetting":
                    if (AppConfig.ClientConfig.UseLobby)
                    {
                        // The view passes an int door index and a long amount.
                        SocketClientLobby.Instance.GreyhoundRacingBettingRequest(Convert.ToByte(parameters[0]), Convert.ToInt64(parameters[1]));
                    }
                    break;

                case "RequestOutGame":
                    if (AppConfig.ClientConfig.UseLobby)
                    {
                        SocketClientLobby.Instance.GreyhoundRacingSendQuitGame();
                    }
                    break;

                case "SendHasCode":
                    if (AppConfig.ClientConfig.UseLobby)
                    {
                        SocketClientLobby.Instance.SendHashCode();
                    }
                    break;

                case "SitGame":
                    Log("SitGame:"+ parameters[0]);
                    if (AppConfig.ClientConfig.UseLobby)
                    {
                        // Unlike RequestBetting, this is an unboxing cast: parameters[0] must be a
                        // boxed byte, or InvalidCastException is thrown.
                        SocketClientLobby.Instance.GreyhoundRacingSitGame((byte)parameters[0]);
                    }
                    break;

                case "SuSaiTest":
                    if (AppConfig.ClientConfig.UseLobby)
                    {
                        // These are also unboxing casts, so the arguments must be exactly a string
                        // and a boxed int.
                        SocketClientLobby.Instance.SuSaiTest((string)parameters[0], (int)parameters[1]);
                    }
                    break;
                case "SetBetTest":
                    if (AppConfig.ClientConfig.UseLobby)
                    {
                        // Both arguments must be boxed bytes. The second byte becomes the bet
                        // amount, so these bets range only from 0 to 255.
                        SocketClientLobby.Instance.GreyhoundRacingBettingRequest((byte)parameters[0], (byte)parameters[1]);
                    }
                    break;
                 case "SendChat":
                    if (AppConfig.ClientConfig.UseLobby)
                    {
                        // Chat goes out as a state message of kind 1 carrying the text. A player
                        // sitting sends the same kind with empty text.
                        SocketClientLobby.Instance.GreyhoundRacingSendState((byte)1, (string)parameters[0]);
                    }
                    break;
                // LoadDataReconnect is accepted and ignored, as are unknown action names.
                case "LoadDataReconnect":
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Throws the emote chosen on a player's avatar at that player (RAD10).
        /// </summary>
        public void Request_EffectDOG10(long toId, string action)
        {
            // Nothing is sent when the lobby is off. The RAD10 replies and pushes are handled
            // under NETWORK_EVENT_PLAYER_EFFECT below.
            if (AppConfig.ClientConfig.UseLobby)
            {
                SocketClientLobby.Instance.GreyhoundRacingSendEffect(toId, action);
            }
        }

        void Log(string log)
        {
            Base.Utils.Utilities.LogBagOfTricks(this, log);

        }
        /// <summary>
        /// Unlike OnHandleUIEvent, this method passes no event to a base handler. Each case turns
        /// lobby state or event arguments into view commands.
        /// </summary>
        public override void OnHandlerNetworkEvents(string pEventName, params object[] parameters)
        {
            switch (pEventName)
            {

                case EventManager.NETWORK_EVENT_LOGIN_SSS_SUCCESS:

                    if (AppConfig.ClientConfig.UseLobby)
                    {
                        // Right after the lobby login, the client sits with the DeveloperMini
                        // device id. It clears IsReceiveResult so that the next race's result can
                        // be requested.
                        SocketClientLobby.Instance.GreyhoundRacingSitGame((byte)SocketClientLobby.EnumDeviceId.DeveloperMini);
                        SocketClientLobby.Instance.GetHashCode();
                        ((GreyhoundRacingView)pUpdateView).IsReceiveResult = false;
                    }
                    break;
                case EventManager.NETWORK_EVENT_GAMESTATE:
                    if (AppConfig.ClientConfig.UseLobby)
                    {
                        Log("NETWORK_EVENT_GAMESTATE  stage:" + SocketClientLobby.Instance.StageType + " time:" + SocketClientLobby.Instance.RemainTime);
                        // Every stage sends its state and remaining time. Stage 2, the betting
                        // stage, also refreshes the totals, the odds per door, the local bets and
                        // the local player's seat.
                        if(SocketClientLobby.Instance.StageType != 2)
                        {
                            pUpdateView.ExcuteCommand("ShowStateGame", SocketClientLobby.Instance.StageType, SocketClientLobby.Instance.RemainTime);

                            // The result is requested once per race, in stage 3 when 21 seconds
                            // remain, guarded by IsReceiveResult. NETWORK_EVENT_GAMEBET clears
                            // that flag when the race data comes in. Without the flag, each
                            // further state event at that second would send the hash code again.
                            if(SocketClientLobby.Instance.StageType == 3 && SocketClientLobby.Instance.RemainTime == 21 && !((GreyhoundRacingView)pUpdateView).IsReceiveResult)
                            {
                                ((GreyhoundRacingView)pUpdateView).IsReceiveResult = true;
                                SocketClientLobby.Instance.SendHashCode();
                            }
                        }
                        else
                        {
                            pUpdateView.ExcuteCommand("ShowStateGame", SocketClientLobby.Instance.StageType, SocketClientLobby.Instance.RemainTime);
                            pUpdateView.ExcuteCommand("UpdateTotalBet", SocketClientLobby.Instance.TotalBet);
                            // One UpdateWinFactors command is sent per door. The index is cast to
                            // byte because the view unboxes it as a byte, and WinFactors[door] is
                            // read there as a float[].
                            for (int door = 0; door < SocketClientLobby.Instance.WinFactors.Length; door++) pUpdateView.ExcuteCommand("UpdateWinFactors", (byte)door, SocketClientLobby.Instance.WinFactors[door]);
                            pUpdateView.ExcuteCommand("UpdateMoneyMyBet", SocketClientLobby.Instance.MyBet);
                            // Seat 0 is the local player.
                            pUpdateView.ExcuteCommand("FillBasicPlayerInfo", 0, AppConfig.ClientConfig.UserInfo.DISPLAY_NAME, AppConfig.ClientConfig.UserInfo.CASH_GOLD, AppConfig.ClientConfig.UserInfo.AVATAR, AppConfig.ClientConfig.UserInfo.USER_ID);
                        }
                    }
                    break;

                case EventManager.NETWORK_EVENT_GAMEBASICINFO:
                    break;
                case EventManager.NETWORK_EVENT_PLAYERENTER:
                    break;

                case EventManager.NETWORK_EVENT_CHANGE_MONEY:
                    // This is only a signal: the view reads the new cash from UserInfo itself.
                    pUpdateView.ExcuteCommand("UpdateCashChange");
                    break;

                case EventManager.NETWORK_EVENT_CASHINFO:
                    // ShowMoneyWin unboxes parameters[0] as a long win amount.
                    pUpdateView.ExcuteCommand("ShowMoneyWin", parameters[0]);
                    break;
                case EventManager.NETWORK_EVENT_GAMEBET:
                    if (AppConfig.ClientConfig.UseLobby)
                    {
                        Log("NETWORK_EVENT_GAMEBET ReceiveResult:" + SocketClientLobby.Instance.ReceiveResult);
                        ((GreyhoundRacingView)pUpdateView).IsReceiveResult = false;
                        RacingDog[] dogs = SocketClientLobby.Instance.Dogs;
                        // One dog array drives three commands in order: place the dogs at time 20,
                        // start their runs, and fill the top three result slots. 20L is a long
                        // literal because the view unboxes that argument as a long.
                        pUpdateView.ExcuteCommand("UpdateRacingGame", dogs, 20L);
                        pUpdateView.ExcuteCommand("StartRacingDog", dogs, 20L);
                        // The (object) cast passes dogs as a single argument. Without it,
                        // RacingDog[] converts to object[] and becomes the params array itself, so
                        // the view's param[0] would be the first dog.
                        pUpdateView.ExcuteCommand("UpdateResultBetting", (object)dogs);

                    }
                    break;
                   
                case EventManager.NETWORK_EVENT_LAST_RESULT:
                    // The same last-result argument feeds both the result panel and the betting
                    // panel's top-three slots.
                    pUpdateView.ExcuteCommand("ShowResult", parameters[0]);
                    pUpdateView.ExcuteCommand("UpdateResultBettingWhenEndGame", parameters[0]);
                    break;

                case SocketClientLobby.NETWORK_EVENT_PLAYER_BET:
                    // parameters is already an object[], so it is passed on as the params array
                    // itself. The view therefore sees the bet's fields, seat first, at the same
                    // indexes.
                    pUpdateView.ExcuteCommand("PlayerBettingChip", parameters);
                    break;

                case SocketClientLobby.NETWORK_EVENT_PLAYER_LEAVE:
                    // A leaving seat is removed from both the betting and the race-track panels.
                    // Each view handler ignores the removal while its own panel is inactive.
                    pUpdateView.ExcuteCommand("RemovePlayer", parameters[0]);
                    pUpdateView.ExcuteCommand("RemovePlayerInRacing", parameters[0]);
                    break;

                case SocketClientLobby.NETWORK_EVENT_PLAYER_EFFECT:
                    // A RAD10_Push goes to OnPushEffect. Anything else is cast to RAD10_Response,
                    // which throws InvalidCastException for any other type.
                    if (parameters[0] is RAD10_Push)
                        ((GreyhoundRacingView)pUpdateView)._bettingView.OnPushEffect((RAD10_Push)parameters[0]);
                    else
                        ((GreyhoundRacingView)pUpdateView)._bettingView.OnResponseEffect((RAD10_Response)parameters[0]);
                    break;

                case EventManager.NETWORK_EVENT_PLAYER_SIT:
                    if (AppConfig.ClientConfig.UseLobby)
                        SocketClientLobby.Instance.GreyhoundRacingSendState((byte)1, "");
                    break;
                case EventManager.NETWORK_EVENT_PLAYER_STATE:
                    if (parameters is object[])
                    {
                        object[] dataPlayerState = parameters as object[];
                        // The seat index must be a boxed int. Seat 0 is the local player and is
                        // filled from UserInfo; other seats are filled from
                        // SocketClientLobby.Instance.PlayerInfos.
                        int postion = (int)dataPlayerState[0];
                        

                        switch(postion)
                        {
                            case 0:
                                pUpdateView.ExcuteCommand("FillBasicPlayerInfo", postion,
                                    AppConfig.ClientConfig.UserInfo.DISPLAY_NAME,
                                    AppConfig.ClientConfig.UserInfo.CASH_GOLD,
                                    AppConfig.ClientConfig.UserInfo.AVATAR,
                                    AppConfig.ClientConfig.UserInfo.USER_ID);

                                pUpdateView.ExcuteCommand("FillBasicPlayerInfoInRacing", postion,
                                    AppConfig.ClientConfig.UserInfo.DISPLAY_NAME,
                                    AppConfig.ClientConfig.UserInfo.CASH_GOLD,
                                    AppConfig.ClientConfig.UserInfo.AVATAR);
                                break;
                            default:
                                // A seat whose row is missing or too short is still sent to the
                                // view, with an empty name and avatar and a user id of 0.
                                string name = "";
                                string avatar = "";
                                long money = 0;
                                long userId = 0;
                                if(SocketClientLobby.Instance.PlayerInfos.Count >= postion && SocketClientLobby.Instance.PlayerInfos[0].Count > 1)
                                {
                                    money = Convert.ToInt64(SocketClientLobby.Instance.PlayerInfos[0][1].ToString());
                                }

                                // The seat's row is read only when postion is within the player
                                // list. Fields 2, 3 and 6 are read as name, avatar and money.
                                if(SocketClientLobby.Instance.PlayerInfos.Count > postion && SocketClientLobby.Instance.PlayerInfos[postion].Count > 6)
                                {
                                    name = SocketClientLobby.Instance.PlayerInfos[postion][2].ToString();
                                    avatar = SocketClientLobby.Instance.PlayerInfos[postion][3].ToString();
                                    money = Convert.ToInt64(SocketClientLobby.Instance.PlayerInfos[postion][6].ToString());
                                    // Field 0 of the row is read as the user id.
                                    userId = Convert.ToInt64(SocketClientLobby.Instance.PlayerInfos[postion][0].ToString());
                                }

                                pUpdateView.ExcuteCommand("FillBasicPlayerInfo", postion, name, money, avatar, userId);
                                pUpdateView.ExcuteCommand("FillBasicPlayerInfoInRacing", postion, name, money, avatar);
                                break;
                        }
                    }
                    break;
                case EventManager.NETWORK_EVENT_PLAYER_CHAT:
                    // Chat needs at least the seat and the text. Both panels receive it, and each
                    // shows it only while it is active.
                    if (parameters.Length >= 2)
                    { 
                        pUpdateView.ExcuteCommand("PlayerChatInBeting", parameters[0], parameters[1]);
                        pUpdateView.ExcuteCommand("PlayerChatInRacing", parameters[0], parameters[1]);
                    }
                    break;

                case EventManager.NETWORK_EVENT_UPDATETHENUMIAP:

                    pUpdateView.ExcuteCommand("UpdateGameState");

                    break;

                default:
                    break;
            }
        }
    }
}
