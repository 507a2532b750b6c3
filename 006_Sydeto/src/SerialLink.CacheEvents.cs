/*
 * Keeps nine multicast delegate fields (changed, updated, refreshed, expired, evicted, deleted,
 * inserted, cleared, failed) and gives each an Add and a Remove method, so callers can subscribe
 * and unsubscribe from any thread without a lock. Every method follows one pattern: read the
 * field, build a new delegate with Delegate.Combine or Delegate.Remove, and store it with
 * Interlocked.CompareExchange only if the field still holds the value that was read. If another
 * thread changed the field first, the loop retries from the newer value, so no concurrent
 * subscription is overwritten.
 */
using System;
using System.Threading;

public partial class SerialLink : EventSourceBase, IDisposable
{
	/// <summary>
	/// Delegate.Combine with a null handler returns the list unchanged, and adding the same handler
	/// twice gives two entries, so it is then invoked twice.
	/// </summary>
	public void AddChanged(ChangedHandler2 handler)
	{
		// Delegates are immutable, so this snapshot stays valid while the combined list is built,
		// even if the field changes meanwhile.
		ChangedHandler2 current = changed;
		ChangedHandler2 previous;
		do
		{
			previous = current;
			ChangedHandler2 combined = (ChangedHandler2)Delegate.Combine(previous, handler);
			// CompareExchange returns what the field held before the call, which equals previous
			// only if the swap happened. Example: A reads X, B stores X+h2, A's exchange returns
			// X+h2, so A loops and combines onto X+h2 instead of discarding h2.
			current = Interlocked.CompareExchange(ref changed, combined, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// Delegate.Remove drops the last occurrence of handler. If it is absent or null, the same list
	/// comes back and storing it again changes nothing. Removing the only handler leaves the field
	/// null.
	/// </summary>
	public void RemoveChanged(ChangedHandler2 handler)
	{
		ChangedHandler2 current = changed;
		ChangedHandler2 previous;
		do
		{
			previous = current;
			ChangedHandler2 remaining = (ChangedHandler2)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref changed, remaining, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// Same retry loop for the updated field, which holds ClearedHandler delegates.
	/// </summary>
	public void AddUpdated(ClearedHandler handler)
	{
		ClearedHandler current = updated;
		ClearedHandler previous;
		do
		{
			previous = current;
			ClearedHandler combined = (ClearedHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref updated, combined, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// A handler added twice to updated needs two calls here to be fully removed.
	/// </summary>
	public void RemoveUpdated(ClearedHandler handler)
	{
		ClearedHandler current = updated;
		ClearedHandler previous;
		do
		{
			previous = current;
			ClearedHandler remaining = (ClearedHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref updated, remaining, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// Subscribes to refreshed, whose delegates are of type DataNak.
	/// </summary>
	public void AddRefreshed(DataNak handler)
	{
		DataNak current = refreshed;
		DataNak previous;
		do
		{
			previous = current;
			DataNak combined = (DataNak)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref refreshed, combined, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// Removing from refreshed retries just like adding when another thread races it.
	/// </summary>
	public void RemoveRefreshed(DataNak handler)
	{
		DataNak current = refreshed;
		DataNak previous;
		do
		{
			previous = current;
			DataNak remaining = (DataNak)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref refreshed, remaining, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// Same compare-and-swap subscription for expired.
	/// </summary>
	public void AddExpired(ExpiredHandler handler)
	{
		ExpiredHandler current = expired;
		ExpiredHandler previous;
		do
		{
			previous = current;
			ExpiredHandler combined = (ExpiredHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref expired, combined, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// Unsubscribes from expired; the field becomes null once its last handler is removed.
	/// </summary>
	public void RemoveExpired(ExpiredHandler handler)
	{
		ExpiredHandler current = expired;
		ExpiredHandler previous;
		do
		{
			previous = current;
			ExpiredHandler remaining = (ExpiredHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref expired, remaining, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// Subscribes to evicted, typed ActivatedHandler.
	/// </summary>
	public void AddEvicted(ActivatedHandler handler)
	{
		ActivatedHandler current = evicted;
		ActivatedHandler previous;
		do
		{
			previous = current;
			ActivatedHandler combined = (ActivatedHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref evicted, combined, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// Removes one occurrence from evicted.
	/// </summary>
	public void RemoveEvicted(ActivatedHandler handler)
	{
		ActivatedHandler current = evicted;
		ActivatedHandler previous;
		do
		{
			previous = current;
			ActivatedHandler remaining = (ActivatedHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref evicted, remaining, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// Subscribes to deleted, typed LoadedHandler.
	/// </summary>
	public void AddDeleted(LoadedHandler handler)
	{
		LoadedHandler current = deleted;
		LoadedHandler previous;
		do
		{
			previous = current;
			LoadedHandler combined = (LoadedHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref deleted, combined, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// Removes one occurrence from deleted.
	/// </summary>
	public void RemoveDeleted(LoadedHandler handler)
	{
		LoadedHandler current = deleted;
		LoadedHandler previous;
		do
		{
			previous = current;
			LoadedHandler remaining = (LoadedHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref deleted, remaining, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// Subscribes to inserted, typed ChecksumRequest.
	/// </summary>
	public void AddInserted(ChecksumRequest handler)
	{
		ChecksumRequest current = inserted;
		ChecksumRequest previous;
		do
		{
			previous = current;
			ChecksumRequest combined = (ChecksumRequest)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref inserted, combined, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// Removes one occurrence from inserted.
	/// </summary>
	public void RemoveInserted(ChecksumRequest handler)
	{
		ChecksumRequest current = inserted;
		ChecksumRequest previous;
		do
		{
			previous = current;
			ChecksumRequest remaining = (ChecksumRequest)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref inserted, remaining, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// Subscribes to cleared, typed ChecksumReply.
	/// </summary>
	public void AddCleared(ChecksumReply handler)
	{
		ChecksumReply current = cleared;
		ChecksumReply previous;
		do
		{
			previous = current;
			ChecksumReply combined = (ChecksumReply)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref cleared, combined, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// Removes one occurrence from cleared.
	/// </summary>
	public void RemoveCleared(ChecksumReply handler)
	{
		ChecksumReply current = cleared;
		ChecksumReply previous;
		do
		{
			previous = current;
			ChecksumReply remaining = (ChecksumReply)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref cleared, remaining, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// Subscribes to failed with the same retry loop.
	/// </summary>
	public void AddFailed(FailedHandler handler)
	{
		FailedHandler current = failed;
		FailedHandler previous;
		do
		{
			previous = current;
			FailedHandler combined = (FailedHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref failed, combined, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// Removes one occurrence from failed. Because the loop compares delegate references, it ends
	/// as soon as no other thread changed the field between the read and the exchange.
	/// </summary>
	public void RemoveFailed(FailedHandler handler)
	{
		FailedHandler current = failed;
		FailedHandler previous;
		do
		{
			previous = current;
			FailedHandler remaining = (FailedHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref failed, remaining, previous);
		}
		while (current != previous);
	}
}
