/*
 * Keeps the subscriber lists for the events of a programming-client contract: connection, key,
 * lock, network-module and online-device stages, each in its own nullable delegate field. Handlers
 * for seven of these fields are attached and detached through Add/Remove method pairs. Each pair
 * updates its field with a compare-and-swap retry loop, so concurrent callers never lose each
 * other's changes. Because delegates are immutable, every update builds a new invocation list and
 * swaps it in. A reader that has already copied a field keeps its old list unchanged.
 */
using System;
using System.Threading;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Shared.Keys;

internal partial class CacheEvents : IClientEvents
{
    /// <summary>
    /// Each field is the whole invocation list for one event, and null means no subscribers. The
    /// field is only replaced by whole assignment in the shown methods and is never changed in
    /// place, so any copy a raiser takes stays consistent.
    /// </summary>
    private EventHandler? programmingConnected;
    private EventHandler? programmingDisconnected;
    private EventHandler<ProgrammingRequest>? requestReceived;
    private EventHandler? programmerReady;
    private EventHandler? programmingPrepared;
    private EventHandler? programmingStarted;
    private EventHandler? programmingFinished;
    private EventHandler<KeyRecord>? keyProgrammed;
    private EventHandler? keyProgrammingStarted;
    private EventHandler? keyProgrammingFinished;
    private EventHandler? programmingCancelled;
    private EventHandler<ProgrammingException>? programmingFailed;
    private EventHandler<LogLevel>? progressReported;
    private EventHandler<DeviceConnectionInfo>? deviceInfoReceived;
    private EventHandler<SendCommandException>? sendCommandFailed;
    private EventHandler<DeviceStatusCode>? deviceStatusReceived;
    private EventHandler<IxneZoRestException>? restFailed;
    private EventHandler<Exception>? unexpectedError;
    private EventHandler? lockProgrammingStarted;
    private EventHandler<IxneZoRestException>? lockRestFailed;
    private EventHandler<Exception>? lockProgrammingError;
    private EventHandler<ProgrammingRequest>? lockConnected;
    private EventHandler<ProgrammingRetryLoopEventArgs>? retryLoopDetected;
    private EventHandler<(int, int)>? lockPackageTransferred;
    private EventHandler? lockProgrammingFinished;
    private EventHandler<ProgrammingRequest>? lockReplaced;
    private EventHandler<ProgrammingRequest>? lockStateChanged;
    private EventHandler<string>? lockInformationFailed;
    private EventHandler<(int, int)>? firmwarePackageTransferred;
    private EventHandler<ProgrammingRequest>? lockDisconnected;
    private EventHandler? networkModuleProgrammingStarted;
    private EventHandler? networkModuleProgrammingFinished;
    private EventHandler<LockRequest>? networkModuleConnected;
    private EventHandler<LockRequest>? networkModuleReplaced;
    private EventHandler? networkModuleTasksCompleted;
    private EventHandler<string>? networkModuleInformationFailed;
    private EventHandler<LockRequest>? networkModuleDisconnected;
    private EventHandler? onlineDeviceProgrammingFinished;
    private EventHandler<ConnectionState>? connectionStateChanged;
    private EventHandler<DeviceExpectation>? unexpectedDeviceConnected;
    private EventHandler<LockRequest>? networkModuleChanged;
    private EventHandler<LockRequest>? lockRequested;
    private EventHandler? onlineDeviceProgrammingStarted;
    private EventHandler? onlineDeviceCompleted;
    private EventHandler<LogLevel>? networkModuleProgressReported;
    private EventHandler<(int, int, int)>? keyBatchProgress;
    private EventHandler<KeyRecord>? keyWritten;
    private EventHandler<ProgrammingException>? keyProgrammingFailed;
    private EventHandler? keyReportingFinished;

    /// <summary>
    /// The NonSerialized attribute leaves this field out when the object is serialized by
    /// formatters that honour it.
    /// </summary>
    [NonSerialized]
    private string? sessionToken;

    /// <summary>
    /// Adds handler to the programmingConnected list without a lock. A plain += reads and writes in separate
    /// steps and could drop a handler that another thread adds in between.
    /// </summary>
    public void AddProgrammingConnected(EventHandler handler)
    {
        // This is an unsynchronised first read. A stale value is harmless because the
        // compare-exchange below detects it and the loop retries.
        var current = programmingConnected;
        EventHandler? previous;

        // Example: the field is null, and threads T1 and T2 both read null. T1 stores A; its
        // exchange returns null, which equals previous, so it exits. T2's exchange of B finds A,
        // returns A, and loops with previous = A, then stores A+B.
        do
        {
            previous = current;
            // Combine returns Delegate, so the cast is needed for the generic CompareExchange.
            // Combining with a null previous yields the handler itself, and a null handler yields
            // previous unchanged.
            var combined = (EventHandler?)Delegate.Combine(previous, handler);
            // The store happens only if the field still holds previous, and the returned value is
            // whatever was there. Feeding it back as current avoids a second read on the retry.
            current = Interlocked.CompareExchange(ref programmingConnected, combined, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Removes handler from the programmingConnected list, using the same retry scheme as the add.
    /// </summary>
    public void RemoveProgrammingConnected(EventHandler handler)
    {
        // Removal follows the same read, build and swap order as the add. It may retry any number
        // of times under contention, but each attempt starts from the freshly returned value.
        var current = programmingConnected;
        EventHandler? previous;

        do
        {
            previous = current;
            // Remove drops the last occurrence of handler only. A handler added twice stays
            // subscribed once. If handler is absent, previous comes back unchanged, the swap
            // stores the same reference and the loop exits at once.
            var remaining = (EventHandler?)Delegate.Remove(previous, handler);
            // If this removes the only handler, remaining is null. The field then returns to the
            // no-subscriber state that raisers must check before invoking.
            current = Interlocked.CompareExchange(ref programmingConnected, remaining, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Same lock-free add, on programmingDisconnected.
    /// </summary>
    public void AddProgrammingDisconnected(EventHandler handler)
    {
        var current = programmingDisconnected;
        EventHandler? previous;

        do
        {
            previous = current;
            // Handlers run in the order they were added, since Combine appends to the end of the
            // existing list.
            var combined = (EventHandler?)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref programmingDisconnected, combined, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Same lock-free remove, on programmingDisconnected.
    /// </summary>
    public void RemoveProgrammingDisconnected(EventHandler handler)
    {
        var current = programmingDisconnected;
        EventHandler? previous;

        do
        {
            previous = current;
            var remaining = (EventHandler?)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref programmingDisconnected, remaining, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Same lock-free add, on requestReceived.
    /// </summary>
    public void AddRequestReceived(EventHandler<ProgrammingRequest> handler)
    {
        var current = requestReceived;
        EventHandler<ProgrammingRequest>? previous;

        do
        {
            previous = current;
            // The typed cast keeps the field an EventHandler<ProgrammingRequest>, so only handlers
            // taking that argument type can ever enter this list.
            var combined = (EventHandler<ProgrammingRequest>?)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref requestReceived, combined, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Same lock-free remove, on requestReceived.
    /// </summary>
    public void RemoveRequestReceived(EventHandler<ProgrammingRequest> handler)
    {
        var current = requestReceived;
        EventHandler<ProgrammingRequest>? previous;

        do
        {
            previous = current;
            // Removing from a null list returns null, so detaching before any attach leaves the
            // field null.
            var remaining = (EventHandler<ProgrammingRequest>?)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref requestReceived, remaining, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Same lock-free add, on programmerReady.
    /// </summary>
    public void AddProgrammerReady(EventHandler handler)
    {
        var current = programmerReady;
        EventHandler? previous;

        do
        {
            previous = current;
            // Adding the same handler twice makes it appear twice in the list, and it will be
            // called twice per raise.
            var combined = (EventHandler?)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref programmerReady, combined, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Same lock-free remove, on programmerReady.
    /// </summary>
    public void RemoveProgrammerReady(EventHandler handler)
    {
        var current = programmerReady;
        EventHandler? previous;

        do
        {
            previous = current;
            // Each removal matches by target and method, so a new lambda with the same body is a
            // different delegate and removes nothing.
            var remaining = (EventHandler?)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref programmerReady, remaining, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Same lock-free add, on programmingPrepared.
    /// </summary>
    public void AddProgrammingPrepared(EventHandler handler)
    {
        var current = programmingPrepared;
        EventHandler? previous;

        do
        {
            previous = current;
            // Only this combine step is repeated on contention. It builds a new list each attempt,
            // so a failed attempt leaves nothing behind except a discarded delegate.
            var combined = (EventHandler?)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref programmingPrepared, combined, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Same lock-free remove, on programmingPrepared.
    /// </summary>
    public void RemoveProgrammingPrepared(EventHandler handler)
    {
        var current = programmingPrepared;
        EventHandler? previous;

        do
        {
            previous = current;
            // Subscribers already copied by a raiser still receive the current raise even after
            // this removal succeeds.
            var remaining = (EventHandler?)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref programmingPrepared, remaining, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Same lock-free add, on programmingStarted.
    /// </summary>
    public void AddProgrammingStarted(EventHandler handler)
    {
        var current = programmingStarted;
        EventHandler? previous;

        do
        {
            previous = current;
            var combined = (EventHandler?)Delegate.Combine(previous, handler);
            // The swap publishes the complete new list at once, so other threads see either the
            // old list or the new one, never a partial one.
            current = Interlocked.CompareExchange(ref programmingStarted, combined, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Same lock-free remove, on programmingStarted.
    /// </summary>
    public void RemoveProgrammingStarted(EventHandler handler)
    {
        var current = programmingStarted;
        EventHandler? previous;

        do
        {
            previous = current;
            var remaining = (EventHandler?)Delegate.Remove(previous, handler);
            // Mirrors the add: a removal racing an add on the same field retries until its own
            // change lands on top of the other.
            current = Interlocked.CompareExchange(ref programmingStarted, remaining, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Same lock-free add, on programmingFinished.
    /// </summary>
    public void AddProgrammingFinished(EventHandler handler)
    {
        var current = programmingFinished;
        EventHandler? previous;

        do
        {
            previous = current;
            var combined = (EventHandler?)Delegate.Combine(previous, handler);
            // The cast result may be null only when both previous and handler are null, which
            // stores null over null.
            current = Interlocked.CompareExchange(ref programmingFinished, combined, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Same lock-free remove, on programmingFinished.
    /// </summary>
    public void RemoveProgrammingFinished(EventHandler handler)
    {
        var current = programmingFinished;
        EventHandler? previous;

        do
        {
            previous = current;
            var remaining = (EventHandler?)Delegate.Remove(previous, handler);
            // On success the returned value equals previous, which ends the loop with handler gone
            // from programmingFinished.
            current = Interlocked.CompareExchange(ref programmingFinished, remaining, previous);
        }
        while (!ReferenceEquals(current, previous));
    }
}
