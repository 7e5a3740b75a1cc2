/// <summary>The native layer's tables and settings, under the names the dialogs call.</summary>
public static unsafe class Module1
{
	/// <summary>The most chunks a project can have.</summary>
	public const int MaxChunks = 1000;

	/// <summary>Limits of the model: 2 gives the 64-bit words a chunk bitmap needs.</summary>
	public static int GetMaxValue(int kind)
	{
		return kind == 2 ? (MaxChunks + 63) / 64 : 0;
	}

	public static UserSettings* GetUserSettings() { return NativeMethods.GetSettings(); }
	public static int GetProxyMode(UserSettings* s) { return s->ProxyMode; }
	public static char* GetProxyAddress(UserSettings* s) { return s->ProxyAddress; }
	public static int GetProxyPort(UserSettings* s) { return s->ProxyPort; }
	public static bool GetFileCompressionReminder(UserSettings* s) { return s->FileCompressionReminder; }
}

/// <summary>Row operations of the owner-drawn item lists.</summary>
public static class Globals
{
	public static void ReplaceItem(ItemCollection items, TreeItem item, int index)
	{
		items.RemoveAt(index);
		items.Insert(index, item);
	}

	public static void RemoveItem(ItemCollection items, TreeItem item, int index)
	{
		items.RemoveAt(index);
	}
}
