/*
 * Drives the lobby scripts without a running engine. Main makes temporary app folders, fills
 * TextLanguageManager and TextureManager as if the server had answered, runs the job groups in a
 * fixed order, then deletes the folders. Each job builds its objects through Scene and then sets
 * fields or calls methods as a player or the server would. Where start-up or per-frame code has to
 * run, it advances PlayerLoop by FRAME, and it prints one labelled line per result through Print.
 * The groups share LobbyManager.Instance, ServerConnection.Instance, both tables and
 * EventSystem.current, so each group starts from what the earlier ones left.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AssemblyCSharp;
using Sfs2X;
using Sfs2X.Entities;
using Sfs2X.Entities.Variables;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part on the stand-ins: builds each script's objects, runs frames, plays the user
/// and the server, and prints what every job of the lobby gives.
/// </summary>
public static class Program
{
    /// <summary>
    /// Seconds passed to every PlayerLoop.RunFrame call. In RuleGameJob the frames after
    /// OnShowRuleGame add up to 0.25, 0.5, 0.75 and 1.0, so the first outside tap falls in the
    /// frame ending at 0.25 and the last in the frame ending at 1.0.
    /// </summary>
    private const float FRAME = 0.25f;

    public static int Main()
    {
        // Gives each run its own folder under the temp path: the Guid in "N" format is 32 hex
        // digits without hyphens, so two runs do not share StreamingAssets or persistent files.
        string root = Path.Combine(Path.GetTempPath(), "lobby-example-" + Guid.NewGuid().ToString("N"));
        // Must run before any job: it sets streamingAssetsPath and persistentDataPath under root,
        // which RuleGameJob writes to and lists, and it creates EventSystem.current, through which
        // ProfileJobs selects tiles.
        Scene.Engine(root);
        // What the server would have sent by now: the language table and a game-name texture.
        TextLanguageManager.MapText[LanguageHelper.ENTER_NAME] = "Your new name";
        // LanguageHelper.GetText returns an entry only when IsInitialized is true and the text is
        // non-empty. Keys left out here, such as ENTER_TABLE_ID, still get the caller's default.
        TextLanguageManager.MapText[LanguageHelper.ONE_FREE_TIME_EDIT_NAME] = "First rename is free";
        // RuleGameJob relies on this entry: RULE_9K names a file that it writes into
        // StreamingAssets, while RULE_HILO gets no entry at all.
        TextLanguageManager.MapText["RULE_9K"] = "rules_9k.html";
        // Without this flag GetText ignores every entry above and returns its default.
        TextLanguageManager.IsInitialized = true;
        // The texture is named so that Name can show when a sprite came from it.
        // AvatarScript.LoadAvatar wraps a MapTexture texture in a new sprite that it does not
        // name.
        TextureManager.MapTexture["lobby_game_item_9k"] = new Texture2D(128, 64) { name = "server_9k" };
        // AvatarScript.LoadAvatar looks in MapTexture only while this is true.
        TextureManager.IsInitialized = true;

        LobbyJobs();
        GameTileJobs();
        ProfileJobs();
        SafeJobs();
        RuleGameJob(root);
        // Removes root and everything under it, including the rules files and anything copied to
        // persistentDataPath. An exception in any job ends Main before this line and leaves the
        // folder behind.
        Directory.Delete(root, true);
        return 0;
    }

    private static void Print(string job, string result)
    {
        // Left-aligns the job label in 22 characters so the results line up; a longer label is not
        // cut and pushes the result right.
        Console.WriteLine("{0,-22} {1}", job, result);
    }

    private static string Name(Sprite sprite)
    {
        // Gives "none" for no sprite and the sprite's own name when it is set. When the name is
        // null it gives "texture " plus the texture's name, as for an unnamed sprite built from
        // server_9k.
        return sprite == null ? "none" : sprite.name ?? "texture " + sprite.texture.name;
    }

    private static void LobbyJobs()
    {
        LobbyManager lobby = LobbyManager.Instance;
        // Seven game constants plus the literal "poker", which has no field in
        // GameHighlightConfigEntity or GameAutoJRConfigEntity.
        var games = new List<string> { LobbyManager.GAME_HILO, LobbyManager.GAME_9K, LobbyManager.GAME_9K2, LobbyManager.GAME_BAUCUA,
            LobbyManager.GAME_SHANKOEMEE, LobbyManager.GAME_POKDENG, LobbyManager.GAME_SAMGONG, "poker" };
        // Each entry shows the game id, GetSceneGame, GetSceneGameLobby and InitGame's result, in
        // that order.
        Print("1 game table", string.Join("; ", games.ConvertAll(game => string.Format("{0} -> '{1}' '{2}' {3}",
            game, lobby.GetSceneGame(game), lobby.GetSceneGameLobby(game), lobby.InitGame(game)))));

        // Two scenes go into the history and three reads follow, so the output shows the order
        // they come back in and what a read beyond two gives.
        lobby.SetPreviousScene(LobbyManager.SCENE_LOBBY);
        lobby.SetPreviousScene(LobbyManager.SCENE_SAFE);
        Print("2 back navigation", string.Format("'{0}', '{1}', '{2}'", lobby.GetPreviousScene(), lobby.GetPreviousScene(), lobby.GetPreviousScene()));

        lobby.SetGames(LobbyManager.GAME_9K);
        lobby.SetTopVipItem(new TopVipItem { top = 1, playerName = "Aung", chip = 90000 });
        lobby.UserProfile = new UserProfileEntity();
        lobby.UserConfig = new UserConfigEntity();
        // Set after the three reads above, so the history read after ResetLocalData shows whether
        // the reset empties it.
        lobby.SetPreviousScene(LobbyManager.SCENE_BUDDY);
        // IsHasUserInfo is asked only once UserProfile and UserConfig both hold objects, even
        // though both are empty.
        Print("3 lobby state", string.Format("games {0}, top VIP {1} ({2}), IsHasUserInfo {3}", lobby.Games.Count, lobby.TopVipItems.Count, lobby.TopVipItems[0].playerName, lobby.IsHasUserInfo()));

        // Only channels 0 and 1 are registered. Channel 7 is never set up, to show what
        // AddBomMauChanelInfoData does with an unknown id.
        lobby.SetBomMauChanelInfo(0, "google", "Google Play");
        lobby.SetBomMauChanelInfo(1, "card", "Phone card");
        // listed and unlisted share channel 0 but differ in amount, and card has listed's amount
        // on channel 1, so the printed ids separate the effect of the amount from that of the
        // channel.
        var listed = new BomMauItemEntity { amount = 6600, itemidAndroid = "server.6600" };
        var unlisted = new BomMauItemEntity { amount = 5000, itemidAndroid = "server.5000" };
        var card = new BomMauItemEntity { amount = 6600, itemidAndroid = "card.6600" };
        lobby.AddBomMauChanelInfoData(0, listed);
        lobby.AddBomMauChanelInfoData(0, unlisted);
        lobby.AddBomMauChanelInfoData(1, card);
        lobby.AddBomMauChanelInfoData(7, new BomMauItemEntity { amount = 1300, itemidAndroid = "lost" });
        // The ids are read back from the same objects that were added, so any rewrite of
        // itemidAndroid made by the lobby shows here.
        Print("4 top-up channels", string.Format("channel 0: 6600 -> {0}, 5000 -> {1}; channel 1: {2}; channel 7 registered {3}",
            listed.itemidAndroid, unlisted.itemidAndroid, card.itemidAndroid, lobby.BomMauChanelInfos.ContainsKey(7)));
        // Registers channel 1 again with the same values. Items.Count then tells whether the card
        // offer added earlier survives re-registration.
        lobby.SetBomMauChanelInfo(1, "card", "Phone card");
        // The same pair is set twice, so ConfigBM[0] shows whether duplicates are kept.
        lobby.SetConfigBM(0, 1300);
        lobby.SetConfigBM(0, 1300);
        // GetBomMauChanelCate(7) asks for the channel that was never registered.
        Print("4 top-up channels", string.Format("channel 1 again: {0} items; categories '{1}', '{2}'; ConfigBM[0] {3}",
            lobby.BomMauChanelInfos[1].Items.Count, lobby.GetBomMauChanelCate(0), lobby.GetBomMauChanelCate(7), string.Join(",", lobby.ConfigBM[0])));

        // Runs before either config entity is assigned in this run.
        Print("5 tile flags", string.Format("no config: highlight {0}, auto-join {1}", lobby.IsGameHighlight(LobbyManager.GAME_9K), lobby.IsGameAutoJr(LobbyManager.GAME_9K)));
        // Only game_hilo is true; the 9k flag is set false explicitly, and every other bool field
        // keeps its default of false.
        lobby.GameHighlightConfig = new GameHighlightConfigEntity { game_9k = false, game_hilo = true };
        // Only game_9k is true. poker has no field in either entity, so its answers show what
        // happens for a game the config cannot name.
        lobby.GameAutoJrConfig = new GameAutoJRConfigEntity { game_9k = true };
        Print("5 tile flags", string.Format("config: 9k highlight {0}, auto-join {1}; hilo highlight {2}; poker highlight {3}, auto-join {4}",
            lobby.IsGameHighlight(LobbyManager.GAME_9K), lobby.IsGameAutoJr(LobbyManager.GAME_9K), lobby.IsGameHighlight(LobbyManager.GAME_HILO),
            lobby.IsGameHighlight("poker"), lobby.IsGameAutoJr("poker")));

        lobby.ResetLocalData();
        // GetSceneGame(GAME_9K), ConfigBM and the 9k auto-join flag are read again to show whether
        // the reset leaves the game table, the top-up config and GameAutoJrConfig alone.
        Print("3 after reset", string.Format("IsHasUserInfo {0}, games {1}, top VIP {2}, history '{3}', channels {4}, highlight config {5}; kept: 9k -> {6}, ConfigBM {7}, auto-join 9k {8}",
            lobby.IsHasUserInfo(), lobby.Games.Count, lobby.TopVipItems.Count, lobby.GetPreviousScene(), lobby.BomMauChanelInfos.Count,
            lobby.GameHighlightConfig == null ? "cleared" : "kept", lobby.GetSceneGame(LobbyManager.GAME_9K), lobby.ConfigBM.Count, lobby.IsGameAutoJr(LobbyManager.GAME_9K)));
    }

    private static void GameTileJobs()
    {
        // Every public Sprite field of the controller holds a sprite named after that field, so
        // the printed names tell which field was chosen.
        GameItemController controller = Scene.GameItemController();
        GameItemScript tile = Scene.GameItem();
        // One frame runs first, so the tile's start-up code has had its turn before the animator
        // is read.
        PlayerLoop.RunFrame(FRAME);
        Print("7 game tile", string.Format("on start the animator plays {0} at {1:0.00}", tile.animator.stateName, tile.animator.normalizedTime));

        // 9k is the game whose tile texture, lobby_game_item_9k, is in TextureManager. A name
        // reading "texture server_9k" would mean that texture was used instead of a controller
        // field.
        foreach (string game in new[] { LobbyManager.GAME_HILO, LobbyManager.GAME_9K, "poker" })
        {
            // The same two images are reused for every game, so each line shows what this call
            // wrote or left in place.
            controller.SetGameItem(game, tile.imageBackground, tile.imageGameName);
            Print("6 tile pictures", string.Format("{0}: background {1}, name {2}", game, Name(tile.imageBackground.sprite), Name(tile.imageGameName.sprite)));
        }

        // Passes a sprite directly, so the printed name shows whether this call replaces what
        // SetGameItem put there.
        tile.SetGameName(Scene.NewSprite("name_from_lobby"));
        tile.SetHasHighligh(true);
        // Read between the two calls, since the second call overwrites the state being checked.
        bool shown = tile.highlight.activeSelf;
        tile.SetHasHighligh(false);
        Print("7 game tile", string.Format("name {0}, highlight shown {1} then {2}", Name(tile.imageGameName.sprite), shown, tile.highlight.activeSelf));
    }

    private static void ProfileJobs()
    {
        // The server has logged the player in, with avatar type 2.
        var user = new User();
        // GetAvatarType reads this variable through sfs.MySelf and casts its boxed value back to
        // int, so it gives 2 once the client below is set. Without the variable it gives -1.
        user.SetVariable(new Variable(UserDef.USER_AVATAR_TYPE_VARIABLE, 2));
        ServerConnection.Instance.sfs = new SmartFox { MySelf = user };
        // ServerConnection.IsFreeChangeName returns this flag.
        LobbyManager.Instance.IsShowChangeName = true;

        PanelProfileScript panel = Scene.PanelProfile();
        // Each callback prints under its own label, so its line appears in the output right after
        // the action that fired it.
        panel.SetOnSelectedCallback(index => Print("8 avatar picking", "select callback " + index));
        panel.SetOnChangeAvatar(index => Print("8 avatar picking", "Set sends " + index));
        panel.SetOnChangeName(name => Print("10 profile rename", "change-name callback '" + name + "'"));
        // Four sprites, with a null second entry, and 2 as the second argument, the avatar type
        // set above. Name prints "none" for a tile that holds the null entry.
        panel.SetAvatarList(new List<Sprite> { Scene.NewSprite("avatar_0"), null, Scene.NewSprite("avatar_2"), Scene.NewSprite("avatar_3") }, 2);
        // One frame runs before the tiles are collected from transformAvatar.
        PlayerLoop.RunFrame(FRAME);
        var tiles = new List<AvatarItemScript>();
        // Collects the tiles in child order, so tiles[i] is the i-th child of transformAvatar.
        foreach (Transform child in panel.transformAvatar)
        {
            tiles.Add(child.GetComponent<AvatarItemScript>());
        }
        // The colour read is that of the tile's root Image, which Scene's item prefab puts beside
        // AvatarItemScript.
        Func<string> colours = () => string.Join(", ", tiles.ConvertAll(t => t.Index + " " + Name(t.imageAvatar.sprite) + " " + t.GetComponent<Image>().color));

        Print("8 avatar picking", "tiles: " + colours());
        // ShowPanel activates panelBaseTransition and reports true to any showing callback.
        panel.basePanelTransition.ShowPanel();
        Print("8 avatar picking", "shown: " + colours());
        // Selection goes through EventSystem.current, which Scene.Engine created; tiles[2] is the
        // third tile.
        EventSystem.current.SetSelectedGameObject(tiles[2].gameObject);
        Print("8 avatar picking", "picked 3: " + colours());
        panel.OnButtonSetClicked();
        EventSystem.current.SetSelectedGameObject(tiles[1].gameObject);
        panel.OnButtonSetClicked();
        Print("8 avatar picking", "picked 2, the server's avatar type, and pressed Set: no Set line above");

        Print("9 profile display", "title '" + panel.textPanelTitle.text + "'");
        panel.SetName("Thiri Aung Kyaw Myint");
        // If abbreviated by TextUtils.AbbreviateNumber, 1024 stays at unit 1000 with tenths 10,
        // and since 10 % 10 is 0 it reads "1K".
        panel.SetID(1024);
        Print("9 profile display", string.Format("name '{0}', ID '{1}'", panel.textTMProName.text, panel.textID.text));
        // no_such_texture is not in MapTexture, so AvatarScript.LoadAvatar falls back to
        // avatarSprites[1], which is avatar_1 in the list Scene gives panelAvatar.
        panel.SetAvatar("no_such_texture", 1);
        Print("9 profile display", "avatar type 1: " + Name(panel.panelAvatar.GetComponent<Image>().sprite));
        // This key is in MapTexture, so LoadAvatar builds a new sprite from the server_9k texture.
        panel.SetAvatar("lobby_game_item_9k", 0);
        Print("9 profile display", "server avatar: " + Name(panel.panelAvatar.GetComponent<Image>().sprite));

        Func<string> renameState = () => string.Format("note '{0}', name button clickable {1}, edit icon {2}",
            panel.textNoticeChangeName.text, panel.panelName.GetComponent<Button>().interactable, panel.imageEdit.activeSelf);
        // With IsShowChangeName true and ONE_FREE_TIME_EDIT_NAME in the table, a notice taken
        // through GetText reads "First rename is free" and not a TextDefined default.
        Print("10 profile rename", "free: " + renameState());
        panel.SetNoticeChangeName(false);
        Print("10 profile rename", "not free: " + renameState());
        panel.inputFieldChangeName.text = "Moe";
        panel.OnButtonSetChangeNameClicked();
        Print("10 profile rename", string.Format("field '{0}', popup shown {1}", panel.inputFieldChangeName.text, panel.popupChangeName.activeSelf));
        // Pressed again without typing, so the field holds only what the first press left.
        // PrintNotice then looks for the notice under the panel's content.
        panel.OnButtonSetChangeNameClicked();
        PrintNotice("10 profile rename", panel.basePanelTransition.panelBaseTransition.transform);
        // BasePanelTransition deactivates panelBaseTransition first, then calls any registered
        // showing callback with false.
        panel.basePanelTransition.HidePanel();
        Print("10 profile rename", "panel hidden: shown " + panel.basePanelTransition.panelBaseTransition.activeSelf);

        PanelChangeNameScript rename = Scene.PanelChangeName();
        rename.SetChangeNameCallback(name => Print("11 rename popup", "change-name callback '" + name + "'"));
        // One frame runs before the placeholder is read.
        PlayerLoop.RunFrame(FRAME);
        // The free-rename notice is captured before the second call replaces it, so both texts
        // appear on one line.
        rename.SetNoticeChangeName(true);
        string free = rename.textNoticeChangeName.text;
        rename.SetNoticeChangeName(false);
        // ENTER_NAME maps to "Your new name" in the table, so a placeholder taken through GetText
        // shows that text.
        Print("11 rename popup", string.Format("placeholder '{0}', notes '{1}' / '{2}'", rename.inputFieldChangeName.placeholder.GetComponent<Text>().text, free, rename.textNoticeChangeName.text));
        rename.inputFieldChangeName.text = "Hnin";
        rename.OnButtonSetChangeNameClicked();
        Print("11 rename popup", string.Format("field '{0}', popup shown {1}", rename.inputFieldChangeName.text, rename.popupChangeName.activeSelf));
        // Second press without typing; this time the notice is looked for under popupChangeName.
        rename.OnButtonSetChangeNameClicked();
        PrintNotice("11 rename popup", rename.popupChangeName.transform);
    }

    /// <summary>
    /// The empty-name mistake: the notice is the parent's last child.
    /// </summary>
    private static void PrintNotice(string job, Transform parent)
    {
        // Ends as the last child enumerated. If parent has no children it stays null, and the
        // GetComponent below throws NullReferenceException.
        Transform notice = null;
        foreach (Transform child in parent)
        {
            notice = child;
        }
        // If the last child has no PopupErrorScript, popup is null and reading its texts throws.
        var popup = notice.GetComponent<PopupErrorScript>();
        Print(job, string.Format("empty name: '{0}' under {1}: '{2}' / '{3}'", notice.gameObject.name, parent.gameObject.name, popup.textTitle.text, popup.textMessage.text));
    }

    private static void SafeJobs()
    {
        SafeChipInScript chipIn = Scene.SafeChipIn();
        chipIn.SafeChipValue = 1500;
        chipIn.SetImageSprite(Scene.NewSprite("chip_1500"));
        chipIn.SetChipValue(1500);
        chipIn.SetOnButtonClicked(value => Print("12 chips in", "click gives " + value));
        // GetChild(0) relies on Scene.Chip making the value label the chip's only child.
        Func<string> chipInState = () => string.Format("sprite {0}, label '{1}', count '{2}', clickable {3}", Name(chipIn._chip.GetComponent<Image>().sprite),
            chipIn._chip.transform.GetChild(0).GetComponent<Text>().text, chipIn.textCount.text, chipIn._chip.GetComponent<Button>().interactable);
        // Three chips, then a click, then zero, so the two prints show the button with and without
        // chips left.
        chipIn.SetSafeChipInCount(3);
        Print("12 chips in", chipInState());
        chipIn.OnButtonSafeChipInClicked();
        chipIn.SetSafeChipInCount(0);
        Print("12 chips in", "count 0: " + chipInState());

        SafeChipOutScript chipOut = Scene.SafeChipOut();
        // If the label goes through TextUtils.AbbreviateNumber, 2500000 climbs to unit 1000000
        // (2500 is at least 1000), gives tenths 25 and reads "2.5M".
        chipOut.SafeChipValue = 2500000;
        chipOut.SetImageSprite(Scene.NewSprite("chip_2500000"));
        chipOut.SetChipValue(2500000);
        chipOut.SetOnButtonClicked(value => Print("13 chips out", "click gives " + value));
        Print("13 chips out", string.Format("sprite {0}, label '{1}'", Name(chipOut._chip.GetComponent<Image>().sprite), chipOut._chip.transform.GetChild(0).GetComponent<Text>().text));
        chipOut.OnButtonClicked();

        PopupTakeOutMoney takeOut = Scene.PopupTakeOutMoney();
        // The callback prints the field as well, showing whether the popup clears or keeps the
        // text when it fires.
        takeOut.SetOnTakeOutCallback(count => Print("14 take out", string.Format("callback {0}, field '{1}'", count, takeOut.inputFieldMoneyCount.text)));
        // Max only fires this callback, and the callback writes 90000 into the field through
        // SetInputFieldMoneyCount.
        takeOut.SetOnButtonMaxCallback(() => takeOut.SetInputFieldMoneyCount(90000));
        takeOut.inputFieldMoneyCount.text = "2500";
        takeOut.OnButtonGetClicked();
        takeOut.OnButtonMaxClicked();
        Print("14 take out", "Max fills the field with '" + takeOut.inputFieldMoneyCount.text + "'");
        takeOut.inputFieldMoneyCount.text = string.Empty;
        takeOut.OnButtonGetClicked();
        Print("14 take out", "pressed Get with an empty field: no callback line above");

        SearchTableScript search = Scene.SearchTable();
        search.SetOnSearchCallback(tableId => Print("15 table search", string.Format("callback {0}, field '{1}'", tableId, search.inputFieldTableId.text)));
        // One frame runs before the placeholder is read. ENTER_TABLE_ID has no table entry, so a
        // text taken through GetText uses its default.
        PlayerLoop.RunFrame(FRAME);
        Print("15 table search", "placeholder '" + search.inputFieldTableId.placeholder.GetComponent<Text>().text + "'");
        search.inputFieldTableId.text = "42";
        // Find is pressed twice with no typing in between, and the callback prints the field, so
        // the output shows whether the first press cleared it.
        search.OnButtonFindClicked();
        search.OnButtonFindClicked();
        Print("15 table search", "pressed Find again with the cleared field: no callback line above");
    }

    private static void RuleGameJob(string root)
    {
        // The local rules page that the language table names, with its picture and script.
        foreach (string ext in new[] { ".html", ".jpg", ".js" })
        {
            // Writes the page that RULE_9K names, plus a picture and a script beside it. The
            // persistentDataPath listing below shows which of the three were copied.
            File.WriteAllText(Path.Combine(Application.streamingAssetsPath, "rules_9k" + ext), "rules 9k " + ext);
        }

        RuleGameManager byDefault = Scene.RuleGame("RULE_HILO");
        RuleGameManager local = Scene.RuleGame("RULE_9K");
        PlayerLoop.RunFrame(FRAME);
        // Deactivated after its first frame, leaving the taps that follow to the local manager.
        byDefault.gameObject.SetActive(false);
        var webView = byDefault.GetComponent<WebViewObject>();
        Print("16 game rules", string.Format("no entry: {0}; margins {1}; visible {2}", webView.Url, string.Join(",", webView.Margins), webView.Visibility));
        webView = local.GetComponent<WebViewObject>();
        Print("16 game rules", string.Format("local page: {0}; copied: {1}", webView.Url,
            string.Join(", ", Array.ConvertAll(Directory.GetFiles(Application.persistentDataPath), Path.GetFileName))));

        // Shared by the three tap checks; webView now refers to the local manager's view.
        Func<string> state = () => string.Format("visible {0}, canvas at {1}", webView.Visibility, local.canvasMain.transform.position);
        local.OnShowRuleGame();
        Print("16 game rules", "shown: " + state());
        // (20, 20) lies outside the collider box that Scene.RuleGame sets, and (960, 540) further
        // down is its centre.
        Input.PressMouse(new Vector3(20, 20, 0));
        PlayerLoop.RunFrame(FRAME);
        Print("16 game rules", "tap outside within 0.5 s: " + state());
        // A frame with no tap separates the first tap from the next one.
        PlayerLoop.RunFrame(FRAME);
        Input.PressMouse(new Vector3(960, 540, 0));
        PlayerLoop.RunFrame(FRAME);
        Print("16 game rules", "tap on the web view: " + state());
        Input.PressMouse(new Vector3(20, 20, 0));
        PlayerLoop.RunFrame(FRAME);
        Print("16 game rules", "tap outside: " + state());
    }
}
