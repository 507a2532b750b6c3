namespace JaldaTra.Shared.OnlineDevices;

/// <summary>
/// Online device kinds Reader, NetworkModule and OnlineModule, with Unknown at 3.
/// </summary>
public enum OnlineDeviceType
{
    Reader        = 0,
    NetworkModule = 1,
    OnlineModule  = 2,

    Unknown = 3
}
