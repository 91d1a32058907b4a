using System;

/// <summary>
/// Which games join a room by themselves, as the server sends it.
/// </summary>
[Serializable]
public class GameAutoJRConfigEntity
{
	public bool game_hilo;
	public bool game_9k;
	public bool game_9k2;
	public bool game_baucua;
	public bool game_shankoemee;
	public bool game_pokdeng;
	public bool game_samgong;
}
