/// <summary>
/// The state of the link to a connected device, as the device session and the programming events
/// report it. Written for the first commit's callers (IClientEvents, IDeviceSession2,
/// DeviceLockEventArgs), which use it but did not declare it.
/// </summary>
public enum ConnectionState
{
    Disconnected,
    Connecting,
    Connected
}
