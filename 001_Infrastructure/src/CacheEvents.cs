using System;
using System.Threading;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Shared.Keys;

internal partial class CacheEvents : IClientEvents
{
    /// <summary>
    /// Null means no subscribers. These lists are only ever replaced whole, never changed in place,
    /// and the exchange loops below rely on that.
    /// </summary>
    private EventHandler? Refreshed;
    private EventHandler? Opened2;
    private EventHandler<ProgrammingRequest>? Updated;
    private EventHandler? Closed;
    private EventHandler? Saved2;
    private EventHandler? Loaded2;
    private EventHandler? Started2;
    private EventHandler<KeyRecord>? Progressed2;
    private EventHandler? Stopped2;
    private EventHandler? Paused;
    private EventHandler? Resumed;
    private EventHandler<ProgrammingException>? ErrorRaised;
    private EventHandler<LogLevel>? Notified2;
    private EventHandler<DeviceConnectionInfo>? Updated2;
    private EventHandler<SendCommandException>? sendFailed;
    private EventHandler<DeviceStatusCode>? MessageReceived2;
    private EventHandler<IxneZoRestException>? RestFailed;
    private EventHandler<Exception>? ErrorOccurred;
    private EventHandler? Closed2;
    private EventHandler<IxneZoRestException>? RestFailed2;
    private EventHandler<Exception>? ExceptionRaised;
    private EventHandler<ProgrammingRequest>? Refreshed2;
    private EventHandler<ProgrammingRetryLoopEventArgs>? Notified3;
    private EventHandler<(int, int)>? PositionChanged;
    private EventHandler? Cleared;
    private EventHandler<ProgrammingRequest>? Selected;
    private EventHandler<ProgrammingRequest>? Loaded;
    private EventHandler<string>? MessageReceived;
    private EventHandler<(int, int)>? SizeChanged;
    private EventHandler<ProgrammingRequest>? Saved;
    private EventHandler? Opened;
    private EventHandler? Started;
    private EventHandler<LockRequest>? Progressed;
    private EventHandler<LockRequest>? Completed2;
    private EventHandler? Stopped;
    private EventHandler<string>? messageReceived;
    private EventHandler<LockRequest>? faulted;
    private EventHandler? closed;
    private EventHandler<ConnectionState>? dataLoaded;
    private EventHandler<DeviceExpectation>? errorRaised;
    private EventHandler<LockRequest>? itemRemoved;
    private EventHandler<LockRequest>? failed;
    private EventHandler? idle;
    private EventHandler? refreshed;
    private EventHandler<LogLevel>? itemUpdated;
    private EventHandler<(int, int, int)>? RangeChanged;
    private EventHandler<KeyRecord>? StateChanged;
    private EventHandler<ProgrammingException>? Failed;
    private EventHandler? Completed;

    /// <summary>
    /// Left out of the serialized form by serializers that honor this attribute.
    /// </summary>
    [NonSerialized]
    private string? sessionToken;

    /// <summary>
    /// Adds handler to the Refreshed list without a lock. A plain += reads and writes in separate
    /// steps and could drop a handler that another thread adds in between.
    /// </summary>
    public void SubscribeStarted(EventHandler handler)
    {
        // A plain read is enough here: a stale snapshot only makes the first exchange fail and
        // retry.
        var current = Refreshed;
        EventHandler? previous;

        do
        {
            previous = current;
            // Delegates are immutable, so Combine builds a new list and previous stays a valid
            // comparison target. A handler already present is appended again and will run twice. A
            // null handler leaves the list as it was.
            var combined = (EventHandler?)Delegate.Combine(previous, handler);
            // CompareExchange writes combined only if the field still holds the snapshot in
            // previous, and it returns what it found there. If another thread changed the list in
            // between, that value differs, and the loop retries from it, so no concurrent add or
            // remove is lost.
            current = Interlocked.CompareExchange(ref Refreshed, combined, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Removes handler from the Refreshed list, using the same retry scheme as the add.
    /// </summary>
    public void UnsubscribeStarted(EventHandler handler)
    {
        var current = Refreshed;
        EventHandler? previous;

        do
        {
            previous = current;
            // Delegate.Remove takes out only the last matching occurrence, so a handler added
            // twice stays subscribed once. Removing the only handler leaves null. Removing one
            // never added returns the same list, so the exchange succeeds with no change.
            var remaining = (EventHandler?)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref Refreshed, remaining, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Same lock-free add, on Opened2.
    /// </summary>
    public void SubscribeStopped(EventHandler handler)
    {
        var current = Opened2;
        EventHandler? previous;

        do
        {
            previous = current;
            var combined = (EventHandler?)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref Opened2, combined, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Same lock-free remove, on Opened2.
    /// </summary>
    public void UnsubscribeStopped(EventHandler handler)
    {
        var current = Opened2;
        EventHandler? previous;

        do
        {
            previous = current;
            var remaining = (EventHandler?)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref Opened2, remaining, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Same lock-free add, on Updated.
    /// </summary>
    public void SubscribeDataReceived(EventHandler<ProgrammingRequest> handler)
    {
        var current = Updated;
        EventHandler<ProgrammingRequest>? previous;

        do
        {
            previous = current;
            var combined = (EventHandler<ProgrammingRequest>?)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref Updated, combined, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Same lock-free remove, on Updated.
    /// </summary>
    public void UnsubscribeDataReceived(EventHandler<ProgrammingRequest> handler)
    {
        var current = Updated;
        EventHandler<ProgrammingRequest>? previous;

        do
        {
            previous = current;
            var remaining = (EventHandler<ProgrammingRequest>?)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref Updated, remaining, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Same lock-free add, on Closed.
    /// </summary>
    public void SubscribeConnected(EventHandler handler)
    {
        var current = Closed;
        EventHandler? previous;

        do
        {
            previous = current;
            var combined = (EventHandler?)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref Closed, combined, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Same lock-free remove, on Closed.
    /// </summary>
    public void UnsubscribeConnected(EventHandler handler)
    {
        var current = Closed;
        EventHandler? previous;

        do
        {
            previous = current;
            var remaining = (EventHandler?)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref Closed, remaining, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Same lock-free add, on Saved2.
    /// </summary>
    public void SubscribeDisconnected(EventHandler handler)
    {
        var current = Saved2;
        EventHandler? previous;

        do
        {
            previous = current;
            var combined = (EventHandler?)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref Saved2, combined, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Same lock-free remove, on Saved2.
    /// </summary>
    public void UnsubscribeDisconnected(EventHandler handler)
    {
        var current = Saved2;
        EventHandler? previous;

        do
        {
            previous = current;
            var remaining = (EventHandler?)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref Saved2, remaining, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Same lock-free add, on Loaded2.
    /// </summary>
    public void SubscribeReconnecting(EventHandler handler)
    {
        var current = Loaded2;
        EventHandler? previous;

        do
        {
            previous = current;
            var combined = (EventHandler?)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref Loaded2, combined, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Same lock-free remove, on Loaded2.
    /// </summary>
    public void UnsubscribeReconnecting(EventHandler handler)
    {
        var current = Loaded2;
        EventHandler? previous;

        do
        {
            previous = current;
            var remaining = (EventHandler?)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref Loaded2, remaining, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Same lock-free add, on Started2.
    /// </summary>
    public void SubscribeReconnected(EventHandler handler)
    {
        var current = Started2;
        EventHandler? previous;

        do
        {
            previous = current;
            var combined = (EventHandler?)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref Started2, combined, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Same lock-free remove, on Started2.
    /// </summary>
    public void UnsubscribeReconnected(EventHandler handler)
    {
        var current = Started2;
        EventHandler? previous;

        do
        {
            previous = current;
            var remaining = (EventHandler?)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref Started2, remaining, previous);
        }
        while (!ReferenceEquals(current, previous));
    }
}
