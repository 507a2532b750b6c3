/*
 * Carries a connected device's state, its optional device type and its key connection parameters
 * to event handlers, each held in a private field behind a get/set pair. The constructor sets only
 * the parameters, so state keeps its default value until SetDeviceState is called.
 */
using JaldaTra.Application.Keys;
using JaldaTra.Shared;

public sealed class DeviceConnectedEventArgs : EventArgs
{
    private DeviceState m_state;
    /// <summary>
    /// Stays null until SetConnectedDeviceType is called, so readers must handle a missing type.
    /// </summary>
    private ConnectedDeviceType? m_connectedDeviceType;
    private KeyConnectionParameters m_keyConnectionParameters;

    public DeviceConnectedEventArgs(KeyConnectionParameters parameters)
    {
        SetConnectionParameters(parameters);
    }

    public DeviceState GetDeviceState() => m_state;

    public void SetDeviceState(DeviceState value) => m_state = value;

    public ConnectedDeviceType? GetConnectedDeviceType() => m_connectedDeviceType;

    public void SetConnectedDeviceType(ConnectedDeviceType? value) => m_connectedDeviceType = value;

    public KeyConnectionParameters GetConnectionParameters() => m_keyConnectionParameters;

    public void SetConnectionParameters(KeyConnectionParameters value) => m_keyConnectionParameters = value;
}
