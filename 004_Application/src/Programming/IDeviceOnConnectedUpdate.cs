namespace JaldaTra.Application.Programming;

/// <summary>
/// Brings a lock or key up to date as soon as it connects to the programming key; the top bar
/// turns it off when the user leaves the main view.
/// </summary>
public interface IDeviceOnConnectedUpdate
{
    void TurnOff();
}
