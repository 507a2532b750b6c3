/*
 * Registers and unregisters handlers on the link's notification fields without taking a lock. Each
 * Add method merges a handler into a multicast delegate field with Delegate.Combine, and each
 * Remove method strips one out with Delegate.Remove. Every method reads the field once and builds
 * a new delegate from that snapshot. It then publishes the result with
 * Interlocked.CompareExchange, looping with the fresh value whenever another thread changed the
 * field in between. Because delegates are immutable, a thread that copied a field before a change
 * keeps invoking the list it copied.
 */
using System;
using System.Threading;

#nullable disable

public partial class SerialLink : EventSourceBase, IDisposable
{
    /// <summary>
    /// Appends handler to stateChanged. Example: the field holds A, and Combine(A, B) builds a new
    /// list A,B. If another thread set the field to A,C meanwhile, CompareExchange leaves it alone
    /// and returns A,C. The loop then repeats with A,C and publishes A,C,B.
    /// </summary>
    public void AddStateChanged(EventSourceBase.CloseHandler2 handler)
    {
        EventSourceBase.CloseHandler2 previous;
        // Initial snapshot. Later passes take their snapshot from CompareExchange's return value
        // rather than rereading the field.
        EventSourceBase.CloseHandler2 current = this.stateChanged;
        EventSourceBase.CloseHandler2 combined;
        do
        {
            previous = current;
            combined = (EventSourceBase.CloseHandler2)Delegate.Combine(previous, handler);
            // Writes combined only if the field still holds previous. Either way it returns the
            // value it found, and the loop ends when that matches the snapshot.
            current = Interlocked.CompareExchange<EventSourceBase.CloseHandler2>(ref this.stateChanged, combined, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Delegate.Remove drops the last occurrence of handler from the list. If handler is absent,
    /// the list comes back unchanged and the swap rewrites the same value, so removing an
    /// unregistered handler changes nothing.
    /// </summary>
    public void RemoveStateChanged(EventSourceBase.CloseHandler2 handler)
    {
        EventSourceBase.CloseHandler2 previous;
        EventSourceBase.CloseHandler2 current = this.stateChanged;
        EventSourceBase.CloseHandler2 remaining;
        do
        {
            previous = current;
            // Removing the only handler yields null, leaving the field empty as it was before any
            // Add.
            remaining = (EventSourceBase.CloseHandler2)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange<EventSourceBase.CloseHandler2>(ref this.stateChanged, remaining, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Works on messageReceived2. A null handler leaves the list as it was, since Combine with null
    /// returns the other operand. Combine(null, A) on an empty field yields A itself.
    /// </summary>
    public void AddMessageReceived(EventSourceBase.ChannelRequest handler)
    {
        EventSourceBase.ChannelRequest previous;
        EventSourceBase.ChannelRequest current = this.messageReceived2;
        EventSourceBase.ChannelRequest combined;
        do
        {
            previous = current;
            combined = (EventSourceBase.ChannelRequest)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange<EventSourceBase.ChannelRequest>(ref this.messageReceived2, combined, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Each call removes one registration. With A added twice, the list A,A becomes A after one
    /// call and null after a second.
    /// </summary>
    public void RemoveMessageReceived(EventSourceBase.ChannelRequest handler)
    {
        EventSourceBase.ChannelRequest previous;
        EventSourceBase.ChannelRequest current = this.messageReceived2;
        EventSourceBase.ChannelRequest remaining;
        do
        {
            previous = current;
            remaining = (EventSourceBase.ChannelRequest)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange<EventSourceBase.ChannelRequest>(ref this.messageReceived2, remaining, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Adding the same handler twice registers it twice, so it runs twice per invocation of
    /// recordAdded until it is removed twice.
    /// </summary>
    public void AddRecordAdded(EventSourceBase.ConfigRequest handler)
    {
        EventSourceBase.ConfigRequest previous;
        EventSourceBase.ConfigRequest current = this.recordAdded;
        EventSourceBase.ConfigRequest combined;
        do
        {
            previous = current;
            combined = (EventSourceBase.ConfigRequest)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange<EventSourceBase.ConfigRequest>(ref this.recordAdded, combined, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Removal takes the last matching entry. With recordAdded holding A,B,A, removing A leaves
    /// A,B.
    /// </summary>
    public void RemoveRecordAdded(EventSourceBase.ConfigRequest handler)
    {
        EventSourceBase.ConfigRequest previous;
        EventSourceBase.ConfigRequest current = this.recordAdded;
        EventSourceBase.ConfigRequest remaining;
        do
        {
            previous = current;
            remaining = (EventSourceBase.ConfigRequest)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange<EventSourceBase.ConfigRequest>(ref this.recordAdded, remaining, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Same combine-and-swap loop, on sessionOpened. The loop never blocks; it only repeats while
    /// other threads keep changing the field between the read and the swap.
    /// </summary>
    public void AddSessionOpened(EventSourceBase.ConfigReply handler)
    {
        EventSourceBase.ConfigReply previous;
        EventSourceBase.ConfigReply current = this.sessionOpened;
        EventSourceBase.ConfigReply combined;
        do
        {
            previous = current;
            combined = (EventSourceBase.ConfigReply)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange<EventSourceBase.ConfigReply>(ref this.sessionOpened, combined, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Retries see the other thread's result. If a concurrent Add published A,B while this call
    /// held A, the next pass removes from A,B rather than discarding B.
    /// </summary>
    public void RemoveSessionOpened(EventSourceBase.ConfigReply handler)
    {
        EventSourceBase.ConfigReply previous;
        EventSourceBase.ConfigReply current = this.sessionOpened;
        EventSourceBase.ConfigReply remaining;
        do
        {
            previous = current;
            remaining = (EventSourceBase.ConfigReply)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange<EventSourceBase.ConfigReply>(ref this.sessionOpened, remaining, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Combine places handler after the existing entries, so handlers on pageLoaded run in
    /// registration order when the delegate is invoked.
    /// </summary>
    public void AddPageLoaded(EventSourceBase.BaudRequest handler)
    {
        EventSourceBase.BaudRequest previous;
        EventSourceBase.BaudRequest current = this.pageLoaded;
        EventSourceBase.BaudRequest combined;
        do
        {
            previous = current;
            combined = (EventSourceBase.BaudRequest)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange<EventSourceBase.BaudRequest>(ref this.pageLoaded, combined, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// A handler that is itself a multi-entry list is removed only if its whole sequence appears
    /// contiguously in pageLoaded; otherwise nothing changes.
    /// </summary>
    public void RemovePageLoaded(EventSourceBase.BaudRequest handler)
    {
        EventSourceBase.BaudRequest previous;
        EventSourceBase.BaudRequest current = this.pageLoaded;
        EventSourceBase.BaudRequest remaining;
        do
        {
            previous = current;
            remaining = (EventSourceBase.BaudRequest)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange<EventSourceBase.BaudRequest>(ref this.pageLoaded, remaining, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// queryExecuted goes through the same loop. The cast is needed because Delegate.Combine
    /// returns the base Delegate type.
    /// </summary>
    public void AddQueryExecuted(EventSourceBase.BaudReply handler)
    {
        EventSourceBase.BaudReply previous;
        EventSourceBase.BaudReply current = this.queryExecuted;
        EventSourceBase.BaudReply combined;
        do
        {
            previous = current;
            combined = (EventSourceBase.BaudReply)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange<EventSourceBase.BaudReply>(ref this.queryExecuted, combined, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Removing from an empty queryExecuted gives null back, so the swap stores null over null and
    /// the loop ends on its first pass.
    /// </summary>
    public void RemoveQueryExecuted(EventSourceBase.BaudReply handler)
    {
        EventSourceBase.BaudReply previous;
        EventSourceBase.BaudReply current = this.queryExecuted;
        EventSourceBase.BaudReply remaining;
        do
        {
            previous = current;
            remaining = (EventSourceBase.BaudReply)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange<EventSourceBase.BaudReply>(ref this.queryExecuted, remaining, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Each pass allocates a new combined delegate. A pass that loses the race discards it and
    /// builds another from the newer snapshot.
    /// </summary>
    public void AddTransactionCommitted(EventSourceBase.LoadingHandler handler)
    {
        EventSourceBase.LoadingHandler previous;
        EventSourceBase.LoadingHandler current = this.transactionCommitted;
        EventSourceBase.LoadingHandler combined;
        do
        {
            previous = current;
            combined = (EventSourceBase.LoadingHandler)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange<EventSourceBase.LoadingHandler>(ref this.transactionCommitted, combined, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Delegate equality, not the identity of the object passed, decides which entry goes. A fresh
    /// delegate for the same method and target therefore removes an earlier registration from
    /// transactionCommitted.
    /// </summary>
    public void RemoveTransactionCommitted(EventSourceBase.LoadingHandler handler)
    {
        EventSourceBase.LoadingHandler previous;
        EventSourceBase.LoadingHandler current = this.transactionCommitted;
        EventSourceBase.LoadingHandler remaining;
        do
        {
            previous = current;
            remaining = (EventSourceBase.LoadingHandler)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange<EventSourceBase.LoadingHandler>(ref this.transactionCommitted, remaining, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Handlers added to messageSent from several threads at once all end up in the list, ordered
    /// by when each swap succeeded.
    /// </summary>
    public void AddMessageSent(EventSourceBase.SavedHandler handler)
    {
        EventSourceBase.SavedHandler previous;
        EventSourceBase.SavedHandler current = this.messageSent;
        EventSourceBase.SavedHandler combined;
        do
        {
            previous = current;
            combined = (EventSourceBase.SavedHandler)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange<EventSourceBase.SavedHandler>(ref this.messageSent, combined, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Same single-removal rule on messageSent: one matching entry per call, and nothing changes
    /// when none matches.
    /// </summary>
    public void RemoveMessageSent(EventSourceBase.SavedHandler handler)
    {
        EventSourceBase.SavedHandler previous;
        EventSourceBase.SavedHandler current = this.messageSent;
        EventSourceBase.SavedHandler remaining;
        do
        {
            previous = current;
            remaining = (EventSourceBase.SavedHandler)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange<EventSourceBase.SavedHandler>(ref this.messageSent, remaining, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Follows the same order as the other Add methods on notificationRaised: snapshot, combine,
    /// compare-and-swap, retry on a changed field.
    /// </summary>
    public void AddNotificationRaised(EventSourceBase.ClosedHandler3 handler)
    {
        EventSourceBase.ClosedHandler3 previous;
        EventSourceBase.ClosedHandler3 current = this.notificationRaised;
        EventSourceBase.ClosedHandler3 combined;
        do
        {
            previous = current;
            combined = (EventSourceBase.ClosedHandler3)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange<EventSourceBase.ClosedHandler3>(ref this.notificationRaised, combined, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Ends with notificationRaised holding the list minus one occurrence of handler, or null if
    /// handler was its only entry.
    /// </summary>
    public void RemoveNotificationRaised(EventSourceBase.ClosedHandler3 handler)
    {
        EventSourceBase.ClosedHandler3 previous;
        EventSourceBase.ClosedHandler3 current = this.notificationRaised;
        EventSourceBase.ClosedHandler3 remaining;
        do
        {
            previous = current;
            remaining = (EventSourceBase.ClosedHandler3)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange<EventSourceBase.ClosedHandler3>(ref this.notificationRaised, remaining, previous);
        }
        while (current != previous);
    }
}
