using System;

/// <summary>
/// Abstracts a disposable device connection that can be opened, closed and queried.
/// </summary>
public interface IDeviceConnection : IDisposable
{
    bool IsOpen();
    void Open();
    void Close();
}
