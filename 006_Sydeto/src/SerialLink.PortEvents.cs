/*
 * Gives SerialLink nine public events whose add and remove accessors change their backing delegate
 * fields without taking a lock. Each accessor reads the field and builds a new invocation list
 * with Delegate.Combine or Delegate.Remove. It publishes that list with
 * Interlocked.CompareExchange, retrying until no other thread has replaced the field in between.
 * Delegates are immutable, so code that copies a field before invoking it gets either the whole
 * old list or the whole new one. Every accessor repeats the same loop over its own field.
 */
using System;
using System.Threading;

public partial class SerialLink : EventSourceBase, IDisposable
{
    #region"Add and Remove EventHandler"
    /// <summary>
    /// Subscribers to DataReceived are stored in dataReceived, and this accessor pair is the only
    /// code here that writes that field.
    /// </summary>
    public event EventSourceBase.ChangeHandler2 DataReceived
    {
        add
        {
            // This first read is only a starting guess; if it is stale, the CompareExchange below
            // fails and the loop runs once more with the real value.
            var current = dataReceived;
            EventSourceBase.ChangeHandler2 previous;
            do
            {
                previous = current;
                // Combine with a null field returns value itself, so the first subscriber becomes
                // the whole list, and combining a null value leaves the list unchanged. Adding the
                // same handler twice puts it in the list twice.
                var combined = (EventSourceBase.ChangeHandler2)Delegate.Combine(previous, value);
                // CompareExchange stores combined only if the field still holds previous, and in
                // every case returns what the field held. For example, thread A reads {h1} and
                // thread B then stores {h1,h2}. A's exchange then fails and returns {h1,h2}, and A
                // retries to build {h1,h2,h3}, so B's handler is not lost.
                current = Interlocked.CompareExchange(ref dataReceived, combined, previous);
            }
            while (!object.ReferenceEquals(current, previous));
        }
        // Removal uses the same retry loop, so a concurrent add and remove cannot overwrite each
        // other's result.
        remove
        {
            var current = dataReceived;
            EventSourceBase.ChangeHandler2 previous;
            do
            {
                previous = current;
                // Remove takes out only the last occurrence of value, so a handler added twice
                // stays subscribed once. It returns the same list when value is absent and null
                // once the last handler is gone, which leaves the event with no subscribers.
                var combined = (EventSourceBase.ChangeHandler2)Delegate.Remove(previous, value);
                // When Remove found nothing, combined is previous, so the exchange writes back the
                // same object and the loop ends after one pass.
                current = Interlocked.CompareExchange(ref dataReceived, combined, previous);
            }
            while (!object.ReferenceEquals(current, previous));
        }
    }
    /// <summary>
    /// ErrorReceived keeps the same add and remove contract on errorReceived. The comparison in
    /// each loop is by reference, meaning the exact list object that was read must still be in
    /// place.
    /// </summary>
    public event EventSourceBase.ChangedHandler4 ErrorReceived
    {
        add
        {
            var current = errorReceived;
            EventSourceBase.ChangedHandler4 previous;
            do
            {
                previous = current;
                // A lost race here only costs another Combine on the newer list.
                var combined = (EventSourceBase.ChangedHandler4)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref errorReceived, combined, previous);
            }
            while (!object.ReferenceEquals(current, previous));
        }
        remove
        {
            var current = errorReceived;
            EventSourceBase.ChangedHandler4 previous;
            do
            {
                previous = current;
                var combined = (EventSourceBase.ChangedHandler4)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref errorReceived, combined, previous);
            }
            while (!object.ReferenceEquals(current, previous));
        }
    }
    /// <summary>
    /// PinChanged stores its handlers in pinChanged.
    /// </summary>
    public event EventSourceBase.CompletedHandler2 PinChanged
    {
        add
        {
            var current = pinChanged;
            EventSourceBase.CompletedHandler2 previous;
            do
            {
                previous = current;
                var combined = (EventSourceBase.CompletedHandler2)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref pinChanged, combined, previous);
            }
            while (!object.ReferenceEquals(current, previous));
        }
        // Unsubscribing from PinChanged uses the same compare-and-retry loop.
        remove
        {
            var current = pinChanged;
            EventSourceBase.CompletedHandler2 previous;
            do
            {
                previous = current;
                var combined = (EventSourceBase.CompletedHandler2)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref pinChanged, combined, previous);
            }
            while (!object.ReferenceEquals(current, previous));
        }
    }
    /// <summary>
    /// SignalChanged stores its handlers in signalChanged.
    /// </summary>
    public event EventSourceBase.RecordReceivedHandler SignalChanged
    {
        add
        {
            var current = signalChanged;
            EventSourceBase.RecordReceivedHandler previous;
            do
            {
                previous = current;
                var combined = (EventSourceBase.RecordReceivedHandler)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref signalChanged, combined, previous);
            }
            while (!object.ReferenceEquals(current, previous));
        }
        remove
        {
            var current = signalChanged;
            EventSourceBase.RecordReceivedHandler previous;
            do
            {
                previous = current;
                var combined = (EventSourceBase.RecordReceivedHandler)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref signalChanged, combined, previous);
            }
            while (!object.ReferenceEquals(current, previous));
        }
    }
    /// <summary>
    /// BreakChanged stores its handlers in breakChanged.
    /// </summary>
    public event EventSourceBase.ClosingHandler BreakChanged
    {
        add
        {
            var current = breakChanged;
            EventSourceBase.ClosingHandler previous;
            do
            {
                previous = current;
                var combined = (EventSourceBase.ClosingHandler)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref breakChanged, combined, previous);
            }
            while (!object.ReferenceEquals(current, previous));
        }
        remove
        {
            var current = breakChanged;
            EventSourceBase.ClosingHandler previous;
            do
            {
                previous = current;
                var combined = (EventSourceBase.ClosingHandler)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref breakChanged, combined, previous);
            }
            while (!object.ReferenceEquals(current, previous));
        }
    }
    /// <summary>
    /// MessageReceived stores its handlers in messageReceived.
    /// </summary>
    public event EventSourceBase.CacheConfig MessageReceived
    {
        add
        {
            var current = messageReceived;
            EventSourceBase.CacheConfig previous;
            do
            {
                previous = current;
                var combined = (EventSourceBase.CacheConfig)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref messageReceived, combined, previous);
            }
            while (!object.ReferenceEquals(current, previous));
        }
        remove
        {
            var current = messageReceived;
            EventSourceBase.CacheConfig previous;
            do
            {
                previous = current;
                var combined = (EventSourceBase.CacheConfig)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref messageReceived, combined, previous);
            }
            while (!object.ReferenceEquals(current, previous));
        }
    }
    /// <summary>
    /// The Disposed event is backed by disposed2, and its accessors follow the same pattern as the
    /// others.
    /// </summary>
    public event EventSourceBase.DisposedHandler Disposed
    {
        add
        {
            var current = disposed2;
            EventSourceBase.DisposedHandler previous;
            do
            {
                previous = current;
                var combined = (EventSourceBase.DisposedHandler)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref disposed2, combined, previous);
            }
            while (!object.ReferenceEquals(current, previous));
        }
        remove
        {
            var current = disposed2;
            EventSourceBase.DisposedHandler previous;
            do
            {
                previous = current;
                var combined = (EventSourceBase.DisposedHandler)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref disposed2, combined, previous);
            }
            while (!object.ReferenceEquals(current, previous));
        }
    }
    /// <summary>
    /// ReadCompleted stores its handlers in readCompleted.
    /// </summary>
    public event EventSourceBase.ErrorHandler ReadCompleted
    {
        add
        {
            var current = readCompleted;
            EventSourceBase.ErrorHandler previous;
            do
            {
                previous = current;
                var combined = (EventSourceBase.ErrorHandler)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref readCompleted, combined, previous);
            }
            while (!object.ReferenceEquals(current, previous));
        }
        remove
        {
            var current = readCompleted;
            EventSourceBase.ErrorHandler previous;
            do
            {
                previous = current;
                var combined = (EventSourceBase.ErrorHandler)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref readCompleted, combined, previous);
            }
            while (!object.ReferenceEquals(current, previous));
        }
    }
    /// <summary>
    /// WriteCompleted stores its handlers in writeCompleted, the last of the nine fields.
    /// </summary>
    public event EventSourceBase.ClosedHandler2 WriteCompleted
    {
        add
        {
            var current = writeCompleted;
            EventSourceBase.ClosedHandler2 previous;
            do
            {
                previous = current;
                var combined = (EventSourceBase.ClosedHandler2)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref writeCompleted, combined, previous);
            }
            while (!object.ReferenceEquals(current, previous));
        }
        // Removing a WriteCompleted handler that was never added leaves writeCompleted unchanged.
        remove
        {
            var current = writeCompleted;
            EventSourceBase.ClosedHandler2 previous;
            do
            {
                previous = current;
                var combined = (EventSourceBase.ClosedHandler2)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref writeCompleted, combined, previous);
            }
            while (!object.ReferenceEquals(current, previous));
        }
    }
    #endregion"Add and Remove EventHandler"
}
