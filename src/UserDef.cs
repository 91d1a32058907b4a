/// <summary>
/// Names of the user variables the server sets.
/// </summary>
public class UserDef
{
	public const string USER_AVATAR_TYPE_VARIABLE = "avatar_type";
}
