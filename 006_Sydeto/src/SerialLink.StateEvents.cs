/*
 * Lets callers subscribe to and unsubscribe from three events without taking a lock. Each accessor
 * reads its backing delegate field, builds a new combined or reduced delegate, and publishes it
 * with a compare-and-swap, retrying until no other thread has changed the field in between.
 */
using System;
using System.Threading;

public partial class SerialLink : EventSourceBase, IDisposable
{
	public event StateChangedHandler StateChanged
	{
		add
		{
			StateChangedHandler original;
			StateChangedHandler updated;
			while (true)
			{
				original = stateChangedHandler;
				updated = (StateChangedHandler)Delegate.Combine(original, value);
				// If another thread swapped the field after the read, CompareExchange returns that
				// newer value, the comparison fails, and the loop retries on a fresh snapshot, so
				// no concurrent subscription is lost.
				if (original == Interlocked.CompareExchange(ref stateChangedHandler, updated, original))
				{
					break;
				}
			}
		}
		remove
		{
			StateChangedHandler original;
			StateChangedHandler updated;
			while (true)
			{
				original = stateChangedHandler;
				// Removing a handler that is not subscribed gives back the same list, so the swap
				// succeeds without changing anything.
				updated = (StateChangedHandler)Delegate.Remove(original, value);
				if (original == Interlocked.CompareExchange(ref stateChangedHandler, updated, original))
				{
					break;
				}
			}
		}
	}

	/// <summary>
	/// Uses the same retry pattern, on progressChangedHandler.
	/// </summary>
	public event LoadState ProgressChanged
	{
		add
		{
			LoadState original;
			LoadState updated;
			while (true)
			{
				original = progressChangedHandler;
				updated = (LoadState)Delegate.Combine(original, value);
				if (original == Interlocked.CompareExchange(ref progressChangedHandler, updated, original))
				{
					break;
				}
			}
		}
		remove
		{
			LoadState original;
			LoadState updated;
			while (true)
			{
				original = progressChangedHandler;
				updated = (LoadState)Delegate.Remove(original, value);
				if (original == Interlocked.CompareExchange(ref progressChangedHandler, updated, original))
				{
					break;
				}
			}
		}
	}

	/// <summary>
	/// Uses the same pattern, with errorRaisedHandler as the backing field.
	/// </summary>
	public event CancelledHandler ErrorRaised3
	{
		add
		{
			CancelledHandler original;
			CancelledHandler updated;
			while (true)
			{
				original = errorRaisedHandler;
				updated = (CancelledHandler)Delegate.Combine(original, value);
				if (original == Interlocked.CompareExchange(ref errorRaisedHandler, updated, original))
				{
					break;
				}
			}
		}
		remove
		{
			CancelledHandler original;
			CancelledHandler updated;
			while (true)
			{
				original = errorRaisedHandler;
				updated = (CancelledHandler)Delegate.Remove(original, value);
				if (original == Interlocked.CompareExchange(ref errorRaisedHandler, updated, original))
				{
					break;
				}
			}
		}
	}
}
