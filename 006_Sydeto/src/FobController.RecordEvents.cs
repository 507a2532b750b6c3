/*
 * Keeps ten handler chains in instance fields and changes them without locks, so handlers can be
 * added or removed from several threads at once. Every method follows the same loop: read the
 * field, build a new delegate with Delegate.Combine or Delegate.Remove, and publish it with
 * Interlocked.CompareExchange only if the field still holds the value that was read. If another
 * thread changed the field in between, the loop retries from the newer value, so no concurrent
 * change is lost. The handler chains are the shared state; these methods do not invoke them.
 */
using System;
using System.Threading;
using Sydeto.P10if;

//-------------------------------------------------------------------------------------------------------

/// <summary>
/// IP10.
/// </summary>
public partial class FobController : EventSourceBase, IDisposable {

    //---------------------------------------------------------------------------------------------------
    // Delegates
    //---------------------------------------------------------------------------------------------------

    /// <summary>
    /// Adds a handler for item added.
    /// </summary>
    public void AddItemAdded(EventSourceBase.ChecksumReply value) {
        // The first read may be out of date; that only costs one extra pass, because
        // CompareExchange reports the real value and the loop then retries from it.
        EventSourceBase.ChecksumReply current = this.itemAdded;
        EventSourceBase.ChecksumReply previous;
        // Each pass works on a snapshot held in previous. Delegates are immutable, so building the
        // new chain never changes the snapshot that another thread may be reading or invoking.
        do {
            previous = current;
            // Combine returns the other argument when one side is null: adding h to an empty field
            // yields h itself, and adding null leaves the chain as it was. The same handler added
            // twice appears twice in the chain. The cast is needed because Combine returns the
            // base Delegate type.
            var combined = (EventSourceBase.ChecksumReply)Delegate.Combine(previous, value);
            // CompareExchange writes combined only if the field still refers to previous, and it
            // always returns the value it found. Example: this thread reads null, another thread
            // installs h1 first, so this call returns h1 and stores nothing. The next pass
            // combines h1 with the new handler.
            current = Interlocked.CompareExchange(ref this.itemAdded, combined, previous);
        } while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Removes a handler for item added.
    /// </summary>
    public void RemoveItemAdded(EventSourceBase.ChecksumReply value) {
        // Removal uses the same retry loop as adding, so a handler added at the same moment by
        // another thread is kept.
        EventSourceBase.ChecksumReply current = this.itemAdded;
        EventSourceBase.ChecksumReply previous;
        do {
            previous = current;
            // Remove takes out the last occurrence of value only. Example: with chain h1, h2, h1,
            // removing h1 leaves h1, h2. If value is absent the chain comes back unchanged.
            // Removing the only handler gives null, which leaves the field empty.
            var remaining = (EventSourceBase.ChecksumReply)Delegate.Remove(previous, value);
            // When nothing was removed, remaining is the same instance as previous, so the
            // exchange succeeds and the loop ends after one pass.
            current = Interlocked.CompareExchange(ref this.itemAdded, remaining, previous);
        } while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Adds a handler for status changed.
    /// </summary>
    public void AddStatusChanged(EventSourceBase.FailedHandler value) {
        // Same add loop as above, applied to the statusChanged field with the FailedHandler
        // delegate type.
        EventSourceBase.FailedHandler current = this.statusChanged;
        EventSourceBase.FailedHandler previous;
        do {
            previous = current;
            var combined = (EventSourceBase.FailedHandler)Delegate.Combine(previous, value);
            current = Interlocked.CompareExchange(ref this.statusChanged, combined, previous);
        } while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Removes a handler for status changed.
    /// </summary>
    public void RemoveStatusChanged(EventSourceBase.FailedHandler value) {
        // Same remove loop, applied to the statusChanged field.
        EventSourceBase.FailedHandler current = this.statusChanged;
        EventSourceBase.FailedHandler previous;
        do {
            previous = current;
            var remaining = (EventSourceBase.FailedHandler)Delegate.Remove(previous, value);
            current = Interlocked.CompareExchange(ref this.statusChanged, remaining, previous);
        } while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Adds a handler for error raised.
    /// </summary>
    public void AddErrorRaised(EventSourceBase.ChangeHandler2 value) {
        // Same add loop, applied to the errorRaised field with the ChangeHandler2 type.
        EventSourceBase.ChangeHandler2 current = this.errorRaised;
        EventSourceBase.ChangeHandler2 previous;
        do {
            previous = current;
            var combined = (EventSourceBase.ChangeHandler2)Delegate.Combine(previous, value);
            current = Interlocked.CompareExchange(ref this.errorRaised, combined, previous);
        } while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Removes a handler for error raised.
    /// </summary>
    public void RemoveErrorRaised(EventSourceBase.ChangeHandler2 value) {
        // Same remove loop, applied to the errorRaised field.
        EventSourceBase.ChangeHandler2 current = this.errorRaised;
        EventSourceBase.ChangeHandler2 previous;
        do {
            previous = current;
            var remaining = (EventSourceBase.ChangeHandler2)Delegate.Remove(previous, value);
            current = Interlocked.CompareExchange(ref this.errorRaised, remaining, previous);
        } while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Adds a handler for progress updated.
    /// </summary>
    public void AddProgressUpdated(EventSourceBase.ChangedHandler4 value) {
        // Same add loop, applied to the progressUpdated field with the ChangedHandler4 type.
        EventSourceBase.ChangedHandler4 current = this.progressUpdated;
        EventSourceBase.ChangedHandler4 previous;
        do {
            previous = current;
            var combined = (EventSourceBase.ChangedHandler4)Delegate.Combine(previous, value);
            current = Interlocked.CompareExchange(ref this.progressUpdated, combined, previous);
        } while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Removes a handler for progress updated.
    /// </summary>
    public void RemoveProgressUpdated(EventSourceBase.ChangedHandler4 value) {
        // Same remove loop, applied to the progressUpdated field.
        EventSourceBase.ChangedHandler4 current = this.progressUpdated;
        EventSourceBase.ChangedHandler4 previous;
        do {
            previous = current;
            var remaining = (EventSourceBase.ChangedHandler4)Delegate.Remove(previous, value);
            current = Interlocked.CompareExchange(ref this.progressUpdated, remaining, previous);
        } while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Adds a handler for completed.
    /// </summary>
    public void AddCompleted(EventSourceBase.CompletedHandler2 value) {
        // This pair updates the completed2 field with the CompletedHandler2 type.
        EventSourceBase.CompletedHandler2 current = this.completed2;
        EventSourceBase.CompletedHandler2 previous;
        do {
            previous = current;
            var combined = (EventSourceBase.CompletedHandler2)Delegate.Combine(previous, value);
            current = Interlocked.CompareExchange(ref this.completed2, combined, previous);
        } while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Removes a handler for completed.
    /// </summary>
    public void RemoveCompleted(EventSourceBase.CompletedHandler2 value) {
        // Same remove loop, applied to the completed2 field.
        EventSourceBase.CompletedHandler2 current = this.completed2;
        EventSourceBase.CompletedHandler2 previous;
        do {
            previous = current;
            var remaining = (EventSourceBase.CompletedHandler2)Delegate.Remove(previous, value);
            current = Interlocked.CompareExchange(ref this.completed2, remaining, previous);
        } while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Adds a handler for record received.
    /// </summary>
    public void AddRecordReceived(EventSourceBase.RecordReceivedHandler value) {
        // This pair updates the recordReceived field with the RecordReceivedHandler type.
        EventSourceBase.RecordReceivedHandler current = this.recordReceived;
        EventSourceBase.RecordReceivedHandler previous;
        do {
            previous = current;
            var combined = (EventSourceBase.RecordReceivedHandler)Delegate.Combine(previous, value);
            current = Interlocked.CompareExchange(ref this.recordReceived, combined, previous);
        } while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Removes a handler for record received.
    /// </summary>
    public void RemoveRecordReceived(EventSourceBase.RecordReceivedHandler value) {
        // Same remove loop, applied to the recordReceived field.
        EventSourceBase.RecordReceivedHandler current = this.recordReceived;
        EventSourceBase.RecordReceivedHandler previous;
        do {
            previous = current;
            var remaining = (EventSourceBase.RecordReceivedHandler)Delegate.Remove(previous, value);
            current = Interlocked.CompareExchange(ref this.recordReceived, remaining, previous);
        } while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Adds a handler for closed.
    /// </summary>
    public void AddClosed(EventSourceBase.ClosingHandler value) {
        // This pair updates the closed2 field with the ClosingHandler type.
        EventSourceBase.ClosingHandler current = this.closed2;
        EventSourceBase.ClosingHandler previous;
        do {
            previous = current;
            var combined = (EventSourceBase.ClosingHandler)Delegate.Combine(previous, value);
            current = Interlocked.CompareExchange(ref this.closed2, combined, previous);
        } while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Removes a handler for closed.
    /// </summary>
    public void RemoveClosed(EventSourceBase.ClosingHandler value) {
        // Same remove loop, applied to the closed2 field.
        EventSourceBase.ClosingHandler current = this.closed2;
        EventSourceBase.ClosingHandler previous;
        do {
            previous = current;
            var remaining = (EventSourceBase.ClosingHandler)Delegate.Remove(previous, value);
            current = Interlocked.CompareExchange(ref this.closed2, remaining, previous);
        } while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Adds a handler for opened.
    /// </summary>
    public void AddOpened(EventSourceBase.CacheConfig value) {
        // This pair reads and writes the ConnectionSettings field, which holds a CacheConfig
        // delegate chain. Code that reads that field sees the handlers registered here.
        EventSourceBase.CacheConfig current = this.ConnectionSettings;
        EventSourceBase.CacheConfig previous;
        do {
            previous = current;
            var combined = (EventSourceBase.CacheConfig)Delegate.Combine(previous, value);
            // The exchange takes ConnectionSettings by ref, so it has to be a field and not a
            // property for Interlocked to act on it.
            current = Interlocked.CompareExchange(ref this.ConnectionSettings, combined, previous);
        } while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Removes a handler for opened.
    /// </summary>
    public void RemoveOpened(EventSourceBase.CacheConfig value) {
        // Same remove loop, applied to the ConnectionSettings field.
        EventSourceBase.CacheConfig current = this.ConnectionSettings;
        EventSourceBase.CacheConfig previous;
        do {
            previous = current;
            var remaining = (EventSourceBase.CacheConfig)Delegate.Remove(previous, value);
            current = Interlocked.CompareExchange(ref this.ConnectionSettings, remaining, previous);
        } while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Adds a handler for reset.
    /// </summary>
    public void AddReset(EventSourceBase.DisposedHandler value) {
        // This pair updates the reset field with the DisposedHandler type.
        EventSourceBase.DisposedHandler current = this.reset;
        EventSourceBase.DisposedHandler previous;
        do {
            previous = current;
            var combined = (EventSourceBase.DisposedHandler)Delegate.Combine(previous, value);
            current = Interlocked.CompareExchange(ref this.reset, combined, previous);
        } while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Removes a handler for reset.
    /// </summary>
    public void RemoveReset(EventSourceBase.DisposedHandler value) {
        // Same remove loop, applied to the reset field.
        EventSourceBase.DisposedHandler current = this.reset;
        EventSourceBase.DisposedHandler previous;
        do {
            previous = current;
            // Removing a handler that was never added returns the reset chain unchanged and exits
            // after one pass.
            var remaining = (EventSourceBase.DisposedHandler)Delegate.Remove(previous, value);
            current = Interlocked.CompareExchange(ref this.reset, remaining, previous);
        } while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Adds a handler for tick.
    /// </summary>
    public void AddTick(EventSourceBase.ErrorHandler value) {
        // This method updates the statusHandler field with the ErrorHandler type; the field is
        // named by the code, not by the method.
        EventSourceBase.ErrorHandler current = this.statusHandler;
        EventSourceBase.ErrorHandler previous;
        do {
            previous = current;
            var combined = (EventSourceBase.ErrorHandler)Delegate.Combine(previous, value);
            // Same exchange and retry as the other add methods; the loop ends once the new chain
            // has been installed over the snapshot it was built from.
            current = Interlocked.CompareExchange(ref this.statusHandler, combined, previous);
        } while (!ReferenceEquals(current, previous));
    }
}
