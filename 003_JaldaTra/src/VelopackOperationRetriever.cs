namespace JaldaTra;

/// <summary>
/// Stand-in: MainWindow calls Retrieve after the update check, but nothing in the program says
/// which Velopack operation it fetches; the update check itself runs through IUpdateProvider.
/// </summary>
public sealed class VelopackOperationRetriever : IVelopackOperationRetriever
{
	public void Retrieve()
	{
	}
}
