/*
 * Text component that swaps in the localized string for textID on Awake or UpdateText, and keeps
 * its current text when the id or the lookup is empty.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIText : UnityEngine.UI.Text {
    public string textID = string.Empty;

    protected override void Awake()
    {
        base.Awake();
        UpdateText();
    }

    public void UpdateText()
    {
        if (textID != null && textID != string.Empty && AppConfig.ClientConfig.Language.GetText(textID) != string.Empty)
            this.text = AppConfig.ClientConfig.Language.GetText(textID);
    }
}
