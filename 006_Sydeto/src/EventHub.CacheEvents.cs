/*
 * Registers and unregisters subscriber delegates on EventHub's handler fields without taking a
 * lock. Each Add method builds a new combined delegate from the field's current value and
 * publishes it with Interlocked.CompareExchange. Each Remove method does the same with
 * Delegate.Remove. Delegates are immutable, so a reader that has already copied a field keeps
 * invoking the old list while the swap happens. Each method touches only its own field, so the
 * calls can come in any order from any thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.IO.Ports;
using System.Threading;
using System.Net.Sockets;
using System.Linq.Expressions;
using System.Security.Cryptography;

public partial class EventHub : EventSourceBase, IDisposable
{
	/// <summary>
	/// Delegate.Remove drops the last occurrence of value from the invocation list. If value is
	/// absent, the same instance comes back and the exchange stores it unchanged. Removing the only
	/// handler leaves the field null.
	/// </summary>
	public void RemoveLoading(BufferReply value)
	{
		BufferReply current = loadingHandlers;
		BufferReply previous;
		do
		{
			previous = current;
			BufferReply updated = (BufferReply)Delegate.Remove(previous, value);
			// CompareExchange writes updated only if the field still holds previous, and it
			// returns what the field held. A different result means another thread swapped in a
			// new list, so the loop retries with that list instead of overwriting that thread's
			// change.
			current = Interlocked.CompareExchange(ref loadingHandlers, updated, previous);
		}
		while (!ReferenceEquals(current, previous));
	}

	/// <summary>
	/// Combining with a null field yields value itself, so the first subscriber becomes the whole
	/// list. Adding the same handler twice makes it appear twice, and it is then invoked twice.
	/// </summary>
	public void AddLoaded(BufferStatus value)
	{
		BufferStatus current = loadedHandlers;
		BufferStatus previous;
		do
		{
			previous = current;
			// Suppose threads A and B both read the list [h1], and A wins the exchange with
			// [h1,hA]. B's exchange then returns [h1,hA], which differs from B's previous [h1], so
			// B recombines to [h1,hA,hB] rather than losing hA.
			BufferStatus updated = (BufferStatus)Delegate.Combine(previous, value);
			current = Interlocked.CompareExchange(ref loadedHandlers, updated, previous);
		}
		while (!ReferenceEquals(current, previous));
	}

	public void RemoveLoaded(BufferStatus value)
	{
		BufferStatus current = loadedHandlers;
		BufferStatus previous;
		do
		{
			previous = current;
			BufferStatus updated = (BufferStatus)Delegate.Remove(previous, value);
			current = Interlocked.CompareExchange(ref loadedHandlers, updated, previous);
		}
		while (!ReferenceEquals(current, previous));
	}

	public void AddEvicted(CacheClock value)
	{
		CacheClock current = evictedHandlers;
		CacheClock previous;
		do
		{
			previous = current;
			CacheClock updated = (CacheClock)Delegate.Combine(previous, value);
			current = Interlocked.CompareExchange(ref evictedHandlers, updated, previous);
		}
		while (!ReferenceEquals(current, previous));
	}

	public void RemoveEvicted(CacheClock value)
	{
		CacheClock current = evictedHandlers;
		CacheClock previous;
		do
		{
			previous = current;
			// When a handler was added twice, one call removes only one copy, so a second
			// RemoveEvicted call is needed to stop its invocations entirely.
			CacheClock updated = (CacheClock)Delegate.Remove(previous, value);
			current = Interlocked.CompareExchange(ref evictedHandlers, updated, previous);
		}
		while (!ReferenceEquals(current, previous));
	}

	public void AddCleared(ChangedHandler5 value)
	{
		ChangedHandler5 current = clearedHandlers;
		ChangedHandler5 previous;
		do
		{
			previous = current;
			ChangedHandler5 updated = (ChangedHandler5)Delegate.Combine(previous, value);
			current = Interlocked.CompareExchange(ref clearedHandlers, updated, previous);
		}
		while (!ReferenceEquals(current, previous));
	}

	public void RemoveCleared(ChangedHandler5 value)
	{
		ChangedHandler5 current = clearedHandlers;
		ChangedHandler5 previous;
		do
		{
			previous = current;
			ChangedHandler5 updated = (ChangedHandler5)Delegate.Remove(previous, value);
			current = Interlocked.CompareExchange(ref clearedHandlers, updated, previous);
		}
		while (!ReferenceEquals(current, previous));
	}

	public void AddChanged(ChangedHandler value)
	{
		ChangedHandler current = changedHandlers;
		ChangedHandler previous;
		do
		{
			previous = current;
			ChangedHandler updated = (ChangedHandler)Delegate.Combine(previous, value);
			current = Interlocked.CompareExchange(ref changedHandlers, updated, previous);
		}
		while (!ReferenceEquals(current, previous));
	}

	public void RemoveChanged(ChangedHandler value)
	{
		ChangedHandler current = changedHandlers;
		ChangedHandler previous;
		do
		{
			previous = current;
			ChangedHandler updated = (ChangedHandler)Delegate.Remove(previous, value);
			current = Interlocked.CompareExchange(ref changedHandlers, updated, previous);
		}
		while (!ReferenceEquals(current, previous));
	}

	public void AddStored(ChangedHandler2 value)
	{
		ChangedHandler2 current = storedHandlers;
		ChangedHandler2 previous;
		do
		{
			previous = current;
			ChangedHandler2 updated = (ChangedHandler2)Delegate.Combine(previous, value);
			current = Interlocked.CompareExchange(ref storedHandlers, updated, previous);
		}
		while (!ReferenceEquals(current, previous));
	}

	public void RemoveStored(ChangedHandler2 value)
	{
		ChangedHandler2 current = storedHandlers;
		ChangedHandler2 previous;
		do
		{
			previous = current;
			ChangedHandler2 updated = (ChangedHandler2)Delegate.Remove(previous, value);
			current = Interlocked.CompareExchange(ref storedHandlers, updated, previous);
		}
		while (!ReferenceEquals(current, previous));
	}

	public void AddDeleted(ClearedHandler value)
	{
		ClearedHandler current = deletedHandlers;
		ClearedHandler previous;
		do
		{
			previous = current;
			ClearedHandler updated = (ClearedHandler)Delegate.Combine(previous, value);
			current = Interlocked.CompareExchange(ref deletedHandlers, updated, previous);
		}
		while (!ReferenceEquals(current, previous));
	}

	public void RemoveDeleted(ClearedHandler value)
	{
		ClearedHandler current = deletedHandlers;
		ClearedHandler previous;
		do
		{
			previous = current;
			ClearedHandler updated = (ClearedHandler)Delegate.Remove(previous, value);
			current = Interlocked.CompareExchange(ref deletedHandlers, updated, previous);
		}
		while (!ReferenceEquals(current, previous));
	}

	public void AddExpired(DataNak value)
	{
		DataNak current = expiredHandlers;
		DataNak previous;
		do
		{
			previous = current;
			DataNak updated = (DataNak)Delegate.Combine(previous, value);
			current = Interlocked.CompareExchange(ref expiredHandlers, updated, previous);
		}
		while (!ReferenceEquals(current, previous));
	}

	public void RemoveExpired(DataNak value)
	{
		DataNak current = expiredHandlers;
		DataNak previous;
		do
		{
			previous = current;
			DataNak updated = (DataNak)Delegate.Remove(previous, value);
			current = Interlocked.CompareExchange(ref expiredHandlers, updated, previous);
		}
		while (!ReferenceEquals(current, previous));
	}

	/// <summary>
	/// A null value leaves the list unchanged, since Combine returns the other operand when one
	/// side is null; the loop then exchanges the field with its own current value.
	/// </summary>
	public void AddFailed(ExpiredHandler value)
	{
		ExpiredHandler current = failedHandlers;
		ExpiredHandler previous;
		do
		{
			previous = current;
			ExpiredHandler updated = (ExpiredHandler)Delegate.Combine(previous, value);
			current = Interlocked.CompareExchange(ref failedHandlers, updated, previous);
		}
		while (!ReferenceEquals(current, previous));
	}

	public void RemoveFailed(ExpiredHandler value)
	{
		ExpiredHandler current = failedHandlers;
		ExpiredHandler previous;
		do
		{
			previous = current;
			ExpiredHandler updated = (ExpiredHandler)Delegate.Remove(previous, value);
			current = Interlocked.CompareExchange(ref failedHandlers, updated, previous);
		}
		while (!ReferenceEquals(current, previous));
	}

	/// <summary>
	/// The list built here is kept in the Opened field, so handlers registered through AddRefreshed
	/// are the ones held in Opened.
	/// </summary>
	public void AddRefreshed(ActivatedHandler value)
	{
		ActivatedHandler current = Opened;
		ActivatedHandler previous;
		do
		{
			previous = current;
			ActivatedHandler updated = (ActivatedHandler)Delegate.Combine(previous, value);
			current = Interlocked.CompareExchange(ref Opened, updated, previous);
		}
		while (!ReferenceEquals(current, previous));
	}
}
