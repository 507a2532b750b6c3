/*
 * Adds and removes subscribers on the hub's delegate fields without taking a lock. Every method
 * runs the same compare-and-swap loop: read the field, build a new delegate with Delegate.Combine
 * or Delegate.Remove, and publish it with Interlocked.CompareExchange only if the field still
 * holds the delegate that was read, retrying otherwise. An Add method and its Remove counterpart
 * share a field, for example AddLoaded and RemoveLoaded both use ConnectionState, so a handler
 * registered through one can be taken off through the other.
 */
using System;
using System.Threading;

public partial class EventHub : EventSourceBase, IDisposable
{
	/// <summary>
	/// Removes value from the TimedOut field; a handler that is not subscribed leaves the field as
	/// it was.
	/// </summary>
	public void RemoveOpened(CompleteHandler value)
	{
		// The field is read once here; later passes reuse whatever CompareExchange returned
		// instead of rereading it.
		CompleteHandler handler = TimedOut;
		while (true)
		{
			CompleteHandler previous = handler;
			// Delegate.Remove builds a new delegate and leaves previous untouched; removing the
			// only subscriber gives null, and a handler added twice loses only its last
			// occurrence.
			CompleteHandler value2 = (CompleteHandler)Delegate.Remove(previous, value);
			// CompareExchange stores value2 only if TimedOut still equals previous, and it returns
			// the value it found, so a concurrent change makes the check below fail.
			handler = Interlocked.CompareExchange(ref TimedOut, value2, previous);
			if (handler == previous)
			{
				// Leaves once the write succeeded; if another thread had replaced the field, the
				// loop runs again on the newer delegate so that thread's change is not
				// overwritten.
				break;
			}
		}
	}

	public void AddChanged(ChangeHandler value)
	{
		ChangeHandler handler = changed;
		while (true)
		{
			ChangeHandler previous = handler;
			// Example: with A subscribed, threads adding B and C both build from A; one exchange
			// stores A+B, the other gets A+B back instead of A, loops and stores A+B+C.
			ChangeHandler value2 = (ChangeHandler)Delegate.Combine(previous, value);
			handler = Interlocked.CompareExchange(ref changed, value2, previous);
			if (handler == previous)
			{
				break;
			}
		}
	}

	public void RemoveChanged(ChangeHandler value)
	{
		ChangeHandler handler = changed;
		while (true)
		{
			ChangeHandler previous = handler;
			ChangeHandler value2 = (ChangeHandler)Delegate.Remove(previous, value);
			handler = Interlocked.CompareExchange(ref changed, value2, previous);
			if (handler == previous)
			{
				break;
			}
		}
	}

	/// <summary>
	/// A null value leaves ConnectionState's invocation list as it was, since Combine with null
	/// returns the other operand.
	/// </summary>
	public void AddLoaded(ClearedHandler2 value)
	{
		ClearedHandler2 handler = ConnectionState;
		while (true)
		{
			ClearedHandler2 previous = handler;
			ClearedHandler2 value2 = (ClearedHandler2)Delegate.Combine(previous, value);
			handler = Interlocked.CompareExchange(ref ConnectionState, value2, previous);
			if (handler == previous)
			{
				break;
			}
		}
	}

	public void RemoveLoaded(ClearedHandler2 value)
	{
		ClearedHandler2 handler = ConnectionState;
		while (true)
		{
			ClearedHandler2 previous = handler;
			ClearedHandler2 value2 = (ClearedHandler2)Delegate.Remove(previous, value);
			handler = Interlocked.CompareExchange(ref ConnectionState, value2, previous);
			if (handler == previous)
			{
				break;
			}
		}
	}

	public void AddSaved(ErrorReply value)
	{
		// AddSaved and RemoveSaved both work on onPageError.
		ErrorReply handler = onPageError;
		while (true)
		{
			ErrorReply previous = handler;
			ErrorReply value2 = (ErrorReply)Delegate.Combine(previous, value);
			handler = Interlocked.CompareExchange(ref onPageError, value2, previous);
			if (handler == previous)
			{
				break;
			}
		}
	}

	public void RemoveSaved(ErrorReply value)
	{
		ErrorReply handler = onPageError;
		while (true)
		{
			ErrorReply previous = handler;
			ErrorReply value2 = (ErrorReply)Delegate.Remove(previous, value);
			handler = Interlocked.CompareExchange(ref onPageError, value2, previous);
			if (handler == previous)
			{
				break;
			}
		}
	}

	/// <summary>
	/// AddStarted and RemoveStarted share the started field.
	/// </summary>
	public void AddStarted(StartedHandler value)
	{
		StartedHandler handler = started;
		while (true)
		{
			StartedHandler previous = handler;
			StartedHandler value2 = (StartedHandler)Delegate.Combine(previous, value);
			handler = Interlocked.CompareExchange(ref started, value2, previous);
			if (handler == previous)
			{
				break;
			}
		}
	}

	public void RemoveStarted(StartedHandler value)
	{
		StartedHandler handler = started;
		while (true)
		{
			StartedHandler previous = handler;
			StartedHandler value2 = (StartedHandler)Delegate.Remove(previous, value);
			handler = Interlocked.CompareExchange(ref started, value2, previous);
			if (handler == previous)
			{
				break;
			}
		}
	}

	/// <summary>
	/// AddStopped and RemoveStopped share the stopped field.
	/// </summary>
	public void AddStopped(CloseHandler2 value)
	{
		CloseHandler2 handler = stopped;
		while (true)
		{
			CloseHandler2 previous = handler;
			CloseHandler2 value2 = (CloseHandler2)Delegate.Combine(previous, value);
			handler = Interlocked.CompareExchange(ref stopped, value2, previous);
			if (handler == previous)
			{
				break;
			}
		}
	}

	public void RemoveStopped(CloseHandler2 value)
	{
		CloseHandler2 handler = stopped;
		while (true)
		{
			CloseHandler2 previous = handler;
			CloseHandler2 value2 = (CloseHandler2)Delegate.Remove(previous, value);
			handler = Interlocked.CompareExchange(ref stopped, value2, previous);
			if (handler == previous)
			{
				break;
			}
		}
	}

	/// <summary>
	/// AddFaulted and RemoveFaulted share the faulted field.
	/// </summary>
	public void AddFaulted(ChannelRequest value)
	{
		ChannelRequest handler = faulted;
		while (true)
		{
			ChannelRequest previous = handler;
			ChannelRequest value2 = (ChannelRequest)Delegate.Combine(previous, value);
			handler = Interlocked.CompareExchange(ref faulted, value2, previous);
			if (handler == previous)
			{
				break;
			}
		}
	}

	public void RemoveFaulted(ChannelRequest value)
	{
		ChannelRequest handler = faulted;
		while (true)
		{
			ChannelRequest previous = handler;
			ChannelRequest value2 = (ChannelRequest)Delegate.Remove(previous, value);
			handler = Interlocked.CompareExchange(ref faulted, value2, previous);
			if (handler == previous)
			{
				break;
			}
		}
	}

	/// <summary>
	/// AddFinished and RemoveFinished share the finished field.
	/// </summary>
	public void AddFinished(ConfigRequest value)
	{
		ConfigRequest handler = finished;
		while (true)
		{
			ConfigRequest previous = handler;
			ConfigRequest value2 = (ConfigRequest)Delegate.Combine(previous, value);
			handler = Interlocked.CompareExchange(ref finished, value2, previous);
			if (handler == previous)
			{
				break;
			}
		}
	}

	public void RemoveFinished(ConfigRequest value)
	{
		ConfigRequest handler = finished;
		while (true)
		{
			ConfigRequest previous = handler;
			ConfigRequest value2 = (ConfigRequest)Delegate.Remove(previous, value);
			handler = Interlocked.CompareExchange(ref finished, value2, previous);
			if (handler == previous)
			{
				break;
			}
		}
	}

	public void AddProgressed(ConfigReply value)
	{
		// AddProgressed and RemoveProgressed share onRawData; the loop has no retry limit but ends
		// as soon as no other thread writes the field between the read and the exchange.
		ConfigReply handler = onRawData;
		while (true)
		{
			ConfigReply previous = handler;
			ConfigReply value2 = (ConfigReply)Delegate.Combine(previous, value);
			handler = Interlocked.CompareExchange(ref onRawData, value2, previous);
			if (handler == previous)
			{
				break;
			}
		}
	}

	public void RemoveProgressed(ConfigReply value)
	{
		ConfigReply handler = onRawData;
		while (true)
		{
			ConfigReply previous = handler;
			ConfigReply value2 = (ConfigReply)Delegate.Remove(previous, value);
			handler = Interlocked.CompareExchange(ref onRawData, value2, previous);
			if (handler == previous)
			{
				break;
			}
		}
	}

	/// <summary>
	/// Subscribes value to onFileName with the same retry loop.
	/// </summary>
	public void AddResized(BaudRequest value)
	{
		BaudRequest handler = onFileName;
		while (true)
		{
			BaudRequest previous = handler;
			BaudRequest value2 = (BaudRequest)Delegate.Combine(previous, value);
			handler = Interlocked.CompareExchange(ref onFileName, value2, previous);
			if (handler == previous)
			{
				break;
			}
		}
	}
}
