/*
 * Shows a game-rules page in a native web view over the game. Start runs Init, which sets
 * screen-scaled margins, hides the view and loads the rules URL from the localized text map under
 * keyRuleGame, or defaultUrlRule when none is found. OnShowRuleGame and onCloseWedView toggle
 * visibility and shift canvasMain, and any tap or click that hits no 2D collider closes the view.
 * A half-second realtime lock after each toggle blocks a second toggle in quick succession.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class RuleGameManager : MonoBehaviour
{
    public GameObject canvasMain;

    public BoxCollider2D boxCollider2dWebView;

    public string defaultUrlRule = "http://gamerules.example/rules/cms/cms.html";
    public string keyRuleGame ;

    private WebViewObject webViewObject;
    private Vector2 hidePos;

    private int webviewWidth;

    private bool isWebviewShowing = false;

    /// <summary>
    /// Cleared at each show or close and restored by WaitToReToogle 0.5 s later; while it is false,
    /// both toggles are ignored.
    /// </summary>
    private bool canTouch = true;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(Init());
    }

    // Update is called once per frame
    void Update()
    {
        // The first touch counts only in its Began phase and when its deltaTime exceeds half the
        // frame time; mouse button 0 is checked separately.
        if(Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Began && Input.touches[0].deltaTime > Time.deltaTime / 2)
        {
            this.processTouchOnDown(Input.touches[0].position);
        }
        if (Input.GetMouseButtonDown(0))
        {
            this.processTouchOnDown(Input.mousePosition);
        }
    }

    IEnumerator Init()
    {
        webViewObject = gameObject.GetComponent<WebViewObject>();
        webViewObject.Init(
                (msg) =>
                {
                },
                false,
                string.Empty,
                (msg) =>
                {
                },
                (msg) =>
                {
                    webViewObject.EvaluateJS("Unity.call('ua=' + navigator.userAgent)");
                },
                true
                );

        // Each margin is 100 px per 1280 px of screen width, truncated: a 1920-wide screen gives
        // 150 on every side.
        float f = Screen.width;
        f /= 1280;
        f *= 100;

        int marginLeft = (int)f;
        int marginTop = (int)f;
        int marginRight = (int)f;
        int marginBottom = (int)f;
        hidePos = new Vector2(Screen.width - webviewWidth, 0);

        webViewObject.SetMargins(marginLeft, marginTop, marginRight, marginBottom);
        webViewObject.SetVisibility(false);

        this.onLoadRuleGame();
        yield break;
    }

    void onLoadRuleGame()
    {
        string url = string.Empty;

        if (TextLanguageManager.IsInitialized)
        {
            // A key present in the localized map with a non-empty value wins; otherwise the
            // default rules URL is loaded.
            if (TextLanguageManager.MapText.ContainsKey(keyRuleGame))
            {
                url = TextLanguageManager.MapText[keyRuleGame];
                StartCoroutine(LoadUrl(url));
            }          
        }

        if (string.IsNullOrEmpty(url))
        {
            url = defaultUrlRule;
            StartCoroutine(LoadUrl(url));
        }
        

    }

    public void OnShowRuleGame()
    {
        if (!isWebviewShowing && canTouch)
        {
            canTouch = false;
            // While the view is shown the canvas sits at the origin; closing moves it back up by
            // 30 units on y.
            canvasMain.transform.position = Vector3.zero;
            webViewObject.SetVisibility(true);
            isWebviewShowing = true;
            StartCoroutine(WaitToReToogle());
        }
    }

    public void onCloseWedView()
    {
        if (isWebviewShowing && canTouch)
        {
            canTouch = false;
            Vector3 def = Vector3.zero;
            def.y += 30;
            canvasMain.transform.position = def;
            isWebviewShowing = false;
            StartCoroutine(WaitToReToogle());
            webViewObject.SetVisibility(false);
        }
    }

    IEnumerator WaitToReToogle()
    {
        yield return new WaitForSecondsRealtime(0.5f);
        canTouch = true;
    }

    IEnumerator LoadUrl(string Url)
    {
        // Web addresses load directly with spaces encoded as %20; anything else is treated as a
        // path under streaming assets.
        if (Url.StartsWith("http"))
        {
            webViewObject.LoadURL(Url.Replace(" ", "%20"));
        }
        else
        {
            // The .html entry ends the loop by loading the page, so the other files must be copied
            // before it.
            var exts = new string[]{
            ".jpg",
            ".js",
            ".html"  // should be last
            };
            foreach (var ext in exts)
            {
                // Swapping the extension copies sibling files, e.g. "rules/en.html" copies
                // rules/en.jpg, rules/en.js, then rules/en.html into persistent data.
                var url = Url.Replace(".html", ext);
                var src = System.IO.Path.Combine(Application.streamingAssetsPath, url);
                var dst = System.IO.Path.Combine(Application.persistentDataPath, url);
                byte[] result = null;
                if (src.Contains("://"))
                {  // for Android
                    var www = new WWW(src);
                    yield return www;
                    result = www.bytes;
                }
                else
                {
                    result = System.IO.File.ReadAllBytes(src);
                }
                System.IO.File.WriteAllBytes(dst, result);
                if (ext == ".html")
                {
                    webViewObject.LoadURL("file://" + dst.Replace(" ", "%20"));
                    break;
                }
            }
        }
        yield return new WaitForSeconds(0.1f);
    }

    IEnumerator AnimationMove(Vector3 posDes, float speed)
    {
        float time = 0f;
        while (time <= 1)
        {
            time += Time.deltaTime;
            Vector3 posNext = Vector3.MoveTowards(transform.position, posDes, speed * Time.deltaTime);
            transform.position = posNext;
            yield return new WaitForEndOfFrame();
        }
    }

    void processTouchOnDown(Vector2 posTouch)
    {
        Vector2 wp = Camera.main.ScreenToWorldPoint(posTouch);
        Collider2D[] hits = new Collider2D[1];
        // One slot is enough because only whether any collider lies under the point matters, so a
        // tap on a collider keeps the view open.
        int num = Physics2D.OverlapPointNonAlloc(wp, hits);

        if (num > 0)
        {
           
        }
        else
        {
            this.onCloseWedView();
        }
    }
}
