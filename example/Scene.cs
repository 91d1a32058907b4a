/*
 * Builds the GameObject tree for each lobby script Program exercises, wiring the references its
 * inspector would hold, and sets the engine-wide values in Engine. Program calls Engine once
 * before anything else, then one builder per script. Child, Node and Field create objects parented
 * under a given transform, so a panel's parts hide along with their root. The names given to
 * objects and sprites are the ones Program prints.
 */
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds what the lobby's scenes would hold: the engine's settings, and each script's GameObject
/// with the fields its inspector would set.
/// </summary>
public static class Scene
{
    /// <summary>
    /// x 960, where RuleGame places its web view, is half of this width.
    /// </summary>
    public const int SCREEN_WIDTH = 1920;

    /// <summary>
    /// Sets what the engine would; the app's folders lie under root.
    /// </summary>
    public static void Engine(string root)
    {
        Screen.width = SCREEN_WIDTH;
        Application.identifier = "com.example.lobby";
        // CreateDirectory creates the folder or returns the existing one, and FullName gives its
        // absolute path.
        Application.streamingAssetsPath = Directory.CreateDirectory(Path.Combine(root, "StreamingAssets")).FullName;
        Application.persistentDataPath = Directory.CreateDirectory(Path.Combine(root, "persistent")).FullName;
        // Program selects avatar tiles through EventSystem.current, so this must exist before
        // ProfileJobs runs.
        EventSystem.current = new GameObject("EventSystem").AddComponent<EventSystem>();
        new GameObject("Main Camera").AddComponent<Camera>();
    }

    public static Sprite NewSprite(string name)
    {
        // A 64 by 64 texture with a sprite that covers all of it and has its pivot at the
        // bottom-left corner.
        Sprite sprite = Sprite.Create(new Texture2D(64, 64), new Rect(0, 0, 64, 64), new Vector2(0, 0));
        // Named so that Program's Name prints this name and does not fall back to the texture's
        // name.
        sprite.name = name;
        return sprite;
    }

    private static T Child<T>(string name, Transform parent) where T : Component, new()
    {
        return Node(name, parent).AddComponent<T>();
    }

    private static GameObject Node(string name, Transform parent)
    {
        var go = new GameObject(name);
        // With worldPositionStays false, the child keeps its default local position, rotation and
        // scale under parent.
        go.transform.SetParent(parent, false);
        return go;
    }

    private static InputField Field(string name, Transform parent)
    {
        InputField field = Child<InputField>(name, parent);
        // Program reads placeholder.GetComponent<Text>(), so every field built here gets a Text
        // child as its placeholder.
        field.placeholder = Child<Text>("Placeholder", field.transform);
        return field;
    }

    /// <summary>
    /// Each sprite is named after its inspector field.
    /// </summary>
    public static GameItemController GameItemController()
    {
        var controller = new GameObject("GameItemController").AddComponent<GameItemController>();
        // Type.GetFields() returns public fields only. Each Sprite-typed field is filled, and
        // other fields keep their values.
        foreach (var field in typeof(GameItemController).GetFields())
        {
            if (field.FieldType == typeof(Sprite))
            {
                field.SetValue(controller, NewSprite(field.Name));
            }
        }
        return controller;
    }

    public static GameItemScript GameItem()
    {
        var item = new GameObject("GameItem").AddComponent<GameItemScript>();
        item.imageBackground = Child<Image>("ImageBackground", item.transform);
        item.imageGameName = Child<Image>("ImageGameName", item.transform);
        item.highlight = Node("Highlight", item.transform);
        item.animator = item.gameObject.AddComponent<Animator>();
        return item;
    }

    public static PanelProfileScript PanelProfile()
    {
        var root = new GameObject("PanelProfile");
        var panel = root.AddComponent<PanelProfileScript>();
        panel.basePanelTransition = root.AddComponent<BasePanelTransition>();
        // Every panel part below hangs under this node, so deactivating it through
        // BasePanelTransition hides them all.
        panel.basePanelTransition.panelBaseTransition = Node("PanelBaseTransition", root.transform);
        Transform content = panel.basePanelTransition.panelBaseTransition.transform;
        panel.textPanelTitle = Child<Text>("TextTitle", content);
        panel.panelName = Child<Button>("PanelName", content).gameObject;
        panel.textTMProName = Child<TextMeshProUGUI>("TextName", panel.panelName.transform);
        panel.imageEdit = Node("ImageEdit", panel.panelName.transform);
        AvatarScript avatar = Child<AvatarScript>("PanelAvatar", content);
        // The Image sits on the AvatarScript's own object, which is why Program reads the shown
        // avatar with panelAvatar.GetComponent<Image>().
        avatar.imageAvatar = avatar.gameObject.AddComponent<Image>();
        // With three sprites, LoadAvatar's range check accepts types 0 to 2. Any other type leaves
        // the sprite unchanged when no server texture matches.
        avatar.avatarSprites = new List<Sprite> { NewSprite("avatar_0"), NewSprite("avatar_1"), NewSprite("avatar_2") };
        panel.panelAvatar = avatar.gameObject;
        panel.textID = Child<TextMeshProUGUI>("TextID", content);
        panel.imageVipIcon = Child<Image>("ImageVip", content);
        panel.buttonSetAvatar = Child<Button>("ButtonSetAvatar", content);
        panel.transformAvatar = Node("AvatarList", content).transform;
        panel.avatarItemPrefab = AvatarItemPrefab();
        panel.popupChangeName = Node("PopupChangeName", content);
        panel.inputFieldChangeName = Field("InputFieldName", panel.popupChangeName.transform);
        panel.textNoticeChangeName = Child<Text>("TextNotice", panel.popupChangeName.transform);
        // Made as its own root object outside content, so it is never the last child that
        // PrintNotice reads there.
        panel.popupNotice = PopupNoticePrefab();
        return panel;
    }

    public static PanelChangeNameScript PanelChangeName()
    {
        var panel = new GameObject("PanelChangeName").AddComponent<PanelChangeNameScript>();
        panel.popupChangeName = Node("PopupChangeName", panel.transform);
        panel.inputFieldChangeName = Field("InputFieldName", panel.popupChangeName.transform);
        panel.textNoticeChangeName = Child<Text>("TextNotice", panel.popupChangeName.transform);
        panel.popupNotice = PopupNoticePrefab();
        return panel;
    }

    private static GameObject AvatarItemPrefab()
    {
        var tile = new GameObject("AvatarItem");
        // The root Image, beside AvatarItemScript, is the one whose colour Program prints; the
        // picture goes on the ImageAvatar child.
        tile.AddComponent<Image>();
        var item = tile.AddComponent<AvatarItemScript>();
        item.avatarItem = tile;
        item.imageAvatar = Child<Image>("ImageAvatar", tile.transform);
        return tile;
    }

    private static GameObject PopupNoticePrefab()
    {
        var popup = new GameObject("PopupNotice").AddComponent<PopupErrorScript>();
        // The title and message texts are the two fields PrintNotice reads.
        popup.textTitle = Child<Text>("TextTitle", popup.transform);
        popup.textMessage = Child<Text>("TextMessage", popup.transform);
        return popup.gameObject;
    }

    /// <summary>
    /// The chip button holds the Image and the Button, and its first child the value label.
    /// </summary>
    private static GameObject Chip(Transform parent)
    {
        // Child<Image> gives the chip its Image and the Button is added beside it. TextValue
        // becomes the chip's only child, which is GetChild(0) in Program.
        var chip = Child<Image>("Chip", parent).gameObject;
        chip.AddComponent<Button>();
        Child<Text>("TextValue", chip.transform);
        return chip;
    }

    public static SafeChipInScript SafeChipIn()
    {
        var script = new GameObject("SafeChipIn").AddComponent<SafeChipInScript>();
        script._chip = Chip(script.transform);
        // The count text sits beside the chip, not inside it, so the chip's first child stays the
        // value label.
        script.textCount = Child<Text>("TextCount", script.transform);
        return script;
    }

    public static SafeChipOutScript SafeChipOut()
    {
        var script = new GameObject("SafeChipOut").AddComponent<SafeChipOutScript>();
        script._chip = Chip(script.transform);
        return script;
    }

    public static PopupTakeOutMoney PopupTakeOutMoney()
    {
        var popup = new GameObject("PopupTakeOutMoney").AddComponent<PopupTakeOutMoney>();
        popup.inputFieldMoneyCount = Field("InputFieldMoney", popup.transform);
        return popup;
    }

    public static SearchTableScript SearchTable()
    {
        var search = new GameObject("SearchTable").AddComponent<SearchTableScript>();
        search.inputFieldTableId = Field("InputFieldTableId", search.transform);
        return search;
    }

    /// <summary>
    /// The web view covers the screen less its margins, centred at (960, 540), and its collider
    /// covers the same box.
    /// </summary>
    public static RuleGameManager RuleGame(string keyRuleGame)
    {
        var go = new GameObject("RuleGame");
        go.transform.position = new Vector3(960, 540, 0);
        // Added before RuleGameManager, so it is already on the object when the manager is added.
        go.AddComponent<WebViewObject>();
        var rules = go.AddComponent<RuleGameManager>();
        rules.keyRuleGame = keyRuleGame;
        // A separate root object; Program prints its position.
        rules.canvasMain = new GameObject("CanvasMain");
        rules.boxCollider2dWebView = go.AddComponent<BoxCollider2D>();
        // Centred on (960, 540) with zero offset, 1620 by 780 spans x 150 to 1770 and y 150 to
        // 930.
        rules.boxCollider2dWebView.size = new Vector2(1620, 780);
        return rules;
    }
}
