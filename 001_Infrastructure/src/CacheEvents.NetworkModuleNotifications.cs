using System;
using JaldaTra.Application.Programming;
using JaldaTra.Shared.Keys;
using JaldaTra.Shared.Locks;

internal partial class CacheEvents : IClientEvents
{
    public void AddRefreshed(EventHandler value)
    {
        EventHandler eventHandler = this.refreshed;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
            eventHandler = System.Threading.Interlocked.CompareExchange(ref this.refreshed, value2, eventHandler2);
        }
        while ((object)eventHandler != eventHandler2);
    }

    public void RemoveRefreshed(EventHandler value)
    {
        EventHandler eventHandler = this.refreshed;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
            eventHandler = System.Threading.Interlocked.CompareExchange(ref this.refreshed, value2, eventHandler2);
        }
        while ((object)eventHandler != eventHandler2);
    }

    public void AddKeyChanged(EventHandler<LogLevel> value)
    {
        EventHandler<LogLevel> eventHandler = this.itemUpdated;
        EventHandler<LogLevel> eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler<LogLevel> value2 = (EventHandler<LogLevel>)Delegate.Combine(eventHandler2, value);
            eventHandler = System.Threading.Interlocked.CompareExchange(ref this.itemUpdated, value2, eventHandler2);
        }
        while ((object)eventHandler != eventHandler2);
    }

    public void RemoveKeyChanged(EventHandler<LogLevel> value)
    {
        EventHandler<LogLevel> eventHandler = this.itemUpdated;
        EventHandler<LogLevel> eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler<LogLevel> value2 = (EventHandler<LogLevel>)Delegate.Remove(eventHandler2, value);
            eventHandler = System.Threading.Interlocked.CompareExchange(ref this.itemUpdated, value2, eventHandler2);
        }
        while ((object)eventHandler != eventHandler2);
    }

    public void AddKeyTypeChanged(EventHandler<KeyType> value)
    {
        EventHandler<KeyType> eventHandler = this.keyTypeChanged;
        EventHandler<KeyType> eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler<KeyType> value2 = (EventHandler<KeyType>)Delegate.Combine(eventHandler2, value);
            eventHandler = System.Threading.Interlocked.CompareExchange(ref this.keyTypeChanged, value2, eventHandler2);
        }
        while ((object)eventHandler != eventHandler2);
    }

    public void RaiseStarted()
    {
        this.Opened?.Invoke(this, EventArgs.Empty);
    }

    public void RaiseStopped()
    {
        this.Started?.Invoke(this, EventArgs.Empty);
    }

    public void NotifyProgrammingRetry(bool isRetry, LockRequest status)
    {
        if (!isRetry)
        {
            RaiseStateChanged(status);
            return;
        }
        string name = LockNameMapper.MapPlacementCodeAndNameToString(status.Label, status.LockName);
        ProgrammingRetryReason programmingRetryReason;
        string details;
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
        RaiseNotified(new ProgrammingRetryLoopEventArgs(programmingRetryReason, details));
    }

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
            string details = withoutLocks ? null : context.Title;
            RaiseNotified(new ProgrammingRetryLoopEventArgs(programmingRetryReason, details));
            return;
        }
        if (withoutLocks)
        {
            OnKeyPressed(context.Kind);
            return;
        }
        OnKeyAdded(context.Title ?? string.Empty, context.Kind);
    }

    public void RaiseStateChanged(LockRequest status)
    {
        this.Progressed?.Invoke(this, status);
    }

    public void RaiseProgressChanged(LockRequest status)
    {
        this.Completed2?.Invoke(this, status);
    }

    public void RaiseCompleted()
    {
        this.Stopped?.Invoke(this, EventArgs.Empty);
    }

    public void RaiseMessageReceived2(string message)
    {
        this.messageReceived?.Invoke(this, message);
    }

    public void RaiseFaulted(LockRequest status)
    {
        this.faulted?.Invoke(this, status);
    }

    public void RaiseFailed(LockRequest status)
    {
        this.failed?.Invoke(this, status);
    }

    public void RaiseReset()
    {
        this.closed?.Invoke(this, EventArgs.Empty);
    }

    public void RaiseItemLocked(ConnectionState status)
    {
        this.dataLoaded?.Invoke(this, status);
    }

    public void RaiseItemUnlocked(DeviceExpectation status)
    {
        this.errorRaised?.Invoke(this, status);
    }

    public void RaiseRetrying(LockRequest status)
    {
        this.itemRemoved?.Invoke(this, status);
    }

    public void RaiseIdle()
    {
        this.idle?.Invoke(this, EventArgs.Empty);
    }

    public void RaiseRefreshed()
    {
        this.refreshed?.Invoke(this, EventArgs.Empty);
    }

    public void RaiseKeyChanged(object sender, LogLevel e)
    {
        this.itemUpdated?.Invoke(sender, e);
    }
}
