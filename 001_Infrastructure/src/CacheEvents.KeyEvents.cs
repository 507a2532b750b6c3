using System;
using JaldaTra.Shared.Keys;

/// <summary>
/// Exposes the change notifications of the key cache.
/// </summary>
internal partial class CacheEvents : IClientEvents
{
    /// <summary>
    /// Raised when the key type changes.
    /// </summary>
    public event EventHandler<KeyType>? KeyConnectionStateChanged;

    /// <summary>
    /// Raised when a key is added.
    /// </summary>
    public event EventHandler<(string, KeyType)>? KeyDetected;

    /// <summary>
    /// Raised when a key is updated.
    /// </summary>
    public event EventHandler<(string, KeyType)>? KeyConnected;

    /// <summary>
    /// Raised when a key is removed.
    /// </summary>
    public event EventHandler<(string, KeyType)>? KeyDetectionLost;

    /// <summary>
    /// Raised when a key is locked.
    /// </summary>
    public event EventHandler<(string, KeyType)>? KeyConnectionLost;

    /// <summary>
    /// Raised when a key is released.
    /// </summary>
    public event EventHandler<(string, KeyType)>? KeyReplaced;

    /// <summary>
    /// Raised when a key status report is available.
    /// </summary>
    public event EventHandler<DeviceExpectation>? UnexpectedKeyConnected;

    /// <summary>
    /// Raised when progress changes, given as a pair of counts.
    /// </summary>
    public event EventHandler<(int, int)>? KeyPackageTransferred;
}
