/*
 * Nine public events on SerialLink each store their subscribers in a delegate backing field and
 * update it without a lock, using a compare-and-swap retry loop. Each add or remove reads the
 * field, builds a new combined or reduced delegate from that snapshot, and publishes it with
 * Interlocked.CompareExchange only if the field still holds the snapshot. Otherwise it retries
 * from the value CompareExchange returned. Concurrent subscribe and unsubscribe calls therefore
 * never overwrite each other's changes. Every accessor pair in the file follows the same pattern
 * and differs only in delegate type and field.
 */
using System;
using System.Threading;

public partial class SerialLink : EventSourceBase, System.IDisposable {
	public event BytesHandler ValueChanged {
		add {
			// A stale first read is harmless, because a mismatch only costs one more pass through
			// the loop.
			BytesHandler current = valueChangedHandlers;
			BytesHandler expected;
			do {
				expected = current;
				// Delegates are immutable, so Combine returns a new invocation list and leaves
				// expected untouched. Combining null with a handler yields that handler. Adding
				// the same handler twice subscribes it twice.
				BytesHandler combined = (BytesHandler)Delegate.Combine(expected, value);
				// CompareExchange returns the value it found in the field. If that value equals
				// the snapshot, the swap happened and the loop ends. If not, current holds the
				// newer list for the next try. For example, if two threads add A and B to a null
				// field at once, the first installs A. The second finds A instead of null,
				// recombines A with B, and installs A+B.
				current = Interlocked.CompareExchange(ref valueChangedHandlers, combined, expected);
			} while (current != expected);
		}
		remove {
			BytesHandler current = valueChangedHandlers;
			BytesHandler expected;
			do {
				expected = current;
				// Remove drops the last occurrence of the handler. If the handler is not
				// subscribed, it returns expected unchanged and the swap rewrites the same
				// instance. Removing the only subscriber leaves null.
				BytesHandler reduced = (BytesHandler)Delegate.Remove(expected, value);
				// The same retry rule as in add applies, so a removal racing with an add keeps the
				// other thread's handler.
				current = Interlocked.CompareExchange(ref valueChangedHandlers, reduced, expected);
			} while (current != expected);
		}
	}

	public event Callback StatusChanged {
		add {
			Callback current = statusChangedHandlers;
			Callback expected;
			do {
				expected = current;
				Callback combined = (Callback)Delegate.Combine(expected, value);
				// StatusChanged repeats the ValueChanged loop for Callback subscribers.
				current = Interlocked.CompareExchange(ref statusChangedHandlers, combined, expected);
			} while (current != expected);
		}
		remove {
			Callback current = statusChangedHandlers;
			Callback expected;
			do {
				expected = current;
				Callback reduced = (Callback)Delegate.Remove(expected, value);
				current = Interlocked.CompareExchange(ref statusChangedHandlers, reduced, expected);
			} while (current != expected);
		}
	}

	public event ErrorRaisedHandler ErrorRaised {
		add {
			ErrorRaisedHandler current = errorRaisedHandlers;
			ErrorRaisedHandler expected;
			do {
				expected = current;
				ErrorRaisedHandler combined = (ErrorRaisedHandler)Delegate.Combine(expected, value);
				// ErrorRaised uses the identical swap. Subscribers to one event never contend with
				// subscribers to another, because each event has its own field.
				current = Interlocked.CompareExchange(ref errorRaisedHandlers, combined, expected);
			} while (current != expected);
		}
		remove {
			ErrorRaisedHandler current = errorRaisedHandlers;
			ErrorRaisedHandler expected;
			do {
				expected = current;
				ErrorRaisedHandler reduced = (ErrorRaisedHandler)Delegate.Remove(expected, value);
				current = Interlocked.CompareExchange(ref errorRaisedHandlers, reduced, expected);
			} while (current != expected);
		}
	}

	public event BufferRequest DataLoaded {
		add {
			BufferRequest current = dataLoadedHandlers;
			BufferRequest expected;
			do {
				expected = current;
				BufferRequest combined = (BufferRequest)Delegate.Combine(expected, value);
				// DataLoaded publishes through its own backing field with the same
				// combine-then-swap step.
				current = Interlocked.CompareExchange(ref dataLoadedHandlers, combined, expected);
			} while (current != expected);
		}
		remove {
			BufferRequest current = dataLoadedHandlers;
			BufferRequest expected;
			do {
				expected = current;
				BufferRequest reduced = (BufferRequest)Delegate.Remove(expected, value);
				current = Interlocked.CompareExchange(ref dataLoadedHandlers, reduced, expected);
			} while (current != expected);
		}
	}

	public event BufferReply CountChanged {
		add {
			BufferReply current = countChangedHandlers;
			BufferReply expected;
			do {
				expected = current;
				BufferReply combined = (BufferReply)Delegate.Combine(expected, value);
				// CountChanged uses the same loop. A retry here occurs only when another thread
				// changed countChangedHandlers between the read and the swap.
				current = Interlocked.CompareExchange(ref countChangedHandlers, combined, expected);
			} while (current != expected);
		}
		remove {
			BufferReply current = countChangedHandlers;
			BufferReply expected;
			do {
				expected = current;
				BufferReply reduced = (BufferReply)Delegate.Remove(expected, value);
				current = Interlocked.CompareExchange(ref countChangedHandlers, reduced, expected);
			} while (current != expected);
		}
	}

	public event BufferStatus SelectionChanged {
		add {
			BufferStatus current = selectionChangedHandlers;
			BufferStatus expected;
			do {
				expected = current;
				BufferStatus combined = (BufferStatus)Delegate.Combine(expected, value);
				// SelectionChanged follows the identical combine-and-swap pattern.
				current = Interlocked.CompareExchange(ref selectionChangedHandlers, combined, expected);
			} while (current != expected);
		}
		remove {
			BufferStatus current = selectionChangedHandlers;
			BufferStatus expected;
			do {
				expected = current;
				BufferStatus reduced = (BufferStatus)Delegate.Remove(expected, value);
				current = Interlocked.CompareExchange(ref selectionChangedHandlers, reduced, expected);
			} while (current != expected);
		}
	}

	public event CacheClock Closed {
		add {
			CacheClock current = closedHandlers;
			CacheClock expected;
			do {
				expected = current;
				CacheClock combined = (CacheClock)Delegate.Combine(expected, value);
				// Closed uses the same lock-free add.
				current = Interlocked.CompareExchange(ref closedHandlers, combined, expected);
			} while (current != expected);
		}
		remove {
			CacheClock current = closedHandlers;
			CacheClock expected;
			do {
				expected = current;
				CacheClock reduced = (CacheClock)Delegate.Remove(expected, value);
				current = Interlocked.CompareExchange(ref closedHandlers, reduced, expected);
			} while (current != expected);
		}
	}

	public event ChangedHandler5 Progress {
		add {
			ChangedHandler5 current = progressHandlers;
			ChangedHandler5 expected;
			do {
				expected = current;
				ChangedHandler5 combined = (ChangedHandler5)Delegate.Combine(expected, value);
				// Progress stores ChangedHandler5 subscribers with the same loop.
				current = Interlocked.CompareExchange(ref progressHandlers, combined, expected);
			} while (current != expected);
		}
		remove {
			ChangedHandler5 current = progressHandlers;
			ChangedHandler5 expected;
			do {
				expected = current;
				ChangedHandler5 reduced = (ChangedHandler5)Delegate.Remove(expected, value);
				current = Interlocked.CompareExchange(ref progressHandlers, reduced, expected);
			} while (current != expected);
		}
	}

	public event ChangedHandler Refreshed {
		add {
			ChangedHandler current = refreshedHandlers;
			ChangedHandler expected;
			do {
				expected = current;
				ChangedHandler combined = (ChangedHandler)Delegate.Combine(expected, value);
				current = Interlocked.CompareExchange(ref refreshedHandlers, combined, expected);
			} while (current != expected);
		}
		remove {
			ChangedHandler current = refreshedHandlers;
			ChangedHandler expected;
			do {
				expected = current;
				ChangedHandler reduced = (ChangedHandler)Delegate.Remove(expected, value);
				// Refreshed's removal behaves like the others: an absent handler leaves the list
				// unchanged, and the last removal leaves null.
				current = Interlocked.CompareExchange(ref refreshedHandlers, reduced, expected);
			} while (current != expected);
		}
	}
}
