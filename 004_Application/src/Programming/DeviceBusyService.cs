namespace JaldaTra.Application.Programming;

/// <summary>
/// Holds whether the connected devices' busy state is kept refreshed; the audit-trail dialog
/// turns it on while it reads a device and off when it closes.
/// </summary>
public class DeviceBusyService : IDeviceBusyService
{
    public bool AutoRefreshEnabled { get; set; }
}
