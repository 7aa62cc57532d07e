/*
 * Runs a chat popup for the dice table. Show keeps the controller and opens the popup, OnStartShow
 * starts a polling coroutine, and OnDismissed stops it. Each list reply rebuilds the pooled lines,
 * and a sent line is added locally at once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using GameProtocol.MSG;
using epic.common;

/// <summary>
/// The table's chat: while shown it asks for the messages every 3 seconds (MSG1) and sends the
/// typed line (MSG0).
/// </summary>
public class BauCuaPopupChat : PopupViewScript
{
    #region Variables

    [SerializeField]
    private Button btnSend;

    [SerializeField]
    private InputField inputMessage;

    [SerializeField]
    private ObjectPool objectPool;

    private BauCuaController controller;
    Coroutine coroutineGetListChat;

    #endregion

    #region Private region
    /// <summary>
    /// No controller is created here; the BauCuaController given to Show makes the requests
    /// instead.
    /// </summary>
    protected override Interface.IController CreateController()
    {
        return null;
    }

    protected override void InitGameScriptInAwake()
    {
        base.InitGameScriptInAwake();
        btnSend.onClick.AddListener(BtnSendClicked);
        // The pool is set up in Awake so it is ready when lines are added.
        objectPool.Init();
    }
    #endregion

    public void Show(BauCuaController controller)
    {
        this.controller = controller;
        Show(Effect.NORMAL);
    }

    public override void OnStartShow()
    {
        base.OnStartShow();
        // A loop left from an earlier showing is stopped first, so only one poll runs at a time.
        if (coroutineGetListChat != null)
        {
            StopCoroutine(coroutineGetListChat);
        }
        coroutineGetListChat = StartCoroutine(IEUpdateListChat());
    }

    public override void OnDismissed()
    {
        base.OnDismissed();
        if (coroutineGetListChat != null)
        {
            StopCoroutine(coroutineGetListChat);
            coroutineGetListChat = null;
        }
    }

    #region Handle Events
    /// <summary>
    /// Blank lines are not sent. The line shows at once; the next poll redraws the list from the
    /// server.
    /// </summary>
    private void BtnSendClicked()
    {
        string message = inputMessage.text.Trim();
        if (message.Length == 0 || controller == null)
        {
            return;
        }
        controller.Request_SendMsgChatMSG0(message);
        AddLine(AppConfig.ClientConfig.UserInfo.DISPLAY_NAME, message);
        inputMessage.text = string.Empty;
    }

    IEnumerator IEUpdateListChat()
    {
        while (true)
        {
            if (controller != null)
            {
                controller.Request_GetListChatMSG1();
            }
            // The first request goes out as soon as the popup starts showing, then one every 3
            // seconds until the coroutine is stopped; with no controller the loop only waits.
            yield return new WaitForSeconds(3f);
        }
    }

    public void OnResponse_GetListChat(MSG1_Response response)
    {
        // A failed reply or one with no chat list keeps the lines already shown.
        if (response.ErrorCode != 0 || response.Chats == null)
        {
            return;
        }
        // Clearing first makes the list match the reply, so lines added by BtnSendClicked are
        // replaced by the server's list.
        objectPool.Reset();
        foreach (ChatDetail chat in response.Chats)
        {
            AddLine(chat.Nickname, chat.Message);
        }
    }

    /// <summary>
    /// The local player's lines are green, others' yellow.
    /// </summary>
    void AddLine(string nickname, string message)
    {
        // The colour is chosen by comparing nicknames, so another player with the same display
        // name also shows green.
        string color = nickname == AppConfig.ClientConfig.UserInfo.DISPLAY_NAME ? "#44f103" : "#ffc640";
        objectPool.Get().GetComponent<Text>().text = string.Format("<b><color='{0}'>[{1}]:</color></b> {2}", color, nickname, message);
    }
    #endregion
}
