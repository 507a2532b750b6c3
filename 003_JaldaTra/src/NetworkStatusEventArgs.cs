namespace JaldaTra;

public sealed class NetworkStatusEventArgs(bool isConnected) : EventArgs
{
	public bool IsConnected => isConnected;
}
