/*
 * Keeps a UI Text on the same GameObject showing the localized string for a serialized key. On
 * Start it registers with the broadcast receiver for APP messages and fills the text once. A
 * LangChanged message carrying 1 refreshes the text, and OnDestroy unregisters.
 */
using Broadcast;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using AppConfig;

public class LangLocalize : MonoBehaviour, Messenger
{
    [SerializeField] private string key;

    public string Key
    {
        get
        {
            return key;
        }

        // Setting the key does not refresh the text; the new key shows only after the next
        // refresh.
        set
        {
            key = value;
        }
    }

    void Awake()
    {
    }

    void Start()
    {
        BroadcastReceiver.Instance.AddMessenger(MessageCode.APP, this);
        OnChangeLanguage();
    }
       
       
    private void OnChangeLanguage()
    {
        // Without a Text component the lookup is skipped and nothing changes.
        var myText = GetComponent<Text>();
        if (myText != null)
        {
            myText.text = ClientConfig.Language.GetText(key);
        }
    }

    

    #region Messenger
    public void HandleMessage(MessageCode Code, MessageType Type, object Msg)
    {
        switch (Code)
        {
            case MessageCode.APP: { HandleAppMessage(Type, Msg); break; }
        }
    }

    public void HandleAppMessage(MessageType Type, object Msg)
    {
        switch (Type)
        {
            case MessageType.LangChanged:
                {
                    // Msg must be a boxed int; any value other than 1 leaves the text as it is.
                    int id = (int)Msg;
                    if (id == 1)
                    {
                        OnChangeLanguage();
                    }
                    break;
                }
        }
    }
    #endregion

    void OnDestroy()
    {
        BroadcastReceiver.Instance.RemoveMessenger(MessageCode.APP, this);
    }

    IEnumerator RemoveBroadcast()
    {
        BroadcastReceiver.Instance.RemoveMessenger(MessageCode.APP, this);

        yield return null;
    }
}
