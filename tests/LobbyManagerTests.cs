/*
 * Checks the lobby singleton's game table, its back-navigation stack, the top-up channel lists,
 * the tile flags, and which state ResetLocalData clears and which it keeps. UnityTest's static
 * constructor sets up the engine once, under a temporary folder, before the first instance of any
 * derived test class is built. The assembly-wide attribute turns off parallel runs because every
 * test shares the same singleton, the engine's statics and the scene list. Each LobbyManagerTests
 * instance calls ResetLocalData in its constructor so that player state left by an earlier test
 * does not leak in. Configuration survives the reset, so it carries over between tests.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Sets up the engine once, as the example does, for every test that builds objects.
/// </summary>
public abstract class UnityTest
{
    /// <summary>
    /// The folder name includes the process id, so separate test runs do not share files, while all
    /// tests within one run use the same folder.
    /// </summary>
    protected static readonly string Root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "lobby-tests-" + System.Environment.ProcessId);

    static UnityTest()
    {
        Scene.Engine(Root);
    }
}

public class LobbyManagerTests : UnityTest
{
    /// <summary>
    /// Every test instance gets the same object, which is why the constructor's reset is needed.
    /// </summary>
    private readonly LobbyManager lobby = LobbyManager.Instance;

    public LobbyManagerTests()
    {
        lobby.ResetLocalData();
    }

    [Fact]
    public void GameTableGivesScenesForKnownIdsOnly()
    {
        // A known id maps to both its game scene and its game-lobby scene. An unknown id gives
        // empty strings, and InitGame returns false rather than throwing.
        Assert.Equal("deck9k", lobby.GetSceneGame(LobbyManager.GAME_9K));
        Assert.Equal("HiloLobbyScene", lobby.GetSceneGameLobby(LobbyManager.GAME_9K));
        Assert.True(lobby.InitGame(LobbyManager.GAME_SAMGONG));
        Assert.Equal("", lobby.GetSceneGame("poker"));
        Assert.Equal("", lobby.GetSceneGameLobby("poker"));
        Assert.False(lobby.InitGame("poker"));
    }

    [Fact]
    public void BackNavigationReturnsNewestFirst()
    {
        // The previous-scene store works as a stack: the scene pushed last comes out first, and
        // popping it when empty yields "" rather than failing.
        lobby.SetPreviousScene(LobbyManager.SCENE_LOBBY);
        lobby.SetPreviousScene(LobbyManager.SCENE_SAFE);
        Assert.Equal(LobbyManager.SCENE_SAFE, lobby.GetPreviousScene());
        Assert.Equal(LobbyManager.SCENE_LOBBY, lobby.GetPreviousScene());
        Assert.Equal("", lobby.GetPreviousScene());
    }

    [Fact]
    public void ResetClearsPlayerStateAndKeepsConfiguration()
    {
        // Every piece of state is set before the reset, so the asserts after it show which pieces
        // are cleared and which survive.
        lobby.SetGames(LobbyManager.GAME_9K);
        lobby.SetTopVipItem(new TopVipItem { playerName = "Aung" });
        lobby.SetPreviousScene(LobbyManager.SCENE_BUDDY);
        lobby.SetBomMauChanelInfo(0, "google", "Google Play");
        lobby.SetConfigBM(3, 1300);
        lobby.ListBannerConfig = new System.Collections.Generic.List<BNEntity>();
        lobby.GameHighlightConfig = new GameHighlightConfigEntity();
        lobby.GameAutoJrConfig = new GameAutoJRConfigEntity { game_9k = true };
        lobby.IsPurchaseInProgress = true;
        lobby.UserProfile = new UserProfileEntity();
        // IsHasUserInfo needs both a profile and a config; a profile alone gives false.
        Assert.False(lobby.IsHasUserInfo());
        lobby.UserConfig = new UserConfigEntity();
        Assert.True(lobby.IsHasUserInfo());
        Assert.Equal("Aung", lobby.TopVipItems[0].playerName);

        // The reset clears games, the VIP list, the channels, the back stack, the highlight
        // config, the purchase flag and the user info. It keeps the game table, the ConfigBM
        // entries, the banner list and GameAutoJrConfig.
        lobby.ResetLocalData();

        Assert.False(lobby.IsHasUserInfo());
        Assert.Empty(lobby.Games);
        Assert.Empty(lobby.TopVipItems);
        Assert.Empty(lobby.BomMauChanelInfos);
        Assert.Equal("", lobby.GetPreviousScene());
        Assert.Null(lobby.GameHighlightConfig);
        Assert.False(lobby.IsPurchaseInProgress);
        Assert.Equal("deck9k", lobby.GetSceneGame(LobbyManager.GAME_9K));
        // ConfigBM holds the amounts set for a key as a list, so the single call for key 3 leaves
        // a list of one element.
        Assert.Equal(new long[] { 1300 }, lobby.ConfigBM[3]);
        Assert.NotNull(lobby.ListBannerConfig);
        Assert.True(lobby.IsGameAutoJr(LobbyManager.GAME_9K));
    }

    [Fact]
    public void TopUpChannelsKeepItemsOfRegisteredChannels()
    {
        lobby.SetBomMauChanelInfo(0, "google", "Google Play");
        lobby.SetBomMauChanelInfo(1, "card", "Phone card");
        var unlisted = new BomMauItemEntity { amount = 5000, itemidAndroid = "server.5000" };
        var card = new BomMauItemEntity { amount = 6600, itemidAndroid = "card.6600" };
        lobby.AddBomMauChanelInfoData(0, unlisted);
        lobby.AddBomMauChanelInfoData(1, card);
        // Adding an item to channel 7, which was never registered, is dropped without creating the
        // key.
        lobby.AddBomMauChanelInfoData(7, new BomMauItemEntity { amount = 1300 });

        // On channel 0, an amount that is not in the listed set (5000) keeps the id the server
        // sent. Items on channel 1 keep their id as well.
        Assert.Equal("server.5000", unlisted.itemidAndroid);
        Assert.Equal("card.6600", card.itemidAndroid);
        Assert.Same(card, lobby.BomMauChanelInfos[1].Items[0]);
        Assert.False(lobby.BomMauChanelInfos.ContainsKey(7));
        Assert.Equal("card", lobby.GetBomMauChanelCate(1));
        Assert.Equal("", lobby.GetBomMauChanelCate(7));

        // Registering an existing channel again replaces it with one whose item list is empty.
        lobby.SetBomMauChanelInfo(1, "card", "Phone card");
        Assert.Empty(lobby.BomMauChanelInfos[1].Items);

        // SetConfigBM appends, so the same amount set twice appears twice.
        lobby.SetConfigBM(2, 1300);
        lobby.SetConfigBM(2, 1300);
        Assert.Equal(new long[] { 1300, 1300 }, lobby.ConfigBM[2]);
    }

    /// <summary>
    /// Each listed amount on channel 0 has its id overwritten with the app identifier plus a
    /// suffix; for example, 6600 becomes the identifier followed by ".2".
    /// </summary>
    [Theory]
    [InlineData(1300, ".1")]
    [InlineData(6600, ".2")]
    [InlineData(13000, ".3")]
    [InlineData(26000, ".4")]
    [InlineData(66000, ".5")]
    [InlineData(132000, ".6")]
    public void ChannelZeroGivesEachListedAmountItsProductId(long amount, string suffix)
    {
        lobby.SetBomMauChanelInfo(0, "google", "Google Play");
        var item = new BomMauItemEntity { amount = amount, itemidAndroid = "server" };
        lobby.AddBomMauChanelInfoData(0, item);
        Assert.Equal(Application.identifier + suffix, item.itemidAndroid);
    }

    [Fact]
    public void TileFlagsComeFromConfigElseDefaults()
    {
        // With no config, highlight defaults to true and GameAutoJr to false. Once a config is
        // set, only the flags set in it are true, and an unknown id still falls back to the
        // defaults.
        lobby.GameAutoJrConfig = null;
        Assert.True(lobby.IsGameHighlight(LobbyManager.GAME_9K));
        Assert.False(lobby.IsGameAutoJr(LobbyManager.GAME_9K));

        lobby.GameHighlightConfig = new GameHighlightConfigEntity { game_hilo = true };
        lobby.GameAutoJrConfig = new GameAutoJRConfigEntity { game_samgong = true };
        Assert.True(lobby.IsGameHighlight(LobbyManager.GAME_HILO));
        Assert.False(lobby.IsGameHighlight(LobbyManager.GAME_9K));
        Assert.True(lobby.IsGameAutoJr(LobbyManager.GAME_SAMGONG));
        Assert.False(lobby.IsGameAutoJr(LobbyManager.GAME_POKDENG));
        Assert.True(lobby.IsGameHighlight("poker"));
        Assert.False(lobby.IsGameAutoJr("poker"));
    }
}
