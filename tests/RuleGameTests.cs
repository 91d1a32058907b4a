/*
 * Drives the rules web view through the frame runner. Start builds the rules object and runs the
 * frame that calls its Start, and Tap presses the mouse for one frame. Dispose deactivates every
 * object built, so later frames in other tests neither update those objects nor resume their
 * coroutines. The tests check the hidden starting state, showing the view and closing it with a
 * tap outside, and how the URL is taken from the language table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class RuleGameTests : UnityTest, IDisposable
{
    /// <summary>
    /// These are screen points, and the camera maps them to world points one to one; only
    /// ON_WEB_VIEW lies on the web view.
    /// </summary>
    private static readonly Vector3 OUTSIDE = new Vector3(20, 20, 0);
    private static readonly Vector3 ON_WEB_VIEW = new Vector3(960, 540, 0);

    private readonly List<RuleGameManager> built = new List<RuleGameManager>();

    /// <summary>
    /// Builds the rules object and runs the frame that starts it.
    /// </summary>
    private WebViewObject Start(string keyRuleGame)
    {
        RuleGameManager rules = Scene.RuleGame(keyRuleGame);
        built.Add(rules);
        // Each frame advances time by 0.25 s, so two frames make the half second that the tap
        // tests depend on.
        PlayerLoop.RunFrame(0.25f);
        return rules.GetComponent<WebViewObject>();
    }

    private static void Tap(Vector3 position)
    {
        Input.PressMouse(position);
        PlayerLoop.RunFrame(0.25f);
    }

    public void Dispose()
    {
        built.ForEach(rules => rules.gameObject.SetActive(false));
    }

    [Fact]
    public void RulesStartHiddenThenShowAndCloseOnATapOutside()
    {
        TextLanguageManager.IsInitialized = false;
        WebViewObject webView = Start("RULE_HILO");
        RuleGameManager rules = built[0];
        Assert.False(webView.Visibility);
        Assert.Equal(new[] { 150, 150, 150, 150 }, webView.Margins);
        Assert.Equal(rules.defaultUrlRule, webView.Url);

        rules.OnShowRuleGame();
        Assert.True(webView.Visibility);
        Assert.Equal(0f, rules.canvasMain.transform.position.y);
        // Two empty frames pass before the tap, so the tap comes after the half-second wait and
        // closes the view.
        PlayerLoop.RunFrame(0.25f);
        PlayerLoop.RunFrame(0.25f);
        Tap(OUTSIDE);
        Assert.False(webView.Visibility);
        Assert.Equal(30f, rules.canvasMain.transform.position.y);
    }

    [Fact]
    public void TapOnTheWebViewOrWithinHalfASecondKeepsItsState()
    {
        WebViewObject webView = Start("RULE_HILO");
        RuleGameManager rules = built[0];
        rules.OnShowRuleGame();
        // This tap comes one frame (0.25 s) after showing, within the half second, so the view
        // stays visible. Taps on the view itself are ignored too.
        Tap(OUTSIDE);
        Assert.True(webView.Visibility);
        Tap(ON_WEB_VIEW);
        Tap(ON_WEB_VIEW);
        Assert.True(webView.Visibility);

        Tap(OUTSIDE);
        rules.OnShowRuleGame();
        Assert.False(webView.Visibility);
    }

    [Fact]
    public void UrlComesFromTheLanguageTableAndLocalPagesAreCopied()
    {
        foreach (string ext in new[] { ".html", ".jpg", ".js" })
        {
            File.WriteAllText(Path.Combine(Application.streamingAssetsPath, "rules" + ext), ext);
        }
        // The web entry contains a space, which the loaded URL escapes as %20. The local entry is
        // a bare file name, loaded as a file URL from the persistent data folder once the html,
        // jpg and js files of that name have been copied there from streaming assets.
        TextLanguageManager.MapText["RULE_WEB"] = "http://rules.example/9k rules.html";
        TextLanguageManager.MapText["RULE_LOCAL"] = "rules.html";
        TextLanguageManager.IsInitialized = true;

        Assert.Equal("http://rules.example/9k%20rules.html", Start("RULE_WEB").Url);
        string page = Path.Combine(Application.persistentDataPath, "rules.html");
        Assert.Equal("file://" + page, Start("RULE_LOCAL").Url);
        Assert.Equal(".jpg", File.ReadAllText(Path.Combine(Application.persistentDataPath, "rules.jpg")));
        Assert.Equal(".js", File.ReadAllText(Path.Combine(Application.persistentDataPath, "rules.js")));
        Assert.Equal(".html", File.ReadAllText(page));
    }
}
