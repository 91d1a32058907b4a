/*
 * Lazily created singleton that holds lobby session state. This covers the fixed table of seven
 * games and their scenes, a back-navigation stack, the top VIP and game lists, BomMau config
 * values and channel data, user profile and config, and per-game highlight and auto-JR flags.
 * ResetLocalData clears the per-session part and keeps the game table.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class LobbyManager
{
	public const string GAME_HILO = "hilo";
	public const string GAME_9K = "9k";
	public const string GAME_9K2 = "9k2";
	public const string GAME_BAUCUA = "baucua";
	public const string GAME_SHANKOEMEE = "shankoemee";
	public const string GAME_POKDENG = "pokdeng";
	public const string GAME_SAMGONG = "samgong";

	public const string SCENE_LOBBY = "LobbyScene";
	public const string SCENE_GAME_LOBBY = "HiloLobbyScene";
	public const string SCENE_SAFE = "SafeScene";
	public const string SCENE_BUDDY = "BuddyScene";
	public const string SCENE_BOMMAU = "BomMauScene";

	public const string SCENE_GAME_HILO = "deckHilo";
	public const string SCENE_GAME_9K = "deck9k";
	public const string SCENE_GAME_9K2 = "deck9k2";
	public const string SCENE_GAME_BAUCUA = "deckBaucua";
	public const string SCENE_GAME_SHANKOEMEE = "deckShanKoeMee";
	public const string SCENE_GAME_POKDENG = "deckPokdeng";
	public const string SCENE_GAME_SAMGONG = "deckSamgong";

	public static readonly int NUMBER_5 = 5;
	public static readonly int NUMBER_7 = 7;
	public static readonly int NUMBER_9 = 9;

	private static LobbyManager m_sInstance;

	/// <summary>
	/// Keyed by the GAME_ constants. Every game shares SCENE_GAME_LOBBY as its lobby scene.
	/// </summary>
	private Dictionary<string, GameItemModel> mapGames = new Dictionary<string, GameItemModel>();
	public Stack<string> _sceneStack = new Stack<string>();

	private List<TopVipItem> _topVipItems = new List<TopVipItem>();

	private List<string> _games = new List<string>();

	/// <summary>
	/// Each id maps to the values passed to SetConfigBM for it, in call order.
	/// </summary>
	Dictionary<int, List<long>> _mapConfigBM = new Dictionary<int, List<long>>();
	Dictionary<int, BomMauChanelInfo> _mapBomMauInfos = new Dictionary<int, BomMauChanelInfo>();

	public static LobbyManager Instance
	{
		get
		{
			// The first access builds the instance and fills mapGames. Later accesses return that
			// same object.
			if (m_sInstance == null)
			{
				m_sInstance = new LobbyManager();
				m_sInstance.Initialize();
			}

			return m_sInstance;
		}
	}

	public List<TopVipItem> TopVipItems
	{
		get
		{
			return _topVipItems;
		}
	}

	public void SetTopVipItem(TopVipItem item)
	{
		// Appends without checking for duplicates; ResetLocalData empties the list.
		TopVipItems.Add(item);
	}

	public UserProfileEntity UserProfile { get; set; }

	public UserConfigEntity UserConfig { get; set; }

	public List<BNEntity> ListBannerConfig { get; set; }

	public GameHighlightConfigEntity GameHighlightConfig { get; set; }

	public GameAutoJRConfigEntity GameAutoJrConfig { get; set; }

	public List<string> Games
	{
		get
		{
			return _games;
		}
	}

	public void SetGames(string gameName)
	{
		Games.Add(gameName);
	}

	public Dictionary<int, List<long>> ConfigBM
	{
		get
		{
			return _mapConfigBM;
		}
	}

	/// <summary>
	/// Creates the list on the first value for an id. For example, SetConfigBM(2, 100) then
	/// SetConfigBM(2, 500) gives {2: [100, 500]}.
	/// </summary>
	public void SetConfigBM(int id, long value)
	{
		if (_mapConfigBM.ContainsKey(id))
		{
			_mapConfigBM[id].Add(value);
		}
		else
		{
			List<long> lstValue = new List<long>();
			lstValue.Add(value);

			_mapConfigBM.Add(id, lstValue);
		}
	}

	public Dictionary<int, BomMauChanelInfo> BomMauChanelInfos
	{
		get
		{
			return _mapBomMauInfos;
		}
	}

	public void SetBomMauChanelInfo(int id, string cateName, string displayName)
	{
		BomMauChanelInfo info = new BomMauChanelInfo();
		info.ChanelId = id;
		info.ChanelName = cateName;
		info.DisplayName = displayName;

		// A repeated id gets a fresh info object, so items added earlier through
		// AddBomMauChanelInfoData are no longer reachable from the map.
		if (_mapBomMauInfos.ContainsKey(id))
		{
			_mapBomMauInfos[id] = info;
		}
		else
		{
			_mapBomMauInfos.Add(id, info);
		}
	}

	public string GetBomMauChanelCate(int id)
	{
		if (_mapBomMauInfos != null && _mapBomMauInfos.ContainsKey(id))
		{
			return _mapBomMauInfos[id].ChanelName;
		}

		// Returns an empty string for an unknown id.
		return string.Empty;
	}

	public void AddBomMauChanelInfoData(int id, BomMauItemEntity item)
	{
		// Items for an id not yet registered with SetBomMauChanelInfo are dropped silently.
		if (_mapBomMauInfos.ContainsKey(id))
		{
			// For channel 0, the passed item's Android product id is set to the application
			// identifier plus a suffix chosen by amount. For example, 6600 gives "<identifier>.2".
			// Any other amount leaves itemidAndroid as it was.
			if (id == 0)
			{
				if (item.amount == 1300)
				{
					item.itemidAndroid = string.Format("{0}.1", Application.identifier);
				}
				else if (item.amount == 6600)
				{
					item.itemidAndroid = string.Format("{0}.2", Application.identifier);
				}
				else if (item.amount == 13000)
				{
					item.itemidAndroid = string.Format("{0}.3", Application.identifier);
				}
				else if (item.amount == 26000)
				{
					item.itemidAndroid = string.Format("{0}.4", Application.identifier);
				}
				else if (item.amount == 66000)
				{
					item.itemidAndroid = string.Format("{0}.5", Application.identifier);
				}
				else if (item.amount == 132000)
				{
					item.itemidAndroid = string.Format("{0}.6", Application.identifier);
				}
			}

			_mapBomMauInfos[id].AddBomMauItem(item);
		}
	}

	public string GetSceneGame(string groupId)
	{
		// Returns an empty string when the id is unknown or its model is null; GetSceneGameLobby
		// works the same way.
		string result = string.Empty;

		if (mapGames.ContainsKey(groupId))
		{
			if (mapGames[groupId] != null)
			{
				result = mapGames[groupId].gameSceneName;
			}
		}

		return result;
	}

	public string GetSceneGameLobby(string groupId)
	{
		string result = string.Empty;

		if (mapGames.ContainsKey(groupId))
		{
			if (mapGames[groupId] != null)
			{
				result = mapGames[groupId].gameLobbySceneName;
			}
		}

		return result;
	}

	public bool InitGame(string groupId)
	{
		// Only reports whether groupId is one of the seven registered games.
		return mapGames.ContainsKey(groupId);
	}

	private void Initialize()
	{
		mapGames.Add(GAME_HILO, GameItemModel.create(GAME_HILO, SCENE_GAME_HILO, SCENE_GAME_LOBBY));
		mapGames.Add(GAME_9K, GameItemModel.create(GAME_9K, SCENE_GAME_9K, SCENE_GAME_LOBBY));
		mapGames.Add(GAME_9K2, GameItemModel.create(GAME_9K2, SCENE_GAME_9K2, SCENE_GAME_LOBBY));
		mapGames.Add(GAME_BAUCUA, GameItemModel.create(GAME_BAUCUA, SCENE_GAME_BAUCUA, SCENE_GAME_LOBBY));
		mapGames.Add(GAME_SHANKOEMEE, GameItemModel.create(GAME_SHANKOEMEE, SCENE_GAME_SHANKOEMEE, SCENE_GAME_LOBBY));
		mapGames.Add(GAME_POKDENG, GameItemModel.create(GAME_POKDENG, SCENE_GAME_POKDENG, SCENE_GAME_LOBBY));
		mapGames.Add(GAME_SAMGONG, GameItemModel.create(GAME_SAMGONG, SCENE_GAME_SAMGONG, SCENE_GAME_LOBBY));
	}

	public bool IsShowChangeName { get; set; }

	public bool IsNewBuddyNotice { get; set; }

	public bool HasSound { get; set; }

	public bool IsPurchaseInProgress { get; set; }

	public void SetPreviousScene(string sceneName)
	{
		if (_sceneStack != null)
		{
			_sceneStack.Push(sceneName);
		}
	}

	/// <summary>
	/// Returns the most recently pushed scene and removes it, or an empty string when the stack is
	/// empty. For example, pushing LobbyScene then SafeScene returns SafeScene first, then
	/// LobbyScene.
	/// </summary>
	public string GetPreviousScene()
	{
		string result = string.Empty;

		if (_sceneStack.Count > 0)
		{
			result = _sceneStack.Peek();
			_sceneStack.Pop();
		}

		return result;
	}

	/// <summary>
	/// Leaves mapGames, _mapConfigBM, ListBannerConfig, GameAutoJrConfig and the flags other than
	/// IsPurchaseInProgress untouched.
	/// </summary>
	public void ResetLocalData()
	{
		this._sceneStack.Clear();
		this._games.Clear();
		this._topVipItems.Clear();
		this._mapBomMauInfos.Clear();

		UserProfile = null;
		UserConfig = null;
		GameHighlightConfig = null;
		IsPurchaseInProgress = false;


	}

	public bool IsHasUserInfo() {
		return UserConfig != null && UserProfile != null;
	}

	public bool IsGameHighlight(string gameName) {
		// With no config, or with a game name outside the seven, the game counts as highlighted.
		if (GameHighlightConfig != null) {
			switch (gameName) {
				case GAME_HILO:
					return GameHighlightConfig.game_hilo;
				case GAME_9K:
					return GameHighlightConfig.game_9k;
				case GAME_9K2:
					return GameHighlightConfig.game_9k2;
				case GAME_BAUCUA:
					return GameHighlightConfig.game_baucua;
				case GAME_SHANKOEMEE:
					return GameHighlightConfig.game_shankoemee;
				case GAME_POKDENG:
					return GameHighlightConfig.game_pokdeng;
				case GAME_SAMGONG:
					return GameHighlightConfig.game_samgong;
				default:
					return true;
			}
		}
		return true;
	}

	public bool IsGameAutoJr(string gameName) {
		// Unlike IsGameHighlight, a missing config or an unknown game name yields false.
		if (GameAutoJrConfig != null) {
			switch (gameName) {
				case GAME_HILO:
					return GameAutoJrConfig.game_hilo;
				case GAME_9K:
					return GameAutoJrConfig.game_9k;
				case GAME_9K2:
					return GameAutoJrConfig.game_9k2;
				case GAME_BAUCUA:
					return GameAutoJrConfig.game_baucua;
				case GAME_SHANKOEMEE:
					return GameAutoJrConfig.game_shankoemee;
				case GAME_POKDENG:
					return GameAutoJrConfig.game_pokdeng;
				case GAME_SAMGONG:
					return GameAutoJrConfig.game_samgong;
				default:
					return false;
			}
		}
		return false;
	}
}
