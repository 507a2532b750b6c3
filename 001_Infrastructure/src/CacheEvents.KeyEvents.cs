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
    public event EventHandler<KeyType>? keyTypeChanged;

    /// <summary>
    /// Raised when a key is added.
    /// </summary>
    public event EventHandler<(string, KeyType)>? KeyAdded;

    /// <summary>
    /// Raised when a key is updated.
    /// </summary>
    public event EventHandler<(string, KeyType)>? KeyUpdated;

    /// <summary>
    /// Raised when a key is removed.
    /// </summary>
    public event EventHandler<(string, KeyType)>? KeyRemoved;

    /// <summary>
    /// Raised when a key is locked.
    /// </summary>
    public event EventHandler<(string, KeyType)>? KeyLocked;

    /// <summary>
    /// Raised when a key is released.
    /// </summary>
    public event EventHandler<(string, KeyType)>? KeyReleased;

    /// <summary>
    /// Raised when a key status report is available.
    /// </summary>
    public event EventHandler<DeviceExpectation>? Notified;

    /// <summary>
    /// Raised when progress changes, given as a pair of counts.
    /// </summary>
    public event EventHandler<(int, int)>? ProgressChanged;
}
