/*
 * Each request method sends one operation with a DataListener, and that listener's coroutine
 * handles the reply. Each reply or push is wrapped in its protocol class and handed to a matching
 * method on BauCuaScript or one of its popups. Balance changes, from an effect reply or an ACC5
 * push, are written to the shared UserInfo and announced with a CashChanged broadcast.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Listener;
using Interface;
using Broadcast;
using CoreBase.Controller;
using GameProtocol.TCC;
using GameProtocol.TTC;
using epic.common;

/// <summary>
/// Routes the dice table's requests, replies and pushes (TCC group, plus the account pushes ATH
/// and ACC) between the network layer and BauCuaScript.
/// </summary>
public class BauCuaController : ScreenController
{
    /// <summary>
    /// Chat channel of this table in MSG0/MSG1 (Tren Duoi uses 0, the slot game 2, Four Spirits 3).
    /// </summary>
    public const byte TYPE_CHAT = 1;

    private BauCuaScript view;

    public BauCuaController(IView view)
        : base(view)
    {
        // The cast throws if the view is not a BauCuaScript, so this controller works only with
        // that screen.
        this.view = (BauCuaScript)view;
    }

    protected override void RegisterPushHandlers()
    {
        // The base registrations come first; the three group names here must match those removed
        // in UnregisterPushHandlers so that no handler stays registered after the screen is done.
        base.RegisterPushHandlers();
        Network.PushManager.Instance.RegisterPushHandler("TCC", this);
        Network.PushManager.Instance.RegisterPushHandler("ATH", this);
        Network.PushManager.Instance.RegisterPushHandler("ACC", this);
    }

    public override void UnregisterPushHandlers()
    {
        // This mirrors RegisterPushHandlers; the ATH0 handler also calls it before it leaves for
        // the login scene.
        base.UnregisterPushHandlers();
        Network.PushManager.Instance.UnRegisterPushHandler("TCC", this);
        Network.PushManager.Instance.UnRegisterPushHandler("ATH", this);
        Network.PushManager.Instance.UnRegisterPushHandler("ACC", this);
    }

    /// <summary>
    /// After a reconnect the screen goes back to its pre-join look and joins the table again.
    /// </summary>
    protected override void HandleNetworkReconnected(object Msg)
    {
        base.HandleNetworkReconnected(Msg);
        // The reset comes before the join request so that the TCC0 reply redraws the table from a
        // blank state.
        view.ResetGameWhenReconnect();
        Request_JoinGameTCC0();
    }

    public override IEnumerator HandlePush(string coderun, Dictionary<byte, object> data)
    {
        // Codes not listed here, including other TCC, ATH and ACC codes, fall through and are
        // ignored.
        switch (coderun)
        {
            case "TCC0":
                view.OnPush_OtherUserJoinOrLeaveGame(new TCC0_Push(data));
                break;
            case "TCC2":
                view.OnPush_Beted(new TCC2_Push(data));
                break;
            case "TCC3":
                view.OnPush_ShowBetResult(new TCC3_Push(data));
                break;
            case "TCC4":
                view.OnPush_ShowDiceResults(new TCC4_Push(data));
                break;
            case "TCC5":
                view.OnPush_ChangeGameState(new TCC5_Push(data));
                break;
            case "TCC6":
                view.OnPush_X2OrLastTurnBeted(new TCC6_Push(data));
                break;
            case "TCC10":
                view.OnPush_Effect(new TCC10_Push(data));
                break;
            case "ATH0":
                yield return HandlerPush_LoginOnOtherDeviceATH0(data);
                break;
            case "ACC5":
                yield return HandlerPush_UpdateCashACC5(data);
                break;
        }
        yield return null;
    }

    #region TCC0 Join, TCC1 Leave
    public void Request_JoinGameTCC0()
    {
        DataListener listener = new DataListener(OnResponse_TCC0);
        Network.Network.SendOperation(new TCC0_Request(), listener);
    }

    /// <summary>
    /// A refused join is shown as an alert; the view only gets a room it can draw.
    /// </summary>
    IEnumerator OnResponse_TCC0(string CodeRun, Dictionary<byte, object> data)
    {
        TCC0_Response response = new TCC0_Response(data);
        // Any non-zero ErrorCode counts as a refusal; for example, ErrorCode 3 shows ErrorMsg in
        // an alert and never calls view.OnResponse_JoinGame.
        if (response.ErrorCode != 0)
        {
            AlertDialog.Create(response.ErrorMsg).Show(PopupViewScript.Effect.NORMAL);
            yield break;
        }
        view.OnResponse_JoinGame(response);
        yield return null;
    }

    public void Request_LeaveGameTCC1()
    {
        DataListener listener = new DataListener(OnResponse_TCC1);
        Network.Network.SendOperation(new TCC1_Request(), listener);
    }

    IEnumerator OnResponse_TCC1(string CodeRun, Dictionary<byte, object> data)
    {
        // The leave reply reaches the view whatever its ErrorCode.
        view.OnResponse_LeaveGame(new TCC1_Response(data));
        yield return null;
    }
    #endregion

    #region TCC2 Bet
    /// <summary>
    /// One chip of value cash on board slot slot.
    /// </summary>
    public void Request_BetTCC2(long cash, int slot)
    {
        DataListener listener = new DataListener(OnResponse_TCC2);
        // The slot is narrowed to a byte, so only slots 0 to 255 are sent intact; 256 would be
        // sent as 0.
        TCC2_Request request = new TCC2_Request()
        {
            CashBet = cash,
            SlotId = (byte)slot
        };
        Network.Network.SendOperation(request, listener);
    }

    IEnumerator OnResponse_TCC2(string CodeRun, Dictionary<byte, object> data)
    {
        view.OnResponse_Beted(new TCC2_Response(data));
        yield return null;
    }

    /// <summary>
    /// Doubles this round's bets; the server answers with every slot's bets (TCC6 layout).
    /// </summary>
    public void Request_BetX2TCC2()
    {
        DataListener listener = new DataListener(OnResponse_BetX2OrLastTurn);
        Network.Network.SendOperation(new TCC2_Request() { BetX2 = true }, listener);
    }

    /// <summary>
    /// Repeats the last round's bets; the server answers like Request_BetX2TCC2.
    /// </summary>
    public void Request_BetLastTurnTCC2()
    {
        DataListener listener = new DataListener(OnResponse_BetX2OrLastTurn);
        Network.Network.SendOperation(new TCC2_Request() { BetHis = true }, listener);
    }

    IEnumerator OnResponse_BetX2OrLastTurn(string CodeRun, Dictionary<byte, object> data)
    {
        view.OnResponse_BetX2OrLastTurn(new TCC6_Response(data));
        yield return null;
    }
    #endregion

    #region TCC3 History
    public void Request_HistoryTCC3()
    {
        DataListener listener = new DataListener(OnResponse_TCC3);
        Network.Network.SendOperation(new TCC3_Request(), listener);
    }

    IEnumerator OnResponse_TCC3(string CodeRun, Dictionary<byte, object> data)
    {
        // The reply goes straight to the history popup, which clears its rows and adds one per
        // round; that popup sent this request itself from OnStartShow.
        view.popupHistory.OnResponse_Histories(new TCC3_Response(data));
        yield return null;
    }
    #endregion

    #region TCC5 Tip dealer, TCC10 Effect
    public void Request_TipDealerTCC5()
    {
        DataListener listener = new DataListener(OnResponse_TCC5);
        Network.Network.SendOperation(new TCC5_Request(), listener);
    }

    IEnumerator OnResponse_TCC5(string CodeRun, Dictionary<byte, object> data)
    {
        // The tip reply is passed on without checking its ErrorCode here.
        view.OnResponse_TipDealer(new TCC5_Response(data));
        yield return null;
    }

    /// <summary>
    /// Sends effect effectName from the local player to toUserId; it is paid for, so the new
    /// balance is stored and broadcast.
    /// </summary>
    public void Request_EffectTCC10(long toUserId, string effectName)
    {
        DataListener listener = new DataListener(OnResponse_TCC10);
        // FromID is read from UserInfo when the request is built, so it is whoever is signed in at
        // that moment.
        TCC10_Request request = new TCC10_Request()
        {
            FromID = AppConfig.ClientConfig.UserInfo.USER_ID,
            ToID = toUserId,
            Action = effectName
        };
        Network.Network.SendOperation(request, listener);
    }

    IEnumerator OnResponse_TCC10(string CodeRun, Dictionary<byte, object> data)
    {
        TCC10_Response response = new TCC10_Response(data);
        // Only a successful reply with CurrentCash of 0 or more updates the balance; for example,
        // ErrorCode 0 with CurrentCash -1 leaves CASH_GOLD as it was, yet the view still gets the
        // response.
        if (response.ErrorCode == 0 && response.CurrentCash >= 0)
        {
            AppConfig.ClientConfig.UserInfo.CASH_GOLD = response.CurrentCash;
            BroadcastReceiver.Instance.BroadcastMessage(MessageCode.APP, MessageType.CashChanged);
        }
        view.OnResponse_Effect(response);
        yield return null;
    }
    #endregion

    #region MSG1 List Chat
    public void Request_GetListChatMSG1()
    {
        DataListener listener = new DataListener(OnResponse_MSG1);
        // Listing and sending both pass TYPE_CHAT, so they use the same channel, 1.
        Network.Network.SendOperation(new GameProtocol.MSG.MSG1_Request() { Type = TYPE_CHAT }, listener);
    }

    IEnumerator OnResponse_MSG1(string CodeRun, Dictionary<byte, object> data)
    {
        view.popupChat.OnResponse_GetListChat(new GameProtocol.MSG.MSG1_Response(data));
        yield return null;
    }

    public void Request_SendMsgChatMSG0(string msg)
    {
        DataListener listener = new DataListener(OnResponse_MSG0);
        Network.Network.SendOperation(new GameProtocol.MSG.MSG0_Request() { Type = TYPE_CHAT, Message = msg }, listener);
    }

    IEnumerator OnResponse_MSG0(string CodeRun, Dictionary<byte, object> data)
    {
        GameProtocol.MSG.MSG0_Response response = new GameProtocol.MSG.MSG0_Response(data);
        // A successful send draws nothing here; only a failure shows an alert.
        if (response.ErrorCode != 0)
        {
            AlertDialog.Create(response.ErrorMsg).Show(PopupViewScript.Effect.NORMAL);
        }
        yield return null;
    }
    #endregion

    #region Push ATH, ACC
    /// <summary>
    /// The account was signed in elsewhere: pushes stop, the session is cleared and the login
    /// scene opens with the server's message.
    /// </summary>
    IEnumerator HandlerPush_LoginOnOtherDeviceATH0(Dictionary<byte, object> data)
    {
        GameProtocol.ATH.ATH0_Push push = new GameProtocol.ATH.ATH0_Push(data);
        // Push handling stops first, so no more pushes for this screen are handled while the login
        // scene loads.
        UnregisterPushHandlers();
        AppConfig.ClientConfig.UserInfo.ClearUserInfo();
        Static.Instance.ShowLoading(true, 30);
        // The alert is created inside the load callback, after the loading overlay is hidden, so
        // it appears once the scene has switched.
        LoadAssetBundle.LoadScene(AssetBundles.TagAssetBundle.Tag_Scene.TAG_SCENE_LOGIN, AssetBundles.TagAssetBundle.SceneName.LOGIN_SCENE, () =>
        {
            Static.Instance.ShowLoading(false, 30);
            AlertDialog.Create(push.Message).Show(PopupViewScript.Effect.NORMAL);
        }, 0.2f);
        yield return null;
    }

    /// <summary>
    /// The pushed cash is the new balance; the broadcast makes the view redraw seat 0.
    /// </summary>
    IEnumerator HandlerPush_UpdateCashACC5(Dictionary<byte, object> data)
    {
        GameProtocol.ACC.ACC5_Push push = new GameProtocol.ACC.ACC5_Push(data);
        // The pushed value replaces the balance rather than being added to it; for example, Cash
        // 12000 sets CASH_GOLD to 12000 whatever it was before.
        AppConfig.ClientConfig.UserInfo.CASH_GOLD = push.Cash;
        BroadcastReceiver.Instance.BroadcastMessage(MessageCode.APP, MessageType.CashChanged);
        // A null or empty Message updates the balance without showing an alert.
        if (!string.IsNullOrEmpty(push.Message))
        {
            AlertDialog.Create(push.Message).Show(PopupViewScript.Effect.NORMAL);
        }
        yield return null;
    }
    #endregion
}
