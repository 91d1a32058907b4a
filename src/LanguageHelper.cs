/// <summary>
/// Looks up texts in the language table, with a fallback for keys it does not hold.
/// </summary>
public static class LanguageHelper
{
	public const string ENTER_TABLE_ID = "ENTER_TABLE_ID";
	public const string ENTER_NAME = "ENTER_NAME";
	public const string ONE_FREE_TIME_EDIT_NAME = "ONE_FREE_TIME_EDIT_NAME";
	public const string NOTICE = "NOTICE";
	public const string PLEASE_ENTER_NEW_NAME = "PLEASE_ENTER_NEW_NAME";

	/// <summary>
	/// defaultText while the table has not arrived, or holds no text for key.
	/// </summary>
	public static string GetText(string key, string defaultText)
	{
		string text;

		if (TextLanguageManager.IsInitialized && TextLanguageManager.MapText.TryGetValue(key, out text) && !string.IsNullOrEmpty(text))
		{
			return text;
		}

		return defaultText;
	}
}
