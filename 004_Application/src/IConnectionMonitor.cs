/// <summary>
/// Reports connection state and changes; Reconnect's attempts argument defaults to 5.
/// </summary>
public interface IConnectionMonitor
{
    event EventHandler<StatusChangedEventArgs> ConnectionChanged;
    bool IsConnected { get; }
    void Reconnect(int attempts = 5);
    void Disconnect();
}
