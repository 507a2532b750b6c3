/*
 * Exposes lock-programming and firmware-transfer events whose add and remove accessors update
 * their backing delegate fields without taking a lock, so handlers can attach or detach from any
 * thread. Each accessor passes its field by reference to one of two generic helpers, which build a
 * new delegate list and publish it with a compare-and-swap retry loop.
 */
using System;
using System.Threading;

internal partial class CacheEvents : IClientEvents
{
    public event EventHandler<Exception> LockProgrammingError
    {
        add => SubscribeHandler(ref lockProgrammingError, value);
        remove => UnsubscribeHandler(ref lockProgrammingError, value);
    }

    public event EventHandler<ProgrammingRequest> LockConnected
    {
        add => SubscribeHandler(ref lockConnected, value);
        remove => UnsubscribeHandler(ref lockConnected, value);
    }

    public event EventHandler<ProgrammingRetryLoopEventArgs> RetryLoopDetected
    {
        add => SubscribeHandler(ref retryLoopDetected, value);
        remove => UnsubscribeHandler(ref retryLoopDetected, value);
    }

    public event EventHandler<(int, int)> LockPackageTransferred
    {
        add => SubscribeHandler(ref lockPackageTransferred, value);
        remove => UnsubscribeHandler(ref lockPackageTransferred, value);
    }

    public event EventHandler LockProgrammingFinished
    {
        add => SubscribeHandler(ref lockProgrammingFinished, value);
        remove => UnsubscribeHandler(ref lockProgrammingFinished, value);
    }

    public event EventHandler<ProgrammingRequest> LockReplaced
    {
        add => SubscribeHandler(ref lockReplaced, value);
        remove => UnsubscribeHandler(ref lockReplaced, value);
    }

    public event EventHandler<ProgrammingRequest> LockStateChanged
    {
        add => SubscribeHandler(ref lockStateChanged, value);
        remove => UnsubscribeHandler(ref lockStateChanged, value);
    }

    public event EventHandler<string> LockInformationFailed
    {
        add => SubscribeHandler(ref lockInformationFailed, value);
        remove => UnsubscribeHandler(ref lockInformationFailed, value);
    }

    public event EventHandler<(int, int)> FirmwarePackageTransferred
    {
        add => SubscribeHandler(ref firmwarePackageTransferred, value);
        remove => UnsubscribeHandler(ref firmwarePackageTransferred, value);
    }

    /// <summary>
    /// Delegates are immutable, so Combine yields a new list; a null field combined with the
    /// handler gives just the handler.
    /// </summary>
    private static void SubscribeHandler<T>(ref T field, T handler) where T : Delegate
    {
        T current = field;
        T previous;
        do
        {
            previous = current;
            T combined = (T)Delegate.Combine(previous, handler);
            // Stores the new list only if the field still holds the list read earlier, and returns
            // whatever the field held; a mismatch means another thread changed it, so the loop
            // retries from that value.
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
            // Remove drops the last matching entry, returns the list unchanged if the handler is
            // absent, and returns null when the only handler is removed. Example: field holds A+B
            // and B is removed, but another thread adds C first; the exchange returns A+B+C and
            // the retry gives A+C.
            T reduced = (T)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref field, reduced, previous);
        }
        while (!ReferenceEquals(current, previous));
    }
}
