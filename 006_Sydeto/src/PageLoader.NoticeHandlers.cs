using System;
using System.Threading;

public partial class PageLoader : EventSourceBase, IDisposable
{
	/// <summary>
	/// Each Add/Remove pair below follows one pattern. Delegates are immutable, so a new invocation
	/// list is built and published with a compare-and-swap instead of a lock.
	/// </summary>
	public void RemoveValidatedHandler(EventSourceBase.ChecksumRequest handler)
	{
		// The field is read once, before the loop. Later passes use the value returned by the
		// failed swap, so no further read is needed.
		EventSourceBase.ChecksumRequest current = validatedHandlers;
		EventSourceBase.ChecksumRequest previous;
		do
		{
			previous = current;
			// Delegate.Remove takes out the last occurrence of handler. If handler is absent, the
			// list comes back unchanged. Removing the only handler leaves null.
			EventSourceBase.ChecksumRequest updated = (EventSourceBase.ChecksumRequest)Delegate.Remove(previous, handler);
			// The swap stores updated only if the field still holds previous. If another thread
			// stored a new list in between, the loop redoes the removal on that list, so neither
			// change is lost.
			current = Interlocked.CompareExchange(ref validatedHandlers, updated, previous);
		}
		while (current != previous);
	}

	public void AddValidatingHandler(EventSourceBase.ChecksumReply handler)
	{
		EventSourceBase.ChecksumReply current = validatingHandlers;
		EventSourceBase.ChecksumReply previous;
		do
		{
			previous = current;
			// With no subscribers, previous is null and Combine returns handler itself. A null
			// handler leaves the list unchanged.
			EventSourceBase.ChecksumReply updated = (EventSourceBase.ChecksumReply)Delegate.Combine(previous, handler);
			// A plain assignment here could drop a handler that another thread added at the same
			// moment. The compare-and-swap retries instead.
			current = Interlocked.CompareExchange(ref validatingHandlers, updated, previous);
		}
		while (current != previous);
	}

	public void RemoveValidatingHandler(EventSourceBase.ChecksumReply handler)
	{
		EventSourceBase.ChecksumReply current = validatingHandlers;
		EventSourceBase.ChecksumReply previous;
		do
		{
			previous = current;
			EventSourceBase.ChecksumReply updated = (EventSourceBase.ChecksumReply)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref validatingHandlers, updated, previous);
		}
		while (current != previous);
	}

	public void AddStatusChangedHandler(EventSourceBase.FailedHandler handler)
	{
		EventSourceBase.FailedHandler current = statusChangedHandlers;
		EventSourceBase.FailedHandler previous;
		do
		{
			previous = current;
			// Adding the same handler twice subscribes it twice. Each Remove call then takes out
			// one copy, so it stays invoked until removed as often as added.
			EventSourceBase.FailedHandler updated = (EventSourceBase.FailedHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref statusChangedHandlers, updated, previous);
		}
		while (current != previous);
	}

	public void RemoveStatusChangedHandler(EventSourceBase.FailedHandler handler)
	{
		EventSourceBase.FailedHandler current = statusChangedHandlers;
		EventSourceBase.FailedHandler previous;
		do
		{
			previous = current;
			EventSourceBase.FailedHandler updated = (EventSourceBase.FailedHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref statusChangedHandlers, updated, previous);
		}
		while (current != previous);
	}

	public void AddItemUpdatedHandler(EventSourceBase.ChangedHandler handler)
	{
		EventSourceBase.ChangedHandler current = itemUpdatedHandlers;
		EventSourceBase.ChangedHandler previous;
		do
		{
			previous = current;
			EventSourceBase.ChangedHandler updated = (EventSourceBase.ChangedHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref itemUpdatedHandlers, updated, previous);
		}
		while (current != previous);
	}

	public void RemoveItemUpdatedHandler(EventSourceBase.ChangedHandler handler)
	{
		EventSourceBase.ChangedHandler current = itemUpdatedHandlers;
		EventSourceBase.ChangedHandler previous;
		do
		{
			previous = current;
			EventSourceBase.ChangedHandler updated = (EventSourceBase.ChangedHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref itemUpdatedHandlers, updated, previous);
		}
		while (current != previous);
	}

	public void AddTimedOutHandler(EventSourceBase.CancelHandler handler)
	{
		EventSourceBase.CancelHandler current = timedOutHandlers;
		EventSourceBase.CancelHandler previous;
		do
		{
			previous = current;
			EventSourceBase.CancelHandler updated = (EventSourceBase.CancelHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref timedOutHandlers, updated, previous);
		}
		while (current != previous);
	}

	public void RemoveTimedOutHandler(EventSourceBase.CancelHandler handler)
	{
		EventSourceBase.CancelHandler current = timedOutHandlers;
		EventSourceBase.CancelHandler previous;
		do
		{
			previous = current;
			EventSourceBase.CancelHandler updated = (EventSourceBase.CancelHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref timedOutHandlers, updated, previous);
		}
		while (current != previous);
	}

	public void AddRaisedErrorHandler(EventSourceBase.ChangeHandler2 handler)
	{
		EventSourceBase.ChangeHandler2 current = raisedErrorHandlers;
		EventSourceBase.ChangeHandler2 previous;
		do
		{
			previous = current;
			EventSourceBase.ChangeHandler2 updated = (EventSourceBase.ChangeHandler2)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref raisedErrorHandlers, updated, previous);
		}
		while (current != previous);
	}

	public void RemoveRaisedErrorHandler(EventSourceBase.ChangeHandler2 handler)
	{
		EventSourceBase.ChangeHandler2 current = raisedErrorHandlers;
		EventSourceBase.ChangeHandler2 previous;
		do
		{
			previous = current;
			EventSourceBase.ChangeHandler2 updated = (EventSourceBase.ChangeHandler2)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref raisedErrorHandlers, updated, previous);
		}
		while (current != previous);
	}

	public void AddProgressUpdatedHandler(EventSourceBase.ChangedHandler4 handler)
	{
		EventSourceBase.ChangedHandler4 current = progressUpdatedHandlers;
		EventSourceBase.ChangedHandler4 previous;
		do
		{
			previous = current;
			EventSourceBase.ChangedHandler4 updated = (EventSourceBase.ChangedHandler4)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref progressUpdatedHandlers, updated, previous);
		}
		while (current != previous);
	}

	public void RemoveProgressUpdatedHandler(EventSourceBase.ChangedHandler4 handler)
	{
		EventSourceBase.ChangedHandler4 current = progressUpdatedHandlers;
		EventSourceBase.ChangedHandler4 previous;
		do
		{
			previous = current;
			EventSourceBase.ChangedHandler4 updated = (EventSourceBase.ChangedHandler4)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref progressUpdatedHandlers, updated, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// This pair works on the field named callback rather than on a field ending in Handlers, but
	/// with the same compare-and-swap pattern.
	/// </summary>
	public void AddCallbackHandler(EventSourceBase.Callback handler)
	{
		EventSourceBase.Callback current = callback;
		EventSourceBase.Callback previous;
		do
		{
			previous = current;
			EventSourceBase.Callback updated = (EventSourceBase.Callback)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref callback, updated, previous);
		}
		while (current != previous);
	}

	public void RemoveCallbackHandler(EventSourceBase.Callback handler)
	{
		EventSourceBase.Callback current = callback;
		EventSourceBase.Callback previous;
		do
		{
			previous = current;
			EventSourceBase.Callback updated = (EventSourceBase.Callback)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref callback, updated, previous);
		}
		while (current != previous);
	}

	public void AddRecordReceivedHandler(EventSourceBase.RecordReceivedHandler handler)
	{
		EventSourceBase.RecordReceivedHandler current = recordReceivedHandlers;
		EventSourceBase.RecordReceivedHandler previous;
		do
		{
			previous = current;
			EventSourceBase.RecordReceivedHandler updated = (EventSourceBase.RecordReceivedHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref recordReceivedHandlers, updated, previous);
		}
		while (current != previous);
	}

	public void RemoveRecordReceivedHandler(EventSourceBase.RecordReceivedHandler handler)
	{
		EventSourceBase.RecordReceivedHandler current = recordReceivedHandlers;
		EventSourceBase.RecordReceivedHandler previous;
		do
		{
			previous = current;
			EventSourceBase.RecordReceivedHandler updated = (EventSourceBase.RecordReceivedHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref recordReceivedHandlers, updated, previous);
		}
		while (current != previous);
	}

	public void AddClosingHandler(EventSourceBase.ClosingHandler handler)
	{
		EventSourceBase.ClosingHandler current = closingHandlers;
		EventSourceBase.ClosingHandler previous;
		do
		{
			previous = current;
			EventSourceBase.ClosingHandler updated = (EventSourceBase.ClosingHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref closingHandlers, updated, previous);
		}
		while (current != previous);
	}
}
