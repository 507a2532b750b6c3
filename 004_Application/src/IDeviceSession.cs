using JaldaTra.Shared;

/// <summary>
/// Sessions are IDisposable, so whoever creates one must dispose it.
/// </summary>
public interface IDeviceSession : IDisposable
{
    event EventHandler<DeviceStateEventArgs>? StateChanged;

    event EventHandler? Connected;

    event EventHandler? Disconnected;

    event EventHandler<DeviceStateEventArgs>? ProgrammingStateChanged;

    event EventHandler? Synchronized;

    string SerialNumber { get; }

    int SoftwareVersion { get; }

    string Model { get; }

    string FirmwareName { get; }

    string PortName { get; }

    int HardwareVersion { get; }

    string Description { get; }

    bool IsOpen { get; }

    bool IsPrepared { get; }

    void RegisterDevice(Guid deviceId, string name);

    /// <summary>
    /// The timeout is a bare int, and this contract does not fix its unit.
    /// </summary>
    void SetTimeout(int timeout);

    Task ConnectAsync();

    ILabeled CreateLabel(string name, string text, int index);

    void SetRetryCount(int retryCount);

    DeviceState GetDeviceState();

    bool IsConnected();

    bool IsReady();

    bool IsBusy();

    Task SynchronizeAsync();

    Task DisconnectAsync();

    // What KeyRegistrationJob reads to register a programming key: the number, hardware and
    // software version of the programming key itself, then of the device held to it, and that
    // device's label (ProgrammingKeyViewModel's members).
    int GetConnectedKeyId();

    string GetKeySerial();

    string GetDeviceIdText();

    string GetNextIdText();

    string GetProgrammingKeyName();

    int GetKeyIdOrDefault();

    string GetKeyLabel();
}
