/*
 * Serves the history popup: RequestList_SLF3 sends a field-less SLF3 request, and the reply's
 * Histories array is passed to the view as "Response_SLF3". PokemonHistoryViewScript handles that
 * event to fill its rows.
 */
using GameProtocol.SLF;
using Interface;
using CoreBase.Controller;
using Listener;
using Network;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PokemonHistoryController : UIController
{

    public PokemonHistoryController(IView view) : base(view)
    {

    }

    public override void StartController()
    {
        base.StartController();

        RegisterEventHandler(RequestList_SLF3);

    }

    private void RequestList_SLF3(params object[] param)
    {
        SLF3_Request request = new SLF3_Request();

        DataListener listener = new DataListener(OnResponse_ListSLF3);
        Network.Network.SendOperation(request, listener);
    }

    IEnumerator OnResponse_ListSLF3(string coderun, Dictionary<byte, object> data)
    {
        SLF3_Response response = new SLF3_Response(data);

        // Sends only the Histories array, which the view casts back to Slot5History[].
        View.OnUpdateView("Response_SLF3", response.Histories);
        yield return null;
    }
}
