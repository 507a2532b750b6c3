namespace JaldaTra;

/// <summary>
/// Stand-in: App.OnExit closes this cache, but nothing in the program fills it, so there is
/// nothing to close.
/// </summary>
public static class Cache
{
	public static void Close()
	{
	}
}
