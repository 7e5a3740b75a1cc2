/// <summary>The build dialog's name for the one message lookup.</summary>
public static class MyResource
{
	public static string GetString(uint id)
	{
		return NativeMethods.LoadResourceString(id);
	}
}
