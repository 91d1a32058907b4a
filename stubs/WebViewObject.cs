// Stand-in for the native web-view plug-in (WebViewObject): it keeps what it is told so that it can
// be read back, and a URL load finishes at once. No page is rendered.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    private Action<string> loadedCallback;

    public string Url { get; private set; }
    public string LastJS { get; private set; }
    public int[] Margins { get; private set; }
    public bool Visibility { get; private set; }

    public void Init(Action<string> callback, bool transparent, string userAgent, Action<string> errorCallback, Action<string> loadedCallback, bool enableWKWebView)
    {
        this.loadedCallback = loadedCallback;
    }

    public void LoadURL(string url)
    {
        Url = url;
        if (loadedCallback != null)
        {
            loadedCallback(url);
        }
    }

    public void EvaluateJS(string js)
    {
        LastJS = js;
    }

    public void SetMargins(int left, int top, int right, int bottom)
    {
        Margins = new[] { left, top, right, bottom };
    }

    public void SetVisibility(bool visibility)
    {
        Visibility = visibility;
    }
}
