using Sfs2X;
using Sfs2X.Entities.Variables;

/// <summary>
/// Process-wide connection to the game server, created on first access to Instance. sfs stays null
/// until the client has logged in.
/// </summary>
public class ServerConnection
{
	private static ServerConnection m_sInstance;

	public SmartFox sfs;

	public static ServerConnection Instance
	{
		get
		{
			if (m_sInstance == null)
			{
				m_sInstance = new ServerConnection();
			}

			return m_sInstance;
		}
	}

	/// <summary>
	/// The user's avatar-type variable, or -1 without a connection or that variable.
	/// </summary>
	public int GetAvatarType()
	{
		if (sfs != null && sfs.MySelf != null)
		{
			Variable avatarType = sfs.MySelf.GetVariable(UserDef.USER_AVATAR_TYPE_VARIABLE);
			if (avatarType != null)
			{
				return avatarType.GetIntValue();
			}
		}

		return -1;
	}

	public bool IsFreeChangeName()
	{
		return LobbyManager.Instance.IsShowChangeName;
	}
}
