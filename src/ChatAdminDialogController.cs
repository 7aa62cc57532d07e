/*
 * Sends chat requests for the admin chat dialog through Network.SendOperation and passes the
 * parsed replies back to the dialog view. Each Request_ method builds a protocol request, sets its
 * Type and registers a private coroutine as the reply listener. List and send replies are wrapped
 * in their response classes and forwarded to the view, while join and leave replies are read by
 * nobody.
 */
using Base;
using CoreBase.Controller;
using GameProtocol.MSG;
using Interface;

public class ChatAdminDialogController : UIController
{
    private epic.popup.ChatAdminDialog view;

    public ChatAdminDialogController(IView view) : base(view)
    {
        // The view must be a ChatAdminDialog; any other IView makes this cast throw.
        this.view = (epic.popup.ChatAdminDialog) view;
    }

    public override void StartController()
    {
        base.StartController();
    }

    public void Request_ListChatMSG1()
    {
        MSG1_Request request = new MSG1_Request();
        request.Type = 1;

        Listener.DataListener listener = new Listener.DataListener(OnResponse_ListChatMSG1);
        Network.Network.SendOperation(request, listener);
    }

    /// <summary>
    /// Runs as a coroutine. It hands the wrapped list to the view and then yields once; CodeRun is
    /// not read.
    /// </summary>
    private System.Collections.IEnumerator OnResponse_ListChatMSG1(string CodeRun,
        System.Collections.Generic.Dictionary<byte, object> data)
    {
        MSG1_Response response = new MSG1_Response(data);
        view.OnUpdateListMessage(response);

        yield return null;
    }

    public void Request_SendChatMSG0(string msg)
    {
        MSG0_Request request = new MSG0_Request();
        request.Type = 1;
        request.Message = msg;

        Listener.DataListener listener = new Listener.DataListener(OnResponse_SendChatMSG0);
        Network.Network.SendOperation(request, listener);
    }

    private System.Collections.IEnumerator OnResponse_SendChatMSG0(string CodeRun,
        System.Collections.Generic.Dictionary<byte, object> data)
    {
        MSG0_Response response = new MSG0_Response(data);
        view.OnMessageSended(response);

        yield return null;
    }

    public void Request_JoinChatMSG5()
    {
        MSG5_Request request = new MSG5_Request();
        // Joining and leaving both send MSG5_Request, and only Type 1 here versus Type 2 in
        // Request_OutChatMSG5 tells them apart.
        request.Type = 1;

        Listener.DataListener listener = new Listener.DataListener(OnResponse_JoinMSG5);
        Network.Network.SendOperation(request, listener);
    }

    private System.Collections.IEnumerator OnResponse_JoinMSG5(string CodeRun,
        System.Collections.Generic.Dictionary<byte, object> data)
    {
        yield return null;
    }
    
    public void Request_OutChatMSG5()
    {
        MSG5_Request request = new MSG5_Request();
        request.Type = 2;

        Listener.DataListener listener = new Listener.DataListener(OnResponse_OutMSG5);
        Network.Network.SendOperation(request, listener);
    }

    private System.Collections.IEnumerator OnResponse_OutMSG5(string CodeRun,
        System.Collections.Generic.Dictionary<byte, object> data)
    {
        yield return null;
    }
}
