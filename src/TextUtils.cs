/// <summary>
/// Formats numbers and names for labels.
/// </summary>
public static class TextUtils
{
	private static readonly string[] SUFFIXES = { "K", "M", "B" };

	/// <summary>
	/// Below 1000 the plain number. Else K, M or B with at most one decimal, cut rather than rounded,
	/// so 1500 gives "1.5K" and 1000 gives "1K".
	/// </summary>
	public static string AbbreviateNumber(long number)
	{
		if (number < 1000)
		{
			return number.ToString();
		}

		int index = 0;
		long unit = 1000;
		while (index < SUFFIXES.Length - 1 && number / unit >= 1000)
		{
			unit *= 1000;
			index++;
		}

		long tenths = number / (unit / 10);
		string result = (tenths / 10).ToString();
		if (tenths % 10 != 0)
		{
			result += "." + (tenths % 10);
		}

		return result + SUFFIXES[index];
	}

	/// <summary>
	/// A name longer than maxLength is cut to maxLength characters followed by "...".
	/// </summary>
	public static string FormatName(string name, int maxLength)
	{
		if (name.Length > maxLength)
		{
			return name.Substring(0, maxLength) + "...";
		}

		return name;
	}
}
