/// <summary>
/// Holds network addressing strings, empty by default, with flags choosing DHCP and wireless
/// networking.
/// </summary>
public class NetworkSettings
{
    public string DefaultGateway { get; set; } = string.Empty;
    public string NetworkMask { get; set; } = string.Empty;
    public string StaticIpAddress { get; set; } = string.Empty;
    public bool UseDhcp { get; set; }
    public bool UseWirelessNetwork { get; set; }
}
