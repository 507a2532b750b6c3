namespace JaldaTra.Application.Programming;

/// <summary>
/// Keeps the connected devices' busy state refreshed while a dialog that reads them is open.
/// </summary>
public interface IDeviceBusyService
{
    bool AutoRefreshEnabled { get; set; }
}
