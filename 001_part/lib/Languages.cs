/// <summary>
/// The one system-language table: the language of each number, shared by the parameter file's
/// per-language keys, the chunk languages and the trophy pack's texts.
/// </summary>
public static class Languages
{
	private static readonly string[] names = {
		"Japanese", "English (United States)", "French (France)", "Spanish (Spain)", "German",
		"Italian", "Dutch", "Portuguese (Portugal)", "Russian", "Korean",
		"Chinese (Traditional)", "Chinese (Simplified)", "Finnish", "Swedish", "Danish",
		"Norwegian", "Polish", "Portuguese (Brazil)", "English (United Kingdom)", "Turkish",
		"Spanish (Latin America)", "Arabic", "French (Canada)", "Czech", "Hungarian",
		"Greek", "Romanian", "Thai", "Vietnamese", "Indonesian",
	};

	public static int Count { get { return names.Length; } }

	public static bool IsAvailable(int lang)
	{
		return lang >= 0 && lang < names.Length;
	}

	public static string Name(int lang)
	{
		return IsAvailable(lang) ? names[lang] : null;
	}
}
