using System;

/// <summary>
/// The player's settings as the server sends them.
/// </summary>
[Serializable]
public class UserConfigEntity
{
}
