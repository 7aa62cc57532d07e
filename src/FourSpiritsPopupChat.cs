/*
 * Chat panel that polls the server for the message list every three seconds while shown and
 * rebuilds its pooled text items from each reply. Show stores the controller, clears the list and
 * starts or ends polling. A sent message goes through the controller and is also appended locally
 * at once. After each change a delayed coroutine moves the content so the newest lines are
 * visible.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Interface;
using CoreBase;
using UnityEngine.UI;
using epic.common;
using GameProtocol.MSG;

public class FourSpiritsPopupChat : ViewScript
{
    #region Variables

    [SerializeField]
    private Transform container;    

    [SerializeField]
    private Button btnSend;

    [SerializeField]
    private ScrollRect scrollRect;

    [SerializeField]
    private ObjectPool objectPool;

    [SerializeField]
    private InputField inputMessage;

    private FourSpiritsController controller = null;
    Coroutine coroutineGetListChat;
    /// <summary>
    /// False until the first list reply after Show. That reply forces a scroll to the bottom; later
    /// replies only scroll if the view is already near the bottom.
    /// </summary>
    bool firstStart = false;

    #endregion

    #region Private region
    protected override Interface.IController CreateController()
    {
        return null;
    }

    protected override void InitGameScriptInAwake()
    {
        base.InitGameScriptInAwake();
        btnSend.onClick.AddListener(BtnSendClicked);
        objectPool.Init();
    }
    #endregion

    public bool isShow = true;

    public void Show(bool show, FourSpiritsController controller)
    {
        this.controller = controller;
        container.gameObject.SetActive(show);
        objectPool.Reset();
        isShow = show;
        if (isShow)
        {
            firstStart = false;
            if (coroutineGetListChat != null)
            {
                StopCoroutine(coroutineGetListChat);
            }
            // Any running poll is stopped first, so repeated Show calls do not start parallel
            // loops.
            coroutineGetListChat = StartCoroutine(IEUpdateListChat());
        }
        else
        {
            firstStart = false;
        }
    }

    #region Handle Events    
    private void BtnSendClicked()
    {
        string message = inputMessage.text.ToString().Trim();
        if (message.Length > 0)
        {
            // Request server
            if (controller != null)
            {
                controller.Request_SendMsgChatMSG0(message);
            }
            // The local echo uses the player's own highlight colour. The next poll clears the pool
            // and rebuilds the list from the server.
            GameObject item = objectPool.Get();
            item.SetActive(true);
            item.GetComponent<Text>().text = string.Format("<b><color='#44f103'>[{0}]:</color></b> {1}", AppConfig.ClientConfig.UserInfo.DISPLAY_NAME, message);

            inputMessage.text = string.Empty;

            StartCoroutine(IEScrollToBottom(true));
        }
    }

    /// <summary>
    /// The loop is not stopped by Show(false); it ends at its next check of isShow, after up to
    /// three seconds of waiting.
    /// </summary>
    IEnumerator IEUpdateListChat()
    {
        while(isShow)
        {
            if (controller != null)
            {
                controller.Request_GetListChatMSG1();
            }
            yield return new WaitForSeconds(3f);
        }
    }

    private IEnumerator IEScrollToBottom(bool force = true)
    {
        // Waits 0.2 seconds so layout can update sizes before they are read. If the content is
        // taller than the viewport, its y offset becomes the height difference: content 800 tall
        // in a 500 viewport gives y 300.
        yield return new WaitForSeconds(0.2f);
        RectTransform rt = objectPool.GetComponent<RectTransform>();
        RectTransform rtParent = scrollRect.GetComponent<RectTransform>();
        // With force set it always scrolls; otherwise it scrolls only when the view is within 5
        // percent of the bottom.
        if (rt.sizeDelta.y > rtParent.sizeDelta.y && force)
        {
            Vector2 pos = rt.anchoredPosition;
            pos.y = rt.sizeDelta.y - rtParent.sizeDelta.y;
            rt.anchoredPosition = pos;
        }
        else if (rt.sizeDelta.y > rtParent.sizeDelta.y && scrollRect.verticalNormalizedPosition <= 0.05f)
        {
            Vector2 pos = rt.anchoredPosition;
            pos.y = rt.sizeDelta.y - rtParent.sizeDelta.y;
            rt.anchoredPosition = pos;
        }
    }

    public void OnResponse_GetListChat(MSG1_Response response)
    {
        // The pool is cleared before the error check, so an error reply leaves the list empty.
        objectPool.Reset();
        if (response.ErrorCode != 0)
        {
            return;
        }
        foreach (ChatDetail chat in response.Chats)
        {
            GameObject item = objectPool.Get();
            item.SetActive(true);
            // Lines whose nickname equals the player's display name get the same colour as the
            // local echo.
            if (AppConfig.ClientConfig.UserInfo.DISPLAY_NAME.Equals(chat.Nickname))
            {
                item.GetComponent<Text>().text = string.Format("<b><color='#44f103'>[{0}]:</color></b> {1}", chat.Nickname, chat.Message);
            }
            else
            {
                item.GetComponent<Text>().text = string.Format("<b><color='#ffc640'>[{0}]:</color></b> {1}", chat.Nickname, chat.Message);
            }

            if (gameObject.activeInHierarchy)
            {
                // One scroll coroutine starts per message, all with the same force flag, and each
                // runs after its own 0.2-second delay.
                StartCoroutine(IEScrollToBottom(!firstStart));
            }
        }
        firstStart = true;
    }

    public void OnResponse_SendedMessage(GameProtocol.MSG.MSG0_Response response)
    {
    }
    #endregion
}
