/*
 * Tests the lobby UI scripts one at a time. Each test builds its object through Scene and sets
 * what the script reads, such as textures, the language table, the server user or lobby flags. It
 * runs a frame when the script's Start must run first, then calls the public setters and button
 * handlers. Results are checked through the widgets and through callbacks that record into lists.
 * The last three tests cover the text helpers without any scene. Shared statics such as
 * TextureManager, TextLanguageManager and ServerConnection carry over between tests, so each test
 * sets the ones it relies on.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using Sfs2X;
using Sfs2X.Entities;
using Sfs2X.Entities.Variables;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ScriptTests : UnityTest
{
    /// <summary>
    /// The avatar test expects the chosen tile to be GREEN and any tile not chosen to be WHITE.
    /// </summary>
    private static readonly Color32 GREEN = new Color32(0, 255, 0, 255);
    private static readonly Color32 WHITE = new Color32(255, 255, 255, 255);

    /// <summary>
    /// Walks all the children and keeps the last one, which is where the newest popup sits; returns
    /// null when there are no children.
    /// </summary>
    private static Transform LastChild(Transform parent)
    {
        Transform last = null;
        foreach (Transform child in parent)
        {
            last = child;
        }
        return last;
    }

    /// <summary>
    /// Expects the newest child of parent to be an error popup titled "Notice" that shows the
    /// enter-name message, which is what clicking rename with an empty field produces.
    /// </summary>
    private static void AssertNotice(Transform parent)
    {
        var notice = LastChild(parent).GetComponent<PopupErrorScript>();
        Assert.Equal("Notice", notice.textTitle.text);
        Assert.Equal(TextDefined.TEXT_MSG_ENTER_NAME, notice.textMessage.text);
    }

    [Fact]
    public void GameItemControllerTakesServerNameTexturesAndSkipsUnknownIds()
    {
        // The texture is stored under the baucua key and the map is marked initialized, so the
        // controller can take the name sprite from it.
        var texture = new Texture2D(128, 64);
        TextureManager.MapTexture["lobby_game_item_baucua"] = texture;
        TextureManager.IsInitialized = true;
        GameItemController controller = Scene.GameItemController();
        GameItemScript tile = Scene.GameItem();

        controller.SetGameItem(LobbyManager.GAME_BAUCUA, tile.imageBackground, tile.imageGameName);
        Assert.Equal("spriteBgGameBaucua", tile.imageBackground.sprite.name);
        Assert.Same(texture, tile.imageGameName.sprite.texture);

        // Samgong sets both sprites. The unknown id that follows changes neither, so both still
        // show samgong's sprites.
        controller.SetGameItem(LobbyManager.GAME_SAMGONG, tile.imageBackground, tile.imageGameName);
        controller.SetGameItem("poker", tile.imageBackground, tile.imageGameName);
        Assert.Equal("spriteBgGameSamgong", tile.imageBackground.sprite.name);
        Assert.Equal("spriteBNameGameSamgong", tile.imageGameName.sprite.name);
    }

    [Fact]
    public void GameTileShowsNameHighlightAndStartsAnimator()
    {
        GameItemScript tile = Scene.GameItem();
        // The first frame runs Start, which plays the highlight state from a start time between 0
        // and 1.
        PlayerLoop.RunFrame(0.25f);
        Assert.Equal("GameItemHighlight", tile.animator.stateName);
        Assert.InRange(tile.animator.normalizedTime, 0f, 1f);

        Sprite name = Scene.NewSprite("name");
        tile.SetGameName(name);
        Assert.Same(name, tile.imageGameName.sprite);
        tile.SetHasHighligh(true);
        Assert.True(tile.highlight.activeSelf);
        tile.SetHasHighligh(false);
        Assert.False(tile.highlight.activeSelf);
    }

    [Fact]
    public void AvatarPickingMarksTheChoiceAndSetSendsOnlyAChange()
    {
        // The server user's avatar type is 2, and SetAvatarList is also told 2. Showing the panel
        // marks the tile with index 2 and reports it through the selected callback.
        var user = new User();
        user.SetVariable(new Variable(UserDef.USER_AVATAR_TYPE_VARIABLE, 2));
        ServerConnection.Instance.sfs = new SmartFox { MySelf = user };
        PanelProfileScript panel = Scene.PanelProfile();
        var selected = new List<int>();
        var sent = new List<int>();
        panel.SetOnSelectedCallback(selected.Add);
        panel.SetOnChangeAvatar(sent.Add);
        // The null sprite gets no tile, so the tiles carry indices 0, 2 and 3, each keeping its
        // position in the list rather than being renumbered.
        panel.SetAvatarList(new List<Sprite> { Scene.NewSprite("a0"), null, Scene.NewSprite("a2"), Scene.NewSprite("a3") }, 2);
        PlayerLoop.RunFrame(0.25f);
        var tiles = new List<AvatarItemScript>();
        foreach (Transform child in panel.transformAvatar)
        {
            tiles.Add(child.GetComponent<AvatarItemScript>());
        }
        Assert.Equal(new[] { 0, 2, 3 }, tiles.ConvertAll(t => t.Index));
        Assert.Equal("a2", tiles[1].imageAvatar.sprite.name);

        panel.basePanelTransition.ShowPanel();
        Assert.Equal(GREEN, tiles[1].GetComponent<Image>().color);
        Assert.Equal(new[] { 2 }, selected);

        // Selecting another tile through the EventSystem turns the new tile green and the old one
        // white.
        EventSystem.current.SetSelectedGameObject(tiles[2].gameObject);
        Assert.Equal(GREEN, tiles[2].GetComponent<Image>().color);
        Assert.Equal(WHITE, tiles[1].GetComponent<Image>().color);
        // Set sends index 3. After reselecting index 2, which matches the current avatar, Set
        // sends nothing, so sent holds only 3.
        panel.OnButtonSetClicked();
        EventSystem.current.SetSelectedGameObject(tiles[1].gameObject);
        panel.OnButtonSetClicked();
        Assert.Equal(new[] { 3 }, sent);
    }

    [Fact]
    public void ProfileShowsTitleCutNameIdAndAvatar()
    {
        var texture = new Texture2D(64, 64);
        TextureManager.MapTexture["avatar_server"] = texture;
        TextureManager.IsInitialized = true;
        PanelProfileScript panel = Scene.PanelProfile();
        PlayerLoop.RunFrame(0.25f);
        Assert.Equal(TextDefined.TITLE_PROFILE, panel.textPanelTitle.text);

        // The 21-character name keeps its first 15 characters followed by "...".
        panel.SetName("Thiri Aung Kyaw Myint");
        panel.SetID(1024);
        Assert.Equal("Thiri Aung Kyaw...", panel.textTMProName.text);
        Assert.Equal("1024", panel.textID.text);

        var image = panel.panelAvatar.GetComponent<Image>();
        // An unknown texture key falls back to the built-in sprite for the avatar type (avatar_1
        // for type 1). A known key uses the server texture.
        panel.SetAvatar("unknown", 1);
        Assert.Equal("avatar_1", image.sprite.name);
        panel.SetAvatar("avatar_server", 1);
        Assert.Same(texture, image.sprite.texture);
    }

    [Fact]
    public void ProfileRenameFollowsFreeStateAndNeedsAName()
    {
        TextLanguageManager.MapText[LanguageHelper.ONE_FREE_TIME_EDIT_NAME] = "First rename is free";
        TextLanguageManager.IsInitialized = true;
        ServerConnection.Instance.sfs = null;
        LobbyManager.Instance.IsShowChangeName = true;
        PanelProfileScript panel = Scene.PanelProfile();
        var names = new List<string>();
        panel.SetOnChangeName(names.Add);
        PlayerLoop.RunFrame(0.25f);
        // When IsShowChangeName is true, the free-rename text from the language table is shown and
        // both the name button and the edit icon are on. ShowPanel reads the flag again on each
        // call, as the second call shows.
        panel.basePanelTransition.ShowPanel();
        Assert.Equal("First rename is free", panel.textNoticeChangeName.text);
        Assert.True(panel.panelName.GetComponent<Button>().interactable);
        Assert.True(panel.imageEdit.activeSelf);

        LobbyManager.Instance.IsShowChangeName = false;
        panel.basePanelTransition.ShowPanel();
        Assert.Equal(TextDefined.TEXT_LABEL_NOTE_CHANGE_NAME_GOLD, panel.textNoticeChangeName.text);
        Assert.False(panel.panelName.GetComponent<Button>().interactable);
        Assert.False(panel.imageEdit.activeSelf);

        // A filled field sends the name, clears the field and hides the popup. A second click with
        // the now-empty field sends nothing and adds the Notice popup under the panel's transition
        // root.
        panel.inputFieldChangeName.text = "Moe";
        panel.OnButtonSetChangeNameClicked();
        Assert.Equal(new[] { "Moe" }, names);
        Assert.Equal("", panel.inputFieldChangeName.text);
        Assert.False(panel.popupChangeName.activeSelf);

        panel.OnButtonSetChangeNameClicked();
        AssertNotice(panel.basePanelTransition.panelBaseTransition.transform);
    }

    [Fact]
    public void RenamePopupShowsNotesAndNeedsAName()
    {
        // With the language table off, the placeholder shows its default text.
        TextLanguageManager.IsInitialized = false;
        PanelChangeNameScript rename = Scene.PanelChangeName();
        var names = new List<string>();
        rename.SetChangeNameCallback(names.Add);
        PlayerLoop.RunFrame(0.25f);
        Assert.Equal("Enter name...", rename.inputFieldChangeName.placeholder.GetComponent<Text>().text);
        // Passing true shows the free note and false the gold note.
        rename.SetNoticeChangeName(true);
        Assert.Equal(TextDefined.TEXT_LABEL_NOTE_CHANGE_NAME_FREE, rename.textNoticeChangeName.text);
        rename.SetNoticeChangeName(false);
        Assert.Equal(TextDefined.TEXT_LABEL_NOTE_CHANGE_NAME_GOLD, rename.textNoticeChangeName.text);

        rename.inputFieldChangeName.text = "Hnin";
        rename.OnButtonSetChangeNameClicked();
        Assert.Equal(new[] { "Hnin" }, names);
        Assert.False(rename.popupChangeName.activeSelf);

        rename.OnButtonSetChangeNameClicked();
        AssertNotice(rename.popupChangeName.transform);
    }

    [Fact]
    public void SafeChipInShowsCountAndDisablesAtZero()
    {
        SafeChipInScript chip = Scene.SafeChipIn();
        var clicks = new List<long>();
        chip.SetOnButtonClicked(clicks.Add);
        chip.SafeChipValue = 1500;
        Sprite sprite = Scene.NewSprite("chip");
        chip.SetImageSprite(sprite);
        // 1500 shows as 1.5K on the chip's first child text, and a count of 3 shows as x3. A click
        // reports SafeChipValue.
        chip.SetChipValue(1500);
        chip.SetSafeChipInCount(3);
        Assert.Same(sprite, chip._chip.GetComponent<Image>().sprite);
        Assert.Equal("1.5K", chip._chip.transform.GetChild(0).GetComponent<Text>().text);
        Assert.Equal("x3", chip.textCount.text);
        Assert.True(chip._chip.GetComponent<Button>().interactable);
        chip.OnButtonSafeChipInClicked();
        Assert.Equal(new long[] { 1500 }, clicks);

        // A count of 0 blanks the count text and makes the chip's button non-interactable.
        chip.SetSafeChipInCount(0);
        Assert.Equal("", chip.textCount.text);
        Assert.False(chip._chip.GetComponent<Button>().interactable);
    }

    [Fact]
    public void SafeChipOutShowsChipAndGivesItsValue()
    {
        SafeChipOutScript chip = Scene.SafeChipOut();
        var clicks = new List<long>();
        chip.SetOnButtonClicked(clicks.Add);
        chip.SafeChipValue = 2500000;
        Sprite sprite = Scene.NewSprite("chip");
        chip.SetImageSprite(sprite);
        chip.SetChipValue(2500000);
        chip.OnButtonClicked();
        Assert.Same(sprite, chip._chip.GetComponent<Image>().sprite);
        // 2500000 is abbreviated to 2.5M.
        Assert.Equal("2.5M", chip._chip.transform.GetChild(0).GetComponent<Text>().text);
        Assert.Equal(new long[] { 2500000 }, clicks);
    }

    [Fact]
    public void TakeOutSendsTypedAmountAndMaxFillsTheField()
    {
        PopupTakeOutMoney popup = Scene.PopupTakeOutMoney();
        var counts = new List<int>();
        popup.SetOnTakeOutCallback(counts.Add);
        // The max callback writes 90000 back through SetInputFieldMoneyCount, which puts it in the
        // field as digits.
        popup.SetOnButtonMaxCallback(() => popup.SetInputFieldMoneyCount(90000));
        popup.inputFieldMoneyCount.text = "2500";
        // A valid number is sent and the field is cleared. The empty field and "12a" send nothing,
        // so counts holds only 2500.
        popup.OnButtonGetClicked();
        Assert.Equal("", popup.inputFieldMoneyCount.text);
        popup.OnButtonGetClicked();
        popup.inputFieldMoneyCount.text = "12a";
        popup.OnButtonGetClicked();
        Assert.Equal(new[] { 2500 }, counts);
        popup.OnButtonMaxClicked();
        Assert.Equal("90000", popup.inputFieldMoneyCount.text);
    }

    [Fact]
    public void SearchSendsTypedTableId()
    {
        TextLanguageManager.IsInitialized = false;
        SearchTableScript search = Scene.SearchTable();
        var ids = new List<int>();
        search.SetOnSearchCallback(ids.Add);
        PlayerLoop.RunFrame(0.25f);
        Assert.Equal("Enter table ID...", search.inputFieldTableId.placeholder.GetComponent<Text>().text);
        // A typed id is sent and the field cleared; clicking again with the empty field sends
        // nothing.
        search.inputFieldTableId.text = "42";
        search.OnButtonFindClicked();
        Assert.Equal("", search.inputFieldTableId.text);
        search.OnButtonFindClicked();
        Assert.Equal(new[] { 42 }, ids);
    }

    /// <summary>
    /// The value is cut to one decimal, not rounded: 1590 gives 1.5K rather than 1.6K, and 999999
    /// gives 999.9K rather than moving up a unit. Whole values drop the decimal, so 1000 gives 1K.
    /// </summary>
    [Theory]
    [InlineData(999, "999")]
    [InlineData(1000, "1K")]
    [InlineData(1590, "1.5K")]
    [InlineData(999999, "999.9K")]
    [InlineData(2500000, "2.5M")]
    [InlineData(3000000000, "3B")]
    public void AbbreviateNumberCutsToOneDecimal(long number, string expected)
    {
        Assert.Equal(expected, TextUtils.AbbreviateNumber(number));
    }

    [Fact]
    public void FormatNameCutsOnlyLongerNames()
    {
        // The limit counts characters: a 15-character name stays whole, while a 16-character one
        // keeps 15 characters and gains "...".
        Assert.Equal("Thiri Aung Kyaw", TextUtils.FormatName("Thiri Aung Kyaw", 15));
        Assert.Equal("Thiri Aung Kyaw...", TextUtils.FormatName("Thiri Aung Kyaw!", 15));
    }

    [Fact]
    public void LanguageHelperFallsBackUnlessTheTableHoldsText()
    {
        // GetText returns the default while the table is not initialized, and also when the key
        // maps to an empty string or is missing.
        TextLanguageManager.MapText["FILLED"] = "filled";
        TextLanguageManager.MapText["EMPTY"] = "";
        TextLanguageManager.IsInitialized = false;
        Assert.Equal("default", LanguageHelper.GetText("FILLED", "default"));
        TextLanguageManager.IsInitialized = true;
        Assert.Equal("filled", LanguageHelper.GetText("FILLED", "default"));
        Assert.Equal("default", LanguageHelper.GetText("EMPTY", "default"));
        Assert.Equal("default", LanguageHelper.GetText("MISSING", "default"));
    }
}
