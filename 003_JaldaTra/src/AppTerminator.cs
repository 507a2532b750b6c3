namespace JaldaTra;

/// <summary>
/// Stand-in: MainWindow resets it after each sign-in, but nothing in the program says what it
/// would end, so Reset has nothing to do.
/// </summary>
public sealed class AppTerminator : IAppTerminator
{
	public void Reset()
	{
	}
}
