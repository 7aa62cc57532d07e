/*
 * Connects the game view to the server for the MBS messages. StartController registers the two
 * request methods and asks for MBS1 at once. Responses and MBS0 pushes arrive as coroutines that
 * wrap the raw dictionary in a typed object and pass it to the view under a fixed event name. Push
 * handling follows the controller's lifetime through the register and unregister overrides.
 */
using System.Collections;
using System.Collections.Generic;
using CoreBase;
using CoreBase.Controller;
using GameProtocol.MBS;
using Interface;
using Listener;
using Network;

public class TrenDuoiController : UIController
{

    public TrenDuoiController(IView view) : base(view)
    {
    }

    public override void StartController()
    {
        base.StartController();

        RegisterEventHandler(Request_MBS1);
        RegisterEventHandler(Request_MBS2);
        Request_MBS1();
    }

    protected override void RegisterPushHandlers()
    {
        base.RegisterPushHandlers();
        // Subscribes to pushes under the MBS key; UnregisterPushHandlers removes the same key.
        PushManager.Instance.RegisterPushHandler("MBS", this);
    }

    public override void UnregisterPushHandlers()
    {
        base.UnregisterPushHandlers();
        PushManager.Instance.UnRegisterPushHandler("MBS", this);
    }

    public override IEnumerator HandlePush(string coderun, Dictionary<byte, object> data)
    {
        // Only MBS0 is handled; any other push code in this group is ignored.
        switch (coderun)
        {
            case "MBS0":
                yield return HandlerPush_MBS0(coderun, data);
                break;


        }

        yield return null;
    }

    private IEnumerator HandlerPush_MBS0(string coderun, Dictionary<byte, object> data)
    {
        MBS0_Push push = new MBS0_Push(data);

        View.OnUpdateView("Push_MBS0", push);


        yield return null;
    }




    private void Request_MBS1(params object[] param)
    {
        // Skipped when offline or logged out; no request is sent, and the view gets no MBS1
        // update.
        if (Network.Network.IsNetworkConnected() && AppConfig.ClientConfig.UserInfo.IS_LOGGED_IN)
        {
            MBS1_Request req = new MBS1_Request();
            DataListener listener = new DataListener(OnResponse_MBS1);
            Network.Network.SendOperation(req, listener);
        }
    }

    private void Request_MBS2(params object[] param)
    {
        // Unboxing casts need the exact types: param[0] must be a boxed byte and param[1] a boxed
        // long, or an InvalidCastException is thrown.
        byte slot = (byte)param[0];
        long cashBet = (long)param[1];

        MBS2_Request req = new MBS2_Request();
        req.Slot = slot;
        req.CashBet = cashBet;
        DataListener listener = new DataListener(OnResponse_MBS2);
        Network.Network.SendOperation(req, listener);
    }

    private IEnumerator OnResponse_MBS1(string coderun, Dictionary<byte, object> data)
    {
        MBS1_Response response = new MBS1_Response(data);
        if (response.ErrorCode != 0)
        {
            // An error ends the coroutine without telling the view.
            yield break;
        }

        View.OnUpdateView("Response_MBS1", response);
        yield return null;
    }

    private IEnumerator OnResponse_MBS2(string coderun, Dictionary<byte, object> data)
    {
        MBS2_Response response = new MBS2_Response(data);

        // Passed on whatever its error code, so the view has to check it.
        View.OnUpdateView("Response_MBS2", response);
        yield return null;
    }
}
