using System.Collections.Generic;

/// <summary>
/// The language table the server sent, by key. IsInitialized is set once it has arrived.
/// </summary>
public static class TextLanguageManager
{
	public static bool IsInitialized { get; set; }

	public static Dictionary<string, string> MapText { get; } = new Dictionary<string, string>();
}
