using System;
using System.Threading;

public partial class PageLoader : EventSourceBase, IDisposable
{
	/// <summary>
	/// Each Add/Remove pair below follows one pattern. Delegates are immutable, so a new invocation
	/// list is built and published with a compare-and-swap instead of a lock.
	/// </summary>
	public void RemoveAuHandler(EventSourceBase.ChecksumRequest handler)
	{
		// The field is read once, before the loop. Later passes use the value returned by the
		// failed swap, so no further read is needed.
		EventSourceBase.ChecksumRequest current = auHandlers;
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
			current = Interlocked.CompareExchange(ref auHandlers, updated, previous);
		}
		while (current != previous);
	}

	public void AddAvHandler(EventSourceBase.ChecksumReply handler)
	{
		EventSourceBase.ChecksumReply current = avHandlers;
		EventSourceBase.ChecksumReply previous;
		do
		{
			previous = current;
			// With no subscribers, previous is null and Combine returns handler itself. A null
			// handler leaves the list unchanged.
			EventSourceBase.ChecksumReply updated = (EventSourceBase.ChecksumReply)Delegate.Combine(previous, handler);
			// A plain assignment here could drop a handler that another thread added at the same
			// moment. The compare-and-swap retries instead.
			current = Interlocked.CompareExchange(ref avHandlers, updated, previous);
		}
		while (current != previous);
	}

	public void RemoveAvHandler(EventSourceBase.ChecksumReply handler)
	{
		EventSourceBase.ChecksumReply current = avHandlers;
		EventSourceBase.ChecksumReply previous;
		do
		{
			previous = current;
			EventSourceBase.ChecksumReply updated = (EventSourceBase.ChecksumReply)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref avHandlers, updated, previous);
		}
		while (current != previous);
	}

	public void AddAwHandler(EventSourceBase.FailedHandler handler)
	{
		EventSourceBase.FailedHandler current = awHandlers;
		EventSourceBase.FailedHandler previous;
		do
		{
			previous = current;
			// Adding the same handler twice subscribes it twice. Each Remove call then takes out
			// one copy, so it stays invoked until removed as often as added.
			EventSourceBase.FailedHandler updated = (EventSourceBase.FailedHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref awHandlers, updated, previous);
		}
		while (current != previous);
	}

	public void RemoveAwHandler(EventSourceBase.FailedHandler handler)
	{
		EventSourceBase.FailedHandler current = awHandlers;
		EventSourceBase.FailedHandler previous;
		do
		{
			previous = current;
			EventSourceBase.FailedHandler updated = (EventSourceBase.FailedHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref awHandlers, updated, previous);
		}
		while (current != previous);
	}

	public void AddAaHandler(EventSourceBase.ChangedHandler handler)
	{
		EventSourceBase.ChangedHandler current = aaHandlers;
		EventSourceBase.ChangedHandler previous;
		do
		{
			previous = current;
			EventSourceBase.ChangedHandler updated = (EventSourceBase.ChangedHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref aaHandlers, updated, previous);
		}
		while (current != previous);
	}

	public void RemoveAaHandler(EventSourceBase.ChangedHandler handler)
	{
		EventSourceBase.ChangedHandler current = aaHandlers;
		EventSourceBase.ChangedHandler previous;
		do
		{
			previous = current;
			EventSourceBase.ChangedHandler updated = (EventSourceBase.ChangedHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref aaHandlers, updated, previous);
		}
		while (current != previous);
	}

	public void AddAbHandler(EventSourceBase.CancelHandler handler)
	{
		EventSourceBase.CancelHandler current = abHandlers;
		EventSourceBase.CancelHandler previous;
		do
		{
			previous = current;
			EventSourceBase.CancelHandler updated = (EventSourceBase.CancelHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref abHandlers, updated, previous);
		}
		while (current != previous);
	}

	public void RemoveAbHandler(EventSourceBase.CancelHandler handler)
	{
		EventSourceBase.CancelHandler current = abHandlers;
		EventSourceBase.CancelHandler previous;
		do
		{
			previous = current;
			EventSourceBase.CancelHandler updated = (EventSourceBase.CancelHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref abHandlers, updated, previous);
		}
		while (current != previous);
	}

	public void AddAxHandler(EventSourceBase.ChangeHandler2 handler)
	{
		EventSourceBase.ChangeHandler2 current = axHandlers;
		EventSourceBase.ChangeHandler2 previous;
		do
		{
			previous = current;
			EventSourceBase.ChangeHandler2 updated = (EventSourceBase.ChangeHandler2)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref axHandlers, updated, previous);
		}
		while (current != previous);
	}

	public void RemoveAxHandler(EventSourceBase.ChangeHandler2 handler)
	{
		EventSourceBase.ChangeHandler2 current = axHandlers;
		EventSourceBase.ChangeHandler2 previous;
		do
		{
			previous = current;
			EventSourceBase.ChangeHandler2 updated = (EventSourceBase.ChangeHandler2)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref axHandlers, updated, previous);
		}
		while (current != previous);
	}

	public void AddAyHandler(EventSourceBase.ChangedHandler4 handler)
	{
		EventSourceBase.ChangedHandler4 current = ayHandlers;
		EventSourceBase.ChangedHandler4 previous;
		do
		{
			previous = current;
			EventSourceBase.ChangedHandler4 updated = (EventSourceBase.ChangedHandler4)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref ayHandlers, updated, previous);
		}
		while (current != previous);
	}

	public void RemoveAyHandler(EventSourceBase.ChangedHandler4 handler)
	{
		EventSourceBase.ChangedHandler4 current = ayHandlers;
		EventSourceBase.ChangedHandler4 previous;
		do
		{
			previous = current;
			EventSourceBase.ChangedHandler4 updated = (EventSourceBase.ChangedHandler4)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref ayHandlers, updated, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// This pair works on the field named callback rather than on a field ending in Handlers, but
	/// with the same compare-and-swap pattern.
	/// </summary>
	public void AddOHandler(EventSourceBase.Callback handler)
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

	public void RemoveOHandler(EventSourceBase.Callback handler)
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

	public void AddAzHandler(EventSourceBase.HandlerAz handler)
	{
		EventSourceBase.HandlerAz current = azHandlers;
		EventSourceBase.HandlerAz previous;
		do
		{
			previous = current;
			EventSourceBase.HandlerAz updated = (EventSourceBase.HandlerAz)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref azHandlers, updated, previous);
		}
		while (current != previous);
	}

	public void RemoveAzHandler(EventSourceBase.HandlerAz handler)
	{
		EventSourceBase.HandlerAz current = azHandlers;
		EventSourceBase.HandlerAz previous;
		do
		{
			previous = current;
			EventSourceBase.HandlerAz updated = (EventSourceBase.HandlerAz)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref azHandlers, updated, previous);
		}
		while (current != previous);
	}

	public void AddA0Handler(EventSourceBase.ClosingHandler handler)
	{
		EventSourceBase.ClosingHandler current = a0Handlers;
		EventSourceBase.ClosingHandler previous;
		do
		{
			previous = current;
			EventSourceBase.ClosingHandler updated = (EventSourceBase.ClosingHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref a0Handlers, updated, previous);
		}
		while (current != previous);
	}
}
