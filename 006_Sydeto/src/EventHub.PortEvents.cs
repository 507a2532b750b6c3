/*
 * Adds and removes handlers on EventHub's delegate fields without taking a lock. Every method uses
 * the same retry loop: it reads the field, builds a new invocation list with Delegate.Combine or
 * Delegate.Remove, and publishes it with Interlocked.CompareExchange only if no other thread
 * changed the field in the meantime. Because delegates are immutable, a thread that invokes a
 * field sees either the old list or the new one, never a half-built one.
 */
#define TRACE
#pragma warning disable CA1847
#pragma warning disable CS0067
#pragma warning disable CS0420
#pragma warning disable CS0649
#pragma warning disable CS8600
#pragma warning disable CS8601
#pragma warning disable CS8602
#pragma warning disable CS8618

#region Usings

using System;
using System.Threading;

#endregion

public partial class EventHub : EventSourceBase, IDisposable
{
    #region Methods

    /// <summary>
    /// Unsubscribes a handler from the Closing field. Removing a handler that is not in the list
    /// leaves the list unchanged, and removing the last handler leaves the field null.
    /// </summary>
    public void RemoveDataReceived(EventSourceBase.ClosingHandler value)
    {
        // The initial value is always overwritten inside the loop before it is used.
        var value2 = default(EventSourceBase.ClosingHandler);
        while (true)
        {
            // Takes a snapshot of the current list so the compare step can tell whether another
            // thread replaced the field while this thread was building the new list.
            var value1 = Closing;
            // Builds the new list from the snapshot, not from the live field. For example, if the
            // snapshot holds A+B and value is B, value2 is A.
            value2 = (EventSourceBase.ClosingHandler)Delegate.Remove(value1, value);
            // CompareExchange returns the field's value from before the call. When that value is
            // still the snapshot, the swap took effect and the loop ends. Otherwise another thread
            // changed the field first, so the loop retries against the newer list.
            if (value1 == Interlocked.CompareExchange(ref Closing, value2, value1))
                break;
        }
    }

    /// <summary>
    /// Subscribes a handler to errorReceived. If the field is null, Combine returns value itself.
    /// </summary>
    public void AddErrorReceived(EventSourceBase.CacheConfig value)
    {
        var value2 = default(EventSourceBase.CacheConfig);
        while (true)
        {
            var value1 = errorReceived;
            // Combine appends value after the handlers already in the snapshot, so handlers run in
            // the order they were added.
            value2 = (EventSourceBase.CacheConfig)Delegate.Combine(value1, value);
            if (value1 == Interlocked.CompareExchange(ref errorReceived, value2, value1))
                break;
        }
    }

    /// <summary>
    /// Unsubscribes from errorReceived using the same snapshot, Remove and compare loop.
    /// </summary>
    public void RemoveErrorReceived(EventSourceBase.CacheConfig value)
    {
        var value2 = default(EventSourceBase.CacheConfig);
        while (true)
        {
            var value1 = errorReceived;
            // Remove takes out the last occurrence of value. If a handler was added twice, one
            // removal leaves one copy in the list.
            value2 = (EventSourceBase.CacheConfig)Delegate.Remove(value1, value);
            if (value1 == Interlocked.CompareExchange(ref errorReceived, value2, value1))
                break;
        }
    }

    /// <summary>
    /// Subscribes a handler to the pinChanged field.
    /// </summary>
    public void AddPinChanged(EventSourceBase.DisposedHandler value)
    {
        var value2 = default(EventSourceBase.DisposedHandler);
        while (true)
        {
            var value1 = pinChanged;
            value2 = (EventSourceBase.DisposedHandler)Delegate.Combine(value1, value);
            if (value1 == Interlocked.CompareExchange(ref pinChanged, value2, value1))
                break;
        }
    }

    /// <summary>
    /// Unsubscribes a handler from pinChanged, retrying until the field is unchanged between the
    /// read and the swap.
    /// </summary>
    public void RemovePinChanged(EventSourceBase.DisposedHandler value)
    {
        var value2 = default(EventSourceBase.DisposedHandler);
        while (true)
        {
            var value1 = pinChanged;
            value2 = (EventSourceBase.DisposedHandler)Delegate.Remove(value1, value);
            if (value1 == Interlocked.CompareExchange(ref pinChanged, value2, value1))
                break;
        }
    }

    /// <summary>
    /// Subscribes a handler to the opened field.
    /// </summary>
    public void AddOpened(EventSourceBase.ErrorHandler value)
    {
        var value2 = default(EventSourceBase.ErrorHandler);
        while (true)
        {
            var value1 = opened;
            value2 = (EventSourceBase.ErrorHandler)Delegate.Combine(value1, value);
            if (value1 == Interlocked.CompareExchange(ref opened, value2, value1))
                break;
        }
    }

    /// <summary>
    /// Unsubscribes a handler from the opened field.
    /// </summary>
    public void RemoveOpened(EventSourceBase.ErrorHandler value)
    {
        var value2 = default(EventSourceBase.ErrorHandler);
        while (true)
        {
            var value1 = opened;
            value2 = (EventSourceBase.ErrorHandler)Delegate.Remove(value1, value);
            if (value1 == Interlocked.CompareExchange(ref opened, value2, value1))
                break;
        }
    }

    /// <summary>
    /// Subscribes a handler to the closed field.
    /// </summary>
    public void AddClosed(EventSourceBase.ClosedHandler2 value)
    {
        var value2 = default(EventSourceBase.ClosedHandler2);
        while (true)
        {
            var value1 = closed;
            value2 = (EventSourceBase.ClosedHandler2)Delegate.Combine(value1, value);
            if (value1 == Interlocked.CompareExchange(ref closed, value2, value1))
                break;
        }
    }

    /// <summary>
    /// Unsubscribes a handler from the closed field.
    /// </summary>
    public void RemoveClosed(EventSourceBase.ClosedHandler2 value)
    {
        var value2 = default(EventSourceBase.ClosedHandler2);
        while (true)
        {
            var value1 = closed;
            value2 = (EventSourceBase.ClosedHandler2)Delegate.Remove(value1, value);
            if (value1 == Interlocked.CompareExchange(ref closed, value2, value1))
                break;
        }
    }

    /// <summary>
    /// Subscribes a handler to breakStateChanged.
    /// </summary>
    public void AddBreakStateChanged(EventSourceBase.StateChangedHandler value)
    {
        var value2 = default(EventSourceBase.StateChangedHandler);
        while (true)
        {
            var value1 = breakStateChanged;
            value2 = (EventSourceBase.StateChangedHandler)Delegate.Combine(value1, value);
            if (value1 == Interlocked.CompareExchange(ref breakStateChanged, value2, value1))
                break;
        }
    }

    /// <summary>
    /// Unsubscribes a handler from breakStateChanged.
    /// </summary>
    public void RemoveBreakStateChanged(EventSourceBase.StateChangedHandler value)
    {
        var value2 = default(EventSourceBase.StateChangedHandler);
        while (true)
        {
            var value1 = breakStateChanged;
            value2 = (EventSourceBase.StateChangedHandler)Delegate.Remove(value1, value);
            if (value1 == Interlocked.CompareExchange(ref breakStateChanged, value2, value1))
                break;
        }
    }

    /// <summary>
    /// Subscribes a handler to transmitCompleted.
    /// </summary>
    public void AddTransmitCompleted(EventSourceBase.LoadState value)
    {
        var value2 = default(EventSourceBase.LoadState);
        while (true)
        {
            var value1 = transmitCompleted;
            value2 = (EventSourceBase.LoadState)Delegate.Combine(value1, value);
            if (value1 == Interlocked.CompareExchange(ref transmitCompleted, value2, value1))
                break;
        }
    }

    /// <summary>
    /// Unsubscribes a handler from transmitCompleted.
    /// </summary>
    public void RemoveTransmitCompleted(EventSourceBase.LoadState value)
    {
        var value2 = default(EventSourceBase.LoadState);
        while (true)
        {
            var value1 = transmitCompleted;
            value2 = (EventSourceBase.LoadState)Delegate.Remove(value1, value);
            if (value1 == Interlocked.CompareExchange(ref transmitCompleted, value2, value1))
                break;
        }
    }

    /// <summary>
    /// Subscribes a handler to receiveStarted.
    /// </summary>
    public void AddReceiveStarted(EventSourceBase.CancelledHandler value)
    {
        var value2 = default(EventSourceBase.CancelledHandler);
        while (true)
        {
            var value1 = receiveStarted;
            value2 = (EventSourceBase.CancelledHandler)Delegate.Combine(value1, value);
            if (value1 == Interlocked.CompareExchange(ref receiveStarted, value2, value1))
                break;
        }
    }

    /// <summary>
    /// Unsubscribes a handler from receiveStarted.
    /// </summary>
    public void RemoveReceiveStarted(EventSourceBase.CancelledHandler value)
    {
        var value2 = default(EventSourceBase.CancelledHandler);
        while (true)
        {
            var value1 = receiveStarted;
            value2 = (EventSourceBase.CancelledHandler)Delegate.Remove(value1, value);
            // If two threads remove different handlers at once, one swap fails and that thread
            // rebuilds its list from the other thread's result, so neither removal is lost.
            if (value1 == Interlocked.CompareExchange(ref receiveStarted, value2, value1))
                break;
        }
    }

    #endregion
}
