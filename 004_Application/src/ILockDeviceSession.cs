/*
 * A disposable session with a lock device. It opens, connects and closes, sends commands and reads
 * responses as strings, and builds device keys from PacketData. Events report session start,
 * messages, device events, changes of connected device type, and closing, alongside counters for
 * attempts, errors and the timeout.
 */
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;

public interface ILockDeviceSession : IDisposable
{
    event EventHandler<DeviceLockEventArgs> DeviceEvent;
    event EventHandler SessionStarted;
    event EventHandler<string> SessionMessage;
    event EventHandler SessionClosed;
    event EventHandler<ConnectedDeviceType> ConnectedDeviceChanged;
    int AttemptCount { get; }
    int ErrorCount { get; }
    int TimeoutSeconds { get; }
    bool IsAuthenticated { get; }
    DeviceType GetDeviceType();
    string BuildDeviceKey(PacketData placement, DeviceType deviceType);
    string GetSessionId();
    bool TryOpenSession(bool retry = true);
    bool IsDeviceTypeSupported(DeviceType deviceType);
    bool CanConnectDevice(DeviceType deviceType);
    bool IsBusy();
    bool TryGetAuthResult(out ConnectionState state);
    Task<string> SendCommand(string command);
    void Connect();
    void Close();
    Task<string> ReadResponse();
}
