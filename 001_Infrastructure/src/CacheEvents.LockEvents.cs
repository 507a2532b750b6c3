using System;
using System.Threading;

internal partial class CacheEvents : IClientEvents
{
    public event EventHandler<Exception> LockProgrammingError
    {
        add => SubscribeHandler(ref ExceptionRaised, value);
        remove => UnsubscribeHandler(ref ExceptionRaised, value);
    }

    public event EventHandler<ProgrammingRequest> LockConnected
    {
        add => SubscribeHandler(ref Refreshed2, value);
        remove => UnsubscribeHandler(ref Refreshed2, value);
    }

    public event EventHandler<ProgrammingRetryLoopEventArgs> RetryLoopDetected
    {
        add => SubscribeHandler(ref Notified3, value);
        remove => UnsubscribeHandler(ref Notified3, value);
    }

    public event EventHandler<(int, int)> LockPackageTransferred
    {
        add => SubscribeHandler(ref PositionChanged, value);
        remove => UnsubscribeHandler(ref PositionChanged, value);
    }

    public event EventHandler LockProgrammingFinished
    {
        add => SubscribeHandler(ref Cleared, value);
        remove => UnsubscribeHandler(ref Cleared, value);
    }

    public event EventHandler<ProgrammingRequest> LockReplaced
    {
        add => SubscribeHandler(ref Selected, value);
        remove => UnsubscribeHandler(ref Selected, value);
    }

    public event EventHandler<ProgrammingRequest> LockStateChanged
    {
        add => SubscribeHandler(ref Loaded, value);
        remove => UnsubscribeHandler(ref Loaded, value);
    }

    public event EventHandler<string> LockInformationFailed
    {
        add => SubscribeHandler(ref MessageReceived, value);
        remove => UnsubscribeHandler(ref MessageReceived, value);
    }

    public event EventHandler<(int, int)> FirmwarePackageTransferred
    {
        add => SubscribeHandler(ref SizeChanged, value);
        remove => UnsubscribeHandler(ref SizeChanged, value);
    }

    /// <summary>
    /// Delegates are immutable, so each change builds a new instance and swaps it in without a
    /// lock.
    /// </summary>
    private static void SubscribeHandler<T>(ref T field, T handler) where T : Delegate
    {
        T current = field;
        T previous;
        do
        {
            previous = current;
            // A null field combines to just the handler.
            T combined = (T)Delegate.Combine(previous, handler);
            // Stores the combined delegate only if the field still holds the instance read;
            // otherwise another thread changed it, so retry with the returned value.
            current = Interlocked.CompareExchange(ref field, combined, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    private static void UnsubscribeHandler<T>(ref T field, T handler) where T : Delegate
    {
        T current = field;
        T previous;
        do
        {
            previous = current;
            // Removing the last handler yields null; removing an absent handler returns the same
            // instance, so the swap succeeds unchanged.
            T reduced = (T)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref field, reduced, previous);
        }
        while (!ReferenceEquals(current, previous));
    }
}
