namespace JaldaTra.Shared.OnlineDevices;

/// <summary>
/// Online device status Online or Offline, with Unknown at 2.
/// </summary>
public enum OnlineDeviceStatus
{
    Online  = 0,
    Offline = 1,

    Unknown = 2
}
