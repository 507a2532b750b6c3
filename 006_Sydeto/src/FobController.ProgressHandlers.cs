/*
 * Lets subscribers attach and detach callbacks on one delegate field per kind of controller event,
 * without taking a lock. Every method follows one pattern: read the field, build a new combined or
 * reduced delegate from that snapshot, and publish it with Interlocked.CompareExchange, retrying
 * until no other thread has changed the field in between. Because delegates are immutable, code
 * that reads a field and invokes it sees a complete chain even while another thread adds or
 * removes handlers.
 */
using System;
using System.Threading;

public partial class FobController : EventSourceBase, IDisposable {
	/// <summary>
	/// Delegate subtraction removes the last occurrence of the handler's invocation list from the
	/// chain. If the handler is absent, the chain comes back unchanged, and removing the only
	/// handler leaves the field null.
	/// </summary>
	public void RemoveChangeHandler(EventSourceBase.ChangeHandler handler) {
		EventSourceBase.ChangeHandler current = changeHandler;
		EventSourceBase.ChangeHandler previous;
		do {
			previous = current;
			// CompareExchange writes only if the field still equals previous, and it returns what
			// the field held. Example: previous is A+B, but another thread stores A+B+C first, so
			// the call returns A+B+C, the loop sees a mismatch and retries, and removing B then
			// produces A+C.
			current = Interlocked.CompareExchange(ref changeHandler, previous - handler, previous);
		} while (!ReferenceEquals(current, previous));
	}

	/// <summary>
	/// Adding a handler that is already subscribed appends it again, so it runs twice whenever the
	/// field is invoked and needs two removals; adding null leaves the chain as it was.
	/// </summary>
	public void AddLoadHandler(EventSourceBase.ClearedHandler2 handler) {
		EventSourceBase.ClearedHandler2 current = loadHandler;
		EventSourceBase.ClearedHandler2 previous;
		do {
			previous = current;
			// The sum is a new delegate and previous stays untouched, so a failed swap simply
			// discards it and the next pass rebuilds from the value CompareExchange returned.
			current = Interlocked.CompareExchange(ref loadHandler, previous + handler, previous);
		} while (!ReferenceEquals(current, previous));
	}

	public void RemoveLoadHandler(EventSourceBase.ClearedHandler2 handler) {
		EventSourceBase.ClearedHandler2 current = loadHandler;
		EventSourceBase.ClearedHandler2 previous;
		do {
			previous = current;
			// ReferenceEquals compares the returned reference rather than using delegate equality,
			// so the loop ends only when this thread's own swap has succeeded.
			current = Interlocked.CompareExchange(ref loadHandler, previous - handler, previous);
		} while (!ReferenceEquals(current, previous));
	}

	public void AddSaveHandler(EventSourceBase.ErrorReply handler) {
		EventSourceBase.ErrorReply current = saveHandler;
		EventSourceBase.ErrorReply previous;
		do {
			previous = current;
			current = Interlocked.CompareExchange(ref saveHandler, previous + handler, previous);
		} while (!ReferenceEquals(current, previous));
	}

	public void RemoveSaveHandler(EventSourceBase.ErrorReply handler) {
		EventSourceBase.ErrorReply current = saveHandler;
		EventSourceBase.ErrorReply previous;
		do {
			previous = current;
			current = Interlocked.CompareExchange(ref saveHandler, previous - handler, previous);
		} while (!ReferenceEquals(current, previous));
	}

	public void AddStartHandler(EventSourceBase.StartedHandler handler) {
		EventSourceBase.StartedHandler current = startHandler;
		EventSourceBase.StartedHandler previous;
		do {
			previous = current;
			current = Interlocked.CompareExchange(ref startHandler, previous + handler, previous);
		} while (!ReferenceEquals(current, previous));
	}

	public void RemoveStartHandler(EventSourceBase.StartedHandler handler) {
		EventSourceBase.StartedHandler current = startHandler;
		EventSourceBase.StartedHandler previous;
		do {
			previous = current;
			current = Interlocked.CompareExchange(ref startHandler, previous - handler, previous);
		} while (!ReferenceEquals(current, previous));
	}

	public void AddStopHandler(EventSourceBase.CloseHandler2 handler) {
		EventSourceBase.CloseHandler2 current = stopHandler;
		EventSourceBase.CloseHandler2 previous;
		do {
			previous = current;
			current = Interlocked.CompareExchange(ref stopHandler, previous + handler, previous);
		} while (!ReferenceEquals(current, previous));
	}

	public void RemoveStopHandler(EventSourceBase.CloseHandler2 handler) {
		EventSourceBase.CloseHandler2 current = stopHandler;
		EventSourceBase.CloseHandler2 previous;
		do {
			previous = current;
			current = Interlocked.CompareExchange(ref stopHandler, previous - handler, previous);
		} while (!ReferenceEquals(current, previous));
	}

	public void AddResetHandler(EventSourceBase.ChannelRequest handler) {
		EventSourceBase.ChannelRequest current = resetHandler;
		EventSourceBase.ChannelRequest previous;
		do {
			previous = current;
			current = Interlocked.CompareExchange(ref resetHandler, previous + handler, previous);
		} while (!ReferenceEquals(current, previous));
	}

	public void RemoveResetHandler(EventSourceBase.ChannelRequest handler) {
		EventSourceBase.ChannelRequest current = resetHandler;
		EventSourceBase.ChannelRequest previous;
		do {
			previous = current;
			current = Interlocked.CompareExchange(ref resetHandler, previous - handler, previous);
		} while (!ReferenceEquals(current, previous));
	}

	/// <summary>
	/// Same lock-free pattern on errorHandler; the loop has no retry limit, so under constant
	/// contention a call keeps spinning until one swap lands.
	/// </summary>
	public void AddErrorHandler(EventSourceBase.ConfigRequest handler) {
		EventSourceBase.ConfigRequest current = errorHandler;
		EventSourceBase.ConfigRequest previous;
		do {
			previous = current;
			current = Interlocked.CompareExchange(ref errorHandler, previous + handler, previous);
		} while (!ReferenceEquals(current, previous));
	}

	public void RemoveErrorHandler(EventSourceBase.ConfigRequest handler) {
		EventSourceBase.ConfigRequest current = errorHandler;
		EventSourceBase.ConfigRequest previous;
		do {
			previous = current;
			current = Interlocked.CompareExchange(ref errorHandler, previous - handler, previous);
		} while (!ReferenceEquals(current, previous));
	}

	/// <summary>
	/// The progress subscription is stored in dataSink, so any invocation of dataSink calls these
	/// handlers.
	/// </summary>
	public void AddProgressHandler(EventSourceBase.ConfigReply handler) {
		EventSourceBase.ConfigReply current = dataSink;
		EventSourceBase.ConfigReply previous;
		do {
			previous = current;
			current = Interlocked.CompareExchange(ref dataSink, previous + handler, previous);
		} while (!ReferenceEquals(current, previous));
	}

	public void RemoveProgressHandler(EventSourceBase.ConfigReply handler) {
		EventSourceBase.ConfigReply current = dataSink;
		EventSourceBase.ConfigReply previous;
		do {
			previous = current;
			current = Interlocked.CompareExchange(ref dataSink, previous - handler, previous);
		} while (!ReferenceEquals(current, previous));
	}

	public void AddCompleteHandler(EventSourceBase.BaudRequest handler) {
		EventSourceBase.BaudRequest current = completeHandler;
		EventSourceBase.BaudRequest previous;
		do {
			previous = current;
			current = Interlocked.CompareExchange(ref completeHandler, previous + handler, previous);
		} while (!ReferenceEquals(current, previous));
	}

	public void RemoveCompleteHandler(EventSourceBase.BaudRequest handler) {
		EventSourceBase.BaudRequest current = completeHandler;
		EventSourceBase.BaudRequest previous;
		do {
			previous = current;
			current = Interlocked.CompareExchange(ref completeHandler, previous - handler, previous);
		} while (!ReferenceEquals(current, previous));
	}

	public void AddRefreshHandler(EventSourceBase.BaudReply handler) {
		EventSourceBase.BaudReply current = refreshHandler;
		EventSourceBase.BaudReply previous;
		do {
			previous = current;
			current = Interlocked.CompareExchange(ref refreshHandler, previous + handler, previous);
		} while (!ReferenceEquals(current, previous));
	}

	/// <summary>
	/// As with the other Remove methods, a handler subscribed twice stays subscribed once after a
	/// single call.
	/// </summary>
	public void RemoveRefreshHandler(EventSourceBase.BaudReply handler) {
		EventSourceBase.BaudReply current = refreshHandler;
		EventSourceBase.BaudReply previous;
		do {
			previous = current;
			current = Interlocked.CompareExchange(ref refreshHandler, previous - handler, previous);
		} while (!ReferenceEquals(current, previous));
	}
}
