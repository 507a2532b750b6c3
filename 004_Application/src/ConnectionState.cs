/// <summary>
/// Why a connected device can't be used as it is: its type is not supported, or its firmware is
/// older than the version it needs. Null where the device is fine. Used by IClientEvents,
/// ILockDeviceSession and DeviceLockEventArgs; the device session (001's LockBridge) fills it in.
/// </summary>
public sealed class ConnectionState
{
    public bool IsUnsupported { get; set; }

    public bool IsOutdated { get; set; }

    public int CurrentVersion { get; set; }

    public int RequiredVersion { get; set; }
}
