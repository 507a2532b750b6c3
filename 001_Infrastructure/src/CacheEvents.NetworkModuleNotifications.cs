/*
 * Lets clients subscribe to notifications about network module programming, online devices, locks
 * and keys, and raises those notifications. The Add and Remove methods update the delegate fields
 * with a lock-free compare-and-swap loop, so concurrent subscribers do not overwrite each other.
 * Most Raise methods call the current delegate only if it is non-null and pass this as sender. The
 * Notify methods turn a retry flag plus a lock request or key record into one of two things: a
 * retry-loop event with a reason and details text, or an ordinary connected, detected or
 * state-changed event.
 */
using System;
using JaldaTra.Application.Programming;
using JaldaTra.Shared.Keys;
using JaldaTra.Shared.Locks;

internal partial class CacheEvents : IClientEvents
{
    /// <summary>
    /// Adds value without taking a lock. The loop reads the field, builds a combined delegate, and
    /// stores it only if the field still holds the delegate it read. If another thread changed the
    /// field in the meantime, CompareExchange returns the newer delegate and the loop tries again
    /// with it. Delegates are immutable, so a failed attempt leaves nothing behind.
    /// </summary>
    public void AddOnlineDeviceCompleted(EventHandler value)
    {
        EventHandler eventHandler = this.onlineDeviceCompleted;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
            eventHandler = System.Threading.Interlocked.CompareExchange(ref this.onlineDeviceCompleted, value2, eventHandler2);
        }
        while ((object)eventHandler != eventHandler2);
    }

    /// <summary>
    /// Uses the same compare-and-swap loop as the add path, with Delegate.Remove instead. Removing
    /// a handler that was never added leaves the list unchanged. Removing the only handler sets the
    /// field to null.
    /// </summary>
    public void RemoveOnlineDeviceCompleted(EventHandler value)
    {
        EventHandler eventHandler = this.onlineDeviceCompleted;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
            eventHandler = System.Threading.Interlocked.CompareExchange(ref this.onlineDeviceCompleted, value2, eventHandler2);
        }
        while ((object)eventHandler != eventHandler2);
    }

    /// <summary>
    /// Uses the same loop for progress handlers; only the field and the handler type differ.
    /// </summary>
    public void AddNetworkModuleProgressReported(EventHandler<LogLevel> value)
    {
        EventHandler<LogLevel> eventHandler = this.networkModuleProgressReported;
        EventHandler<LogLevel> eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler<LogLevel> value2 = (EventHandler<LogLevel>)Delegate.Combine(eventHandler2, value);
            eventHandler = System.Threading.Interlocked.CompareExchange(ref this.networkModuleProgressReported, value2, eventHandler2);
        }
        while ((object)eventHandler != eventHandler2);
    }

    public void RemoveNetworkModuleProgressReported(EventHandler<LogLevel> value)
    {
        EventHandler<LogLevel> eventHandler = this.networkModuleProgressReported;
        EventHandler<LogLevel> eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler<LogLevel> value2 = (EventHandler<LogLevel>)Delegate.Remove(eventHandler2, value);
            eventHandler = System.Threading.Interlocked.CompareExchange(ref this.networkModuleProgressReported, value2, eventHandler2);
        }
        while ((object)eventHandler != eventHandler2);
    }

    /// <summary>
    /// Stores the handler in the KeyConnectionStateChanged field, using the same compare-and-swap
    /// loop.
    /// </summary>
    public void AddKeyTypeChanged(EventHandler<KeyType> value)
    {
        EventHandler<KeyType> eventHandler = this.KeyConnectionStateChanged;
        EventHandler<KeyType> eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler<KeyType> value2 = (EventHandler<KeyType>)Delegate.Combine(eventHandler2, value);
            eventHandler = System.Threading.Interlocked.CompareExchange(ref this.KeyConnectionStateChanged, value2, eventHandler2);
        }
        while ((object)eventHandler != eventHandler2);
    }

    public void RaiseNetworkModuleProgrammingStarted()
    {
        // The null-conditional call reads the field once. A handler removed on another thread
        // between the check and the call therefore cannot cause a null reference.
        this.networkModuleProgrammingStarted?.Invoke(this, EventArgs.Empty);
    }

    public void RaiseNetworkModuleProgrammingFinished()
    {
        this.networkModuleProgrammingFinished?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// When isRetry is false, the request is reported only as a plain connection. Otherwise the
    /// lock's label and name are mapped into one display name and a retry-loop event is raised with
    /// a reason and details.
    /// </summary>
    public void NotifyProgrammingRetry(bool isRetry, LockRequest status)
    {
        if (!isRetry)
        {
            RaiseNetworkModuleConnected(status);
            return;
        }
        string name = LockNameMapper.MapPlacementCodeAndNameToString(status.Label, status.LockName);
        ProgrammingRetryReason programmingRetryReason;
        string details;
        // Uses == against string.Empty, so a null Reference is not treated as empty and falls to
        // the LockDisconnected branch. That branch also appends the reference to the details.
        if (status.Reference == string.Empty)
        {
            programmingRetryReason = ProgrammingRetryReason.EmptyLockDisconnected;
            details = name + "YBQ4DBV8WTSART9J042HPLJ20KYVEKA3JWOACIVAO914G73PTRJ2X9H2S4M8HV" + status.Status + "YBQ4DBV8WTSART9J042HPLJ20KYVEKA3JWOACIVAO914G73PTRJ2X9H2S4M8HV";
        }
        else
        {
            programmingRetryReason = ProgrammingRetryReason.LockDisconnected;
            details = $"{name}YBQ4DBV8WTSART9J042HPLJ20KYVEKA3JWOACIVAO914G73PTRJ2X9H2S4M8HV{status.Status}YBQ4DBV8WTSART9J042HPLJ20KYVEKA3JWOACIVAO914G73PTRJ2X9H2S4M8HV{status.Reference}YBQ4DBV8WTSART9J042HPLJ20KYVEKA3JWOACIVAO914G73PTRJ2X9H2S4M8HV";
        }
        RaiseRetryLoopDetected(new ProgrammingRetryLoopEventArgs(programmingRetryReason, details));
    }

    /// <summary>
    /// For a retry, the key kind chooses the reason: KeyFob or K5Key, each with an Empty variant
    /// when withoutLocks is true. Any other kind throws ArgumentOutOfRangeException. Without a
    /// retry, withoutLocks raises a connection-state change for the kind; otherwise a key-detected
    /// event carries the title.
    /// </summary>
    public void NotifyKeyRetry(bool isRetry, KeyRecord context, bool withoutLocks)
    {
        if (isRetry)
        {
            KeyType keyType = context.Kind;
            ProgrammingRetryReason programmingRetryReason;
            if (keyType == KeyType.KeyFob)
            {
                programmingRetryReason = withoutLocks ? ProgrammingRetryReason.EmptyKeyFobDisconnected : ProgrammingRetryReason.KeyFobDisconnected;
            }
            else if (keyType == KeyType.K5Key)
            {
                programmingRetryReason = withoutLocks ? ProgrammingRetryReason.EmptyK5KeyDisconnected : ProgrammingRetryReason.K5KeyDisconnected;
            }
            else
            {
                throw new ArgumentOutOfRangeException("YBQ4DBV8WTSART9J042HPLJ20KYVEKA3JWOACIVAO914G73PTRJ2X9H2S4M8HV", $"YBQ4DBV8WTSART9J042HPLJ20KYVEKA3JWOACIVAO914G73PTRJ2X9H2S4M8HV{context.Kind}");
            }
            // The details carry the key title only when the key has locks; the empty variants send
            // null.
            string details = withoutLocks ? null : context.Title;
            RaiseRetryLoopDetected(new ProgrammingRetryLoopEventArgs(programmingRetryReason, details));
            return;
        }
        if (withoutLocks)
        {
            RaiseKeyConnectionStateChanged(context.Kind);
            return;
        }
        // A null Title is passed as an empty string, so key-detected handlers always receive a
        // non-null name.
        RaiseKeyDetected(context.Title ?? string.Empty, context.Kind);
    }

    public void RaiseNetworkModuleConnected(LockRequest status)
    {
        this.networkModuleConnected?.Invoke(this, status);
    }

    public void RaiseNetworkModuleReplaced(LockRequest status)
    {
        this.networkModuleReplaced?.Invoke(this, status);
    }

    public void RaiseNetworkModuleTasksCompleted()
    {
        this.networkModuleTasksCompleted?.Invoke(this, EventArgs.Empty);
    }

    public void RaiseNetworkModuleInformationFailed(string message)
    {
        this.networkModuleInformationFailed?.Invoke(this, message);
    }

    public void RaiseNetworkModuleDisconnected(LockRequest status)
    {
        this.networkModuleDisconnected?.Invoke(this, status);
    }

    public void RaiseLockRequested(LockRequest status)
    {
        this.lockRequested?.Invoke(this, status);
    }

    public void RaiseOnlineDeviceProgrammingFinished()
    {
        this.onlineDeviceProgrammingFinished?.Invoke(this, EventArgs.Empty);
    }

    public void RaiseConnectionStateChanged(ConnectionState status)
    {
        this.connectionStateChanged?.Invoke(this, status);
    }

    public void RaiseUnexpectedDeviceConnected(DeviceExpectation status)
    {
        this.unexpectedDeviceConnected?.Invoke(this, status);
    }

    public void RaiseNetworkModuleChanged(LockRequest status)
    {
        this.networkModuleChanged?.Invoke(this, status);
    }

    public void RaiseOnlineDeviceProgrammingStarted()
    {
        this.onlineDeviceProgrammingStarted?.Invoke(this, EventArgs.Empty);
    }

    public void RaiseOnlineDeviceCompleted()
    {
        this.onlineDeviceCompleted?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Unlike the other raise methods, this forwards the caller's sender instead of this. Handlers
    /// therefore see the original source of the progress report.
    /// </summary>
    public void RaiseNetworkModuleProgressReported(object sender, LogLevel e)
    {
        this.networkModuleProgressReported?.Invoke(sender, e);
    }
}
