using System;
using System.Threading;

public partial class PageLoader : EventSourceBase, IDisposable
{
	public void RemoveRefreshed(EventSourceBase.StartedHandler value)
	{
		// The field is read once here. Each retry works from the value CompareExchange returned
		// rather than rereading it.
		EventSourceBase.StartedHandler current = listener;
		EventSourceBase.StartedHandler previous;
		do
		{
			previous = current;
			// Delegate.Remove takes out only the last matching occurrence. For example, removing A
			// from A, B, A leaves A, B. If value is null or not present, the same list comes back
			// unchanged. Removing the only handler yields null.
			EventSourceBase.StartedHandler updated = (EventSourceBase.StartedHandler)Delegate.Remove(previous, value);
			// Delegates are immutable, so the new list is built aside and published only if the
			// field still holds the snapshot. If another thread added or removed meanwhile, the
			// exchange fails and returns the newer list. The loop then rebuilds from that list, so
			// no concurrent registration is lost.
			current = Interlocked.CompareExchange(ref listener, updated, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// Same retry scheme as RemoveRefreshed, but it adds to closeHandler.
	/// </summary>
	public void AddSaved(EventSourceBase.CloseHandler2 value)
	{
		EventSourceBase.CloseHandler2 current = closeHandler;
		EventSourceBase.CloseHandler2 previous;
		do
		{
			previous = current;
			// Combine with a null list returns value itself, and with a null value returns the
			// list as it is. Adding the same handler twice keeps both entries, so it runs twice
			// and needs two removals.
			EventSourceBase.CloseHandler2 updated = (EventSourceBase.CloseHandler2)Delegate.Combine(previous, value);
			current = Interlocked.CompareExchange(ref closeHandler, updated, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// Removes from closeHandler under the same retry scheme.
	/// </summary>
	public void RemoveSaved(EventSourceBase.CloseHandler2 value)
	{
		EventSourceBase.CloseHandler2 current = closeHandler;
		EventSourceBase.CloseHandler2 previous;
		do
		{
			previous = current;
			EventSourceBase.CloseHandler2 updated = (EventSourceBase.CloseHandler2)Delegate.Remove(previous, value);
			current = Interlocked.CompareExchange(ref closeHandler, updated, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// Adds to completeHandler. It retries until no other thread changed the field in between.
	/// </summary>
	public void AddLoaded(EventSourceBase.CompleteHandler value)
	{
		EventSourceBase.CompleteHandler current = completeHandler;
		EventSourceBase.CompleteHandler previous;
		do
		{
			previous = current;
			EventSourceBase.CompleteHandler updated = (EventSourceBase.CompleteHandler)Delegate.Combine(previous, value);
			current = Interlocked.CompareExchange(ref completeHandler, updated, previous);
		}
		while (current != previous);
	}

	public void RemoveLoaded(EventSourceBase.CompleteHandler value)
	{
		EventSourceBase.CompleteHandler current = completeHandler;
		EventSourceBase.CompleteHandler previous;
		do
		{
			previous = current;
			EventSourceBase.CompleteHandler updated = (EventSourceBase.CompleteHandler)Delegate.Remove(previous, value);
			current = Interlocked.CompareExchange(ref completeHandler, updated, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// The Flushed subscriptions are kept in failHandler.
	/// </summary>
	public void AddFlushed(EventSourceBase.ClosedHandler value)
	{
		EventSourceBase.ClosedHandler current = failHandler;
		EventSourceBase.ClosedHandler previous;
		do
		{
			previous = current;
			EventSourceBase.ClosedHandler updated = (EventSourceBase.ClosedHandler)Delegate.Combine(previous, value);
			current = Interlocked.CompareExchange(ref failHandler, updated, previous);
		}
		while (current != previous);
	}

	public void RemoveFlushed(EventSourceBase.ClosedHandler value)
	{
		EventSourceBase.ClosedHandler current = failHandler;
		EventSourceBase.ClosedHandler previous;
		do
		{
			previous = current;
			EventSourceBase.ClosedHandler updated = (EventSourceBase.ClosedHandler)Delegate.Remove(previous, value);
			current = Interlocked.CompareExchange(ref failHandler, updated, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// Adds to resized with the same compare-and-swap loop.
	/// </summary>
	public void AddResized(EventSourceBase.ChangeHandler value)
	{
		EventSourceBase.ChangeHandler current = resized;
		EventSourceBase.ChangeHandler previous;
		do
		{
			previous = current;
			EventSourceBase.ChangeHandler updated = (EventSourceBase.ChangeHandler)Delegate.Combine(previous, value);
			current = Interlocked.CompareExchange(ref resized, updated, previous);
		}
		while (current != previous);
	}

	public void RemoveResized(EventSourceBase.ChangeHandler value)
	{
		EventSourceBase.ChangeHandler current = resized;
		EventSourceBase.ChangeHandler previous;
		do
		{
			previous = current;
			EventSourceBase.ChangeHandler updated = (EventSourceBase.ChangeHandler)Delegate.Remove(previous, value);
			current = Interlocked.CompareExchange(ref resized, updated, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// Adds to cleared2 with the same compare-and-swap loop.
	/// </summary>
	public void AddCleared(EventSourceBase.ClearedHandler2 value)
	{
		EventSourceBase.ClearedHandler2 current = cleared2;
		EventSourceBase.ClearedHandler2 previous;
		do
		{
			previous = current;
			EventSourceBase.ClearedHandler2 updated = (EventSourceBase.ClearedHandler2)Delegate.Combine(previous, value);
			current = Interlocked.CompareExchange(ref cleared2, updated, previous);
		}
		while (current != previous);
	}

	public void RemoveCleared(EventSourceBase.ClearedHandler2 value)
	{
		EventSourceBase.ClearedHandler2 current = cleared2;
		EventSourceBase.ClearedHandler2 previous;
		do
		{
			previous = current;
			EventSourceBase.ClearedHandler2 updated = (EventSourceBase.ClearedHandler2)Delegate.Remove(previous, value);
			current = Interlocked.CompareExchange(ref cleared2, updated, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// Adds to expired2 with the same compare-and-swap loop.
	/// </summary>
	public void AddExpired(EventSourceBase.ErrorReply value)
	{
		EventSourceBase.ErrorReply current = expired2;
		EventSourceBase.ErrorReply previous;
		do
		{
			previous = current;
			EventSourceBase.ErrorReply updated = (EventSourceBase.ErrorReply)Delegate.Combine(previous, value);
			current = Interlocked.CompareExchange(ref expired2, updated, previous);
		}
		while (current != previous);
	}

	public void RemoveExpired(EventSourceBase.ErrorReply value)
	{
		EventSourceBase.ErrorReply current = expired2;
		EventSourceBase.ErrorReply previous;
		do
		{
			previous = current;
			EventSourceBase.ErrorReply updated = (EventSourceBase.ErrorReply)Delegate.Remove(previous, value);
			current = Interlocked.CompareExchange(ref expired2, updated, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// Adds to evicted2 with the same compare-and-swap loop.
	/// </summary>
	public void AddEvicted(EventSourceBase.SavedHandler value)
	{
		EventSourceBase.SavedHandler current = evicted2;
		EventSourceBase.SavedHandler previous;
		do
		{
			previous = current;
			EventSourceBase.SavedHandler updated = (EventSourceBase.SavedHandler)Delegate.Combine(previous, value);
			current = Interlocked.CompareExchange(ref evicted2, updated, previous);
		}
		while (current != previous);
	}

	public void RemoveEvicted(EventSourceBase.SavedHandler value)
	{
		EventSourceBase.SavedHandler current = evicted2;
		EventSourceBase.SavedHandler previous;
		do
		{
			previous = current;
			EventSourceBase.SavedHandler updated = (EventSourceBase.SavedHandler)Delegate.Remove(previous, value);
			current = Interlocked.CompareExchange(ref evicted2, updated, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// Adds to catalog with the same compare-and-swap loop.
	/// </summary>
	public void AddReset(EventSourceBase.BytesHandler value)
	{
		EventSourceBase.BytesHandler current = catalog;
		EventSourceBase.BytesHandler previous;
		do
		{
			previous = current;
			EventSourceBase.BytesHandler updated = (EventSourceBase.BytesHandler)Delegate.Combine(previous, value);
			current = Interlocked.CompareExchange(ref catalog, updated, previous);
		}
		while (current != previous);
	}

	public void RemoveReset(EventSourceBase.BytesHandler value)
	{
		EventSourceBase.BytesHandler current = catalog;
		EventSourceBase.BytesHandler previous;
		do
		{
			previous = current;
			EventSourceBase.BytesHandler updated = (EventSourceBase.BytesHandler)Delegate.Remove(previous, value);
			current = Interlocked.CompareExchange(ref catalog, updated, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// Adds to closed with the same compare-and-swap loop.
	/// </summary>
	public void AddClosed(EventSourceBase.ClosedHandler3 value)
	{
		EventSourceBase.ClosedHandler3 current = closed;
		EventSourceBase.ClosedHandler3 previous;
		do
		{
			previous = current;
			EventSourceBase.ClosedHandler3 updated = (EventSourceBase.ClosedHandler3)Delegate.Combine(previous, value);
			current = Interlocked.CompareExchange(ref closed, updated, previous);
		}
		while (current != previous);
	}
}
