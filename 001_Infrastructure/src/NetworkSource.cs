/// <summary>
/// Reports network availability and lists network interfaces by passing both calls straight to the
/// platform's NetworkInterface class.
/// </summary>
public class NetworkSource : INetworkStatus
{
    public bool IsNetworkAvailable()
    {
        return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();
    }

    public System.Net.NetworkInformation.NetworkInterface[] GetNetworkInterfaces()
    {
        return System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
    }
}
