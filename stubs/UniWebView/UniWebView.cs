// Stand-in for the UniWebView plug-in (UniWebView): not the real plug-in; no page is shown, the URL is only logged.
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    string url;

    public void Load(string url)
    {
        this.url = url;
        Debug.Log("UniWebView: load " + url);
    }

    public bool Show()
    {
        Debug.Log("UniWebView: show " + url);
        return true;
    }

    public bool Hide()
    {
        return true;
    }
}
