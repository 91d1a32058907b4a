/*
 * Supplies the background and name sprites for lobby game tiles, keyed by game id strings that
 * match LobbyManager's GAME_ constants. The two lookup tables are filled lazily by Init on the
 * first CheckHasGameSprite or SetGameItem call. Backgrounds always come from the inspector fields.
 * Each name sprite is replaced by a sprite built from a TextureManager texture when that manager
 * is initialized and holds the matching key. SetGameItem then copies both sprites onto the
 * caller's images.
 */
using AssemblyCSharp;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameItemController : MonoBehaviour {
    public Sprite spriteBgGameHilo;
    public Sprite spriteBgGame9K;
    public Sprite spriteBgGame9K2;
    public Sprite spriteBgGameBaucua;
    public Sprite spriteBgGameShankoemee;
    public Sprite spriteBgGamePokdeng;
    public Sprite spriteBgGameSamgong;

    public Sprite spriteNameGameHilo;
    public Sprite spriteNameGame9K;
    public Sprite spriteNameGame9K2;
    public Sprite spriteNameGameBaucua;
    public Sprite spriteNameGameShankoemee;
    public Sprite spriteNameGamePokdeng;
    public Sprite spriteBNameGameSamgong;

    /// <summary>
    /// Keys looked up in TextureManager.MapTexture; each has a game-id counterpart in both
    /// dictionaries.
    /// </summary>
    private static readonly string KEY_SPRITE_HILO = "lobby_game_item_hilo";
    private static readonly string KEY_SPRITE_9K = "lobby_game_item_9k";
    private static readonly string KEY_SPRITE_9K2 = "lobby_game_item_9k2";
    private static readonly string KEY_SPRITE_BAUCUA = "lobby_game_item_baucua";
    private static readonly string KEY_SPRITE_SHANKOEMEE = "lobby_game_item_shankoemee";
    private static readonly string KEY_SPRITE_POKDENG = "lobby_game_item_pokdeng";
    private static readonly string KEY_SPRITE_SAMGONG = "lobby_game_item_samgong";

    /// <summary>
    /// Both dictionaries stay empty until Init and then always hold the same seven ids. A key is
    /// present even when its inspector sprite is unassigned, so a tile can receive a null sprite.
    /// </summary>
    private Dictionary<string, Sprite> gameItemBackgrounds = new Dictionary<string, Sprite>();
    private Dictionary<string, Sprite> gameItemNames = new Dictionary<string, Sprite>();

    void Start() {
    }

    void Update() {
    }

    /// <summary>
    /// Uses Dictionary.Add, which throws on a repeated key, so it must run only while both tables
    /// are empty. The guard in CheckHasGameSprite ensures this.
    /// </summary>
    private void Init() {
        gameItemBackgrounds.Add("hilo", spriteBgGameHilo);
        gameItemBackgrounds.Add("9k", spriteBgGame9K);
        gameItemBackgrounds.Add("9k2", spriteBgGame9K2);
        gameItemBackgrounds.Add("baucua", spriteBgGameBaucua);
        gameItemBackgrounds.Add("shankoemee", spriteBgGameShankoemee);
        gameItemBackgrounds.Add("pokdeng", spriteBgGamePokdeng);
        gameItemBackgrounds.Add("samgong", spriteBgGameSamgong);

        // Name sprites are resolved only here, once. A texture that reaches TextureManager after
        // the first lookup does not replace the inspector sprite.
        if (TextureManager.IsInitialized) {
            if (TextureManager.MapTexture.ContainsKey(KEY_SPRITE_HILO)) {
                spriteNameGameHilo = GetSpriteFromServer(KEY_SPRITE_HILO);
            }

            if (TextureManager.MapTexture.ContainsKey(KEY_SPRITE_9K)) {
                spriteNameGame9K = GetSpriteFromServer(KEY_SPRITE_9K);
            }

            if (TextureManager.MapTexture.ContainsKey(KEY_SPRITE_9K2)) {
                spriteNameGame9K2 = GetSpriteFromServer(KEY_SPRITE_9K2);
            }

            if (TextureManager.MapTexture.ContainsKey(KEY_SPRITE_BAUCUA)) {
                spriteNameGameBaucua = GetSpriteFromServer(KEY_SPRITE_BAUCUA);
            }

            if (TextureManager.MapTexture.ContainsKey(KEY_SPRITE_SHANKOEMEE)) {
                spriteNameGameShankoemee = GetSpriteFromServer(KEY_SPRITE_SHANKOEMEE);
            }

            if (TextureManager.MapTexture.ContainsKey(KEY_SPRITE_POKDENG)) {
                spriteNameGamePokdeng = GetSpriteFromServer(KEY_SPRITE_POKDENG);
            }

            if (TextureManager.MapTexture.ContainsKey(KEY_SPRITE_SAMGONG)) {
                spriteBNameGameSamgong = GetSpriteFromServer(KEY_SPRITE_SAMGONG);
            }
        }

        gameItemNames.Add("hilo", spriteNameGameHilo);
        gameItemNames.Add("9k", spriteNameGame9K);
        gameItemNames.Add("9k2", spriteNameGame9K2);
        gameItemNames.Add("baucua", spriteNameGameBaucua);
        gameItemNames.Add("shankoemee", spriteNameGameShankoemee);
        gameItemNames.Add("pokdeng", spriteNameGamePokdeng);
        gameItemNames.Add("samgong", spriteBNameGameSamgong);
    }

    /// <summary>
    /// The caller must check ContainsKey first, because the indexer throws for a missing key. The
    /// sprite covers the whole texture, for example rect (0,0,256,64) for a 256x64 texture, with
    /// its pivot at the bottom-left corner.
    /// </summary>
    private Sprite GetSpriteFromServer(string keyTexture) {
        var texture = TextureManager.MapTexture[keyTexture];
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
    }

    /// <summary>
    /// An unknown gameId leaves both images unchanged.
    /// </summary>
    public void SetGameItem(string gameId, Image imageBg, Image imageName) {
        if (CheckHasGameSprite(gameId)) {
            imageBg.sprite = gameItemBackgrounds[gameId];
            imageName.sprite = gameItemNames[gameId];
        }
    }

    public bool CheckHasGameSprite(string gameId) {
        // An empty table in either dictionary means Init has not run yet.
        if (this.gameItemBackgrounds.Count == 0 || this.gameItemNames.Count == 0) {
            Init();
        }
        return this.gameItemBackgrounds.ContainsKey(gameId) && this.gameItemNames.ContainsKey(gameId);
    }
}
