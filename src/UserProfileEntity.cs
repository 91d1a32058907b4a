using System;

/// <summary>
/// The player's profile as the server sends it.
/// </summary>
[Serializable]
public class UserProfileEntity
{
}
