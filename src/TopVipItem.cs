/*
 * Serializable entry of LobbyManager's TopVipItems list, carrying name, chip count and avatar.
 */
using System;
using UnityEngine;

[Serializable]
public class TopVipItem
{
	public int top;
	public string playerName;
	public int chip;
	public string avatar;
}
