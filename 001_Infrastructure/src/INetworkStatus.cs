using System.Net.NetworkInformation;

/// <summary>
/// Reports whether a network is available and lists the machine's network interfaces.
/// </summary>
public interface INetworkStatus
{
    bool IsNetworkAvailable();
    NetworkInterface[] GetNetworkInterfaces();
}
