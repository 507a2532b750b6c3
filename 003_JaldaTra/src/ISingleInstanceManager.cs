namespace JaldaTra;

/// <summary>
/// Tells App.Main whether this process is the first running copy; a later copy hands its launch
/// link to the first one and exits.
/// </summary>
public interface ISingleInstanceManager : IDisposable
{
	bool IsFirstInstance();
}
