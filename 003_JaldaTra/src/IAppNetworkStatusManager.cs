namespace JaldaTra;

/// <summary>
/// Whether the network is up, and a notice each time that changes.
/// </summary>
public interface IAppNetworkStatusManager
{
	event EventHandler<NetworkStatusEventArgs>? NetworkStatusChanged;

	bool IsNetworkConnected { get; }
}
