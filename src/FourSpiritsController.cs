/*
 * Connects the four spirits screen to the server. Each Request_ method sends one protocol request
 * with a DataListener. The listener's coroutine parses the reply into the matching response type
 * and hands it on. Game state and bets go to the view; history, honors and chat go to
 * popupHistories, popupHonors and popupChat. Server pushes under the "LPG" key arrive through
 * HandlePush while this controller is registered.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Listener;
using System;
using Interface;
using Object = System.Object;
using CoreBase;
using CoreBase.Controller;
using GameProtocol.LPG;

public class FourSpiritsController : ScreenController
{
    private FourSpiritsView view;

    public FourSpiritsController(IView view)
        : base(view)
    {
        // The cast throws InvalidCastException if the view passed in is not a FourSpiritsView.
        this.view = (FourSpiritsView)view;
    }

    public override void StartController()
    {
        base.StartController();
    }

    protected override void RegisterPushHandlers()
    {
        base.RegisterPushHandlers();
        // UnregisterPushHandlers removes the same "LPG" key, so the two strings must stay in step.
        Network.PushManager.Instance.RegisterPushHandler("LPG", this);
    }

    public override void UnregisterPushHandlers()
    {
        base.UnregisterPushHandlers();
        Network.PushManager.Instance.UnRegisterPushHandler("LPG", this);
    }

    /// <summary>
    /// Only code "LPG0" is handled, and its refund coroutine runs to completion before the final
    /// yield; other codes are ignored.
    /// </summary>
    public override System.Collections.IEnumerator HandlePush(string coderun, Dictionary<byte, object> data)
    {
        switch (coderun)
        {
            case "LPG0":
                yield return HandlerPush_RefunLPG0(data);
                break;
            default:
                break;
        }
        yield return null;
    }

    #region 1 Dealer

    public void Request_UpdateGameStateLPG1()
    {
        DataListener listener = new DataListener(OnResponse_LPG1);
        GameProtocol.LPG.LPG1_Request request = new GameProtocol.LPG.LPG1_Request();
        Network.Network.SendOperation(request, listener);
    }

    System.Collections.IEnumerator OnResponse_LPG1(string CodeRun, Dictionary<byte, object> data)
    {
        Debug.Log("OnResponse_LPG1: ");        
        // Builds the typed response from the byte-keyed data and forwards it to the view in the
        // same step.
        GameProtocol.LPG.LPG1_Response response = new GameProtocol.LPG.LPG1_Response(data);
        view.OnResponse_UpdateGameSate(response);
        yield return null;
    }

    #endregion

    #region 2 Dealer & ChoMoi

    /// <summary>
    /// doorIdx is sent as the request's Slot together with the cash amount; the reply reaches
    /// view.OnResponse_Beted through OnResponse_LPG2.
    /// </summary>
    public void Request_BetLPG2(long cashBet, byte doorIdx)
    {
        DataListener listener = new DataListener(OnResponse_LPG2);
        GameProtocol.LPG.LPG2_Request request = new GameProtocol.LPG.LPG2_Request()
        {
            Slot = doorIdx,
            CashBet = cashBet
        };
        Network.Network.SendOperation(request, listener);
    }

    System.Collections.IEnumerator OnResponse_LPG2(string CodeRun, Dictionary<byte, object> data)
    {
        GameProtocol.LPG.LPG2_Response response = new GameProtocol.LPG.LPG2_Response(data);
        view.OnResponse_Beted(response);
        yield return null;
    }

    #endregion

    #region 3 History
    public void Request_HistoriesLPG3()
    {
        DataListener listener = new DataListener(OnResponse_LPG3);
        GameProtocol.LPG.LPG3_Request request = new GameProtocol.LPG.LPG3_Request();
        Network.Network.SendOperation(request, listener);
    }

    System.Collections.IEnumerator OnResponse_LPG3(string CodeRun, Dictionary<byte, object> data)
    {
        GameProtocol.LPG.LPG3_Response response = new GameProtocol.LPG.LPG3_Response(data);
        // The histories popup appends one row per entry in the response.
        view.popupHistories.OnResponse_Histories(response);
        yield return null;
    }
    #endregion

    #region 4 Honor
    public void Request_HonorsLPG4()
    {
        DataListener listener = new DataListener(OnResponse_LPG4);
        GameProtocol.LPG.LPG4_Request request = new GameProtocol.LPG.LPG4_Request();
        Network.Network.SendOperation(request, listener);
    }

    System.Collections.IEnumerator OnResponse_LPG4(string CodeRun, Dictionary<byte, object> data)
    {
        GameProtocol.LPG.LPG4_Response response = new GameProtocol.LPG.LPG4_Response(data);
        view.popupHonors.OnResponse_Honors(response);
        yield return null;
    }
    #endregion

    #region MSG1 List Chat
    /// <summary>
    /// Both chat requests, for the list and for sending, carry Type 3. The chat popup calls this
    /// every three seconds while it is shown.
    /// </summary>
    public void Request_GetListChatMSG1()
    {
        DataListener listener = new DataListener(OnResponse_MSG1);
        GameProtocol.MSG.MSG1_Request request = new GameProtocol.MSG.MSG1_Request(){ Type = 3 };
        Network.Network.SendOperation(request, listener);
    }

    System.Collections.IEnumerator OnResponse_MSG1(string CodeRun, Dictionary<byte, object> data)
    {        
        GameProtocol.MSG.MSG1_Response response = new GameProtocol.MSG.MSG1_Response(data);
        view.popupChat.OnResponse_GetListChat(response);
        yield return null;
    }

    public void Request_SendMsgChatMSG0(string msg)
    {
        DataListener listener = new DataListener(OnResponse_MSG0);
        GameProtocol.MSG.MSG0_Request request = new GameProtocol.MSG.MSG0_Request() { Type = 3, Message = msg };
        Network.Network.SendOperation(request, listener);
    }

    System.Collections.IEnumerator OnResponse_MSG0(string CodeRun, Dictionary<byte, object> data)
    {
        GameProtocol.MSG.MSG0_Response response = new GameProtocol.MSG.MSG0_Response(data);
        view.popupChat.OnResponse_SendedMessage(response);
        yield return null;
    }
    #endregion

    #region Push

    /// <summary>
    /// Wraps the pushed data in an LPG0_Push and forwards it to view.OnPush_Refun.
    /// </summary>
    System.Collections.IEnumerator HandlerPush_RefunLPG0(Dictionary<byte, object> data)
    {
        GameProtocol.LPG.LPG0_Push push = new GameProtocol.LPG.LPG0_Push(data);
        view.OnPush_Refun(push);
        yield return null;
    }
    #endregion
}
