/*
 * Serializable record tying a game id to its play scene and lobby scene; create fills all three
 * fields.
 */
using System;
using UnityEngine;

[Serializable]
public class GameItemModel
{
	public string gameId;
	public string gameSceneName;
	public string gameLobbySceneName;

	public static GameItemModel create(string gameId, string gameSceneName, string gameLobbySceneName)
	{
		GameItemModel result = new GameItemModel();

		result.gameId = gameId;
		result.gameSceneName = gameSceneName;
		result.gameLobbySceneName = gameLobbySceneName;

		return result;
	}
}
