/*
 * Requests the player's Mini Poker history when the history popup fires "RequestList_MPK3". It
 * sends the parsed MPK3_Response histories back to the view as "Response_MPK3". The request
 * carries no fields.
 */
using System.Collections;
using System.Collections.Generic;
using CoreBase.Controller;
using GameProtocol.MPK;
using Interface;
using Listener;

public class MiniPokerPopupHistoryController : UIController
{
    public MiniPokerPopupHistoryController(IView view) : base(view) { }

    public override void StartController()
    {
        base.StartController();

        //Binding UI-Controller event
        RegisterEventHandler(RequestList_MPK3);
    }

    public override void StopController()
    {
        base.StopController();
    }

    private void RequestList_MPK3(params object[] param)
    {
        MPK3_Request request = new MPK3_Request();

        DataListener listenerResponse = new DataListener(OnResponse_ListMPK3);
        Network.Network.SendOperation(request, listenerResponse);
    }

    private IEnumerator OnResponse_ListMPK3(string coderun, Dictionary<byte, object> data)
    {
        MPK3_Response response = new MPK3_Response(data);

        // Only the Histories array is forwarded, and the popup casts it directly to
        // PokerHistory[].
        View.OnUpdateView("Response_MPK3", response.Histories);

        yield return null;
    }
}
