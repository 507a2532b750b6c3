using System.Net.NetworkInformation;

namespace JaldaTra;

/// <summary>
/// Reports the network state from the system's availability changes.
/// </summary>
public sealed class AppNetworkStatusManager : IAppNetworkStatusManager, IDisposable
{
	private readonly INetworkStatus networkStatus;

	public AppNetworkStatusManager(INetworkStatus networkStatus)
	{
		this.networkStatus = networkStatus;
		NetworkChange.NetworkAvailabilityChanged += this.OnNetworkAvailabilityChanged;
	}

	public event EventHandler<NetworkStatusEventArgs>? NetworkStatusChanged;

	public bool IsNetworkConnected => this.networkStatus.IsNetworkAvailable();

	private void OnNetworkAvailabilityChanged(object? sender, NetworkAvailabilityEventArgs e)
	{
		NetworkStatusChanged?.Invoke(this, new NetworkStatusEventArgs(e.IsAvailable));
	}

	public void Dispose()
	{
		NetworkChange.NetworkAvailabilityChanged -= this.OnNetworkAvailabilityChanged;
	}
}
