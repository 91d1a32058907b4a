/// <summary>
/// Fixed English texts, used where the language table has none.
/// </summary>
public static class TextDefined
{
	public const string TEXT_LABEL_NOTE_CHANGE_NAME_FREE = "You can change your name once for free.";
	public const string TEXT_LABEL_NOTE_CHANGE_NAME_GOLD = "Changing your name costs gold.";
	public const string TEXT_MSG_ENTER_NAME = "Please enter a new name.";
	public const string TITLE_PROFILE = "Profile";
}
