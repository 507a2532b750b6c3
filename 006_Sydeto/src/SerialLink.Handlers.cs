public partial class SerialLink : EventSourceBase, System.IDisposable {
	/// <summary>
	/// SpecialName sets the metadata flag that the compiler also puts on event add and remove
	/// accessors, so tools may treat this method like one.
	/// </summary>
	[global::System.Runtime.CompilerServices.SpecialName]
	public void AddChangedHandler(EventSourceBase.ChangedHandler3 handler) {
		// The field is read once into a local, and every later step works on that snapshot, so
		// another thread writing the field meanwhile cannot change the list being built.
		EventSourceBase.ChangedHandler3 current = this.changedHandler;
		EventSourceBase.ChangedHandler3 previous;
		do {
			previous = current;
			// Combine appends the handler to the end of the snapshot's invocation list. A null
			// snapshot yields the handler itself, and a null handler leaves the snapshot
			// unchanged. Adding the same handler twice makes it run twice.
			EventSourceBase.ChangedHandler3 value = (EventSourceBase.ChangedHandler3)global::System.Delegate.Combine(previous, handler);
			// CompareExchange stores the new list only if the field still holds the snapshot, and
			// returns what it found there. Suppose two threads both read null. The first stores A.
			// The second's exchange fails and returns A, so it loops again with A as the snapshot
			// and stores [A,B].
			current = global::System.Threading.Interlocked.CompareExchange<EventSourceBase.ChangedHandler3>(ref this.changedHandler, value, previous);
		}
		while (current != previous);
	}
	[global::System.Runtime.CompilerServices.SpecialName]
	public void RemoveChangedHandler(EventSourceBase.ChangedHandler3 handler) {
		// Removal uses the same read, build and exchange loop, so an add and a remove racing on
		// this field cannot drop each other's change.
		EventSourceBase.ChangedHandler3 current = this.changedHandler;
		EventSourceBase.ChangedHandler3 previous;
		do {
			previous = current;
			// Remove takes out the last occurrence of the handler in the list. If the handler is
			// absent, the snapshot comes back unchanged. Removing the only handler yields null,
			// which leaves the field empty.
			EventSourceBase.ChangedHandler3 value = (EventSourceBase.ChangedHandler3)global::System.Delegate.Remove(previous, handler);
			// When Remove found nothing, this exchange writes back the same value it compares
			// against. The loop then ends on its first pass without changing anything.
			current = global::System.Threading.Interlocked.CompareExchange<EventSourceBase.ChangedHandler3>(ref this.changedHandler, value, previous);
		}
		while (current != previous);
	}
	[global::System.Runtime.CompilerServices.SpecialName]
	public void AddLoadedHandler(EventSourceBase.CloseHandler handler) {
		// Each handler field is exchanged on its own, so adding to loadedHandler never forces a
		// retry in code working on changedHandler or any other field.
		EventSourceBase.CloseHandler current = this.loadedHandler;
		EventSourceBase.CloseHandler previous;
		do {
			previous = current;
			// With A added and then B, the field goes from null to A to [A,B]. Handlers run in the
			// order they were added.
			EventSourceBase.CloseHandler value = (EventSourceBase.CloseHandler)global::System.Delegate.Combine(previous, handler);
			current = global::System.Threading.Interlocked.CompareExchange<EventSourceBase.CloseHandler>(ref this.loadedHandler, value, previous);
		}
		while (current != previous);
	}
	[global::System.Runtime.CompilerServices.SpecialName]
	public void RemoveLoadedHandler(EventSourceBase.CloseHandler handler) {
		EventSourceBase.CloseHandler current = this.loadedHandler;
		EventSourceBase.CloseHandler previous;
		do {
			previous = current;
			// Removing A from [A,B,A] gives [A,B], because only the last match is taken out. A
			// handler added twice needs two removals to be gone.
			EventSourceBase.CloseHandler value = (EventSourceBase.CloseHandler)global::System.Delegate.Remove(previous, handler);
			current = global::System.Threading.Interlocked.CompareExchange<EventSourceBase.CloseHandler>(ref this.loadedHandler, value, previous);
		}
		while (current != previous);
	}
	[global::System.Runtime.CompilerServices.SpecialName]
	public void AddSavedHandler(EventSourceBase.ResultHandler handler) {
		EventSourceBase.ResultHandler current = this.savedHandler;
		EventSourceBase.ResultHandler previous;
		do {
			previous = current;
			// Combine returns the base Delegate type. Both of its inputs are ResultHandler here,
			// so the cast back to ResultHandler matches the type of the combined list.
			EventSourceBase.ResultHandler value = (EventSourceBase.ResultHandler)global::System.Delegate.Combine(previous, handler);
			current = global::System.Threading.Interlocked.CompareExchange<EventSourceBase.ResultHandler>(ref this.savedHandler, value, previous);
		}
		while (current != previous);
	}
	[global::System.Runtime.CompilerServices.SpecialName]
	public void RemoveSavedHandler(EventSourceBase.ResultHandler handler) {
		EventSourceBase.ResultHandler current = this.savedHandler;
		EventSourceBase.ResultHandler previous;
		do {
			previous = current;
			// Delegates are immutable, so Remove builds a new list. A caller that copied
			// savedHandler earlier still invokes the old list, including the removed handler.
			EventSourceBase.ResultHandler value = (EventSourceBase.ResultHandler)global::System.Delegate.Remove(previous, handler);
			current = global::System.Threading.Interlocked.CompareExchange<EventSourceBase.ResultHandler>(ref this.savedHandler, value, previous);
		}
		while (current != previous);
	}
	[global::System.Runtime.CompilerServices.SpecialName]
	public void AddDeletedHandler(EventSourceBase.CompleteHandler handler) {
		EventSourceBase.CompleteHandler current = this.deletedHandler;
		EventSourceBase.CompleteHandler previous;
		do {
			previous = current;
			// The retry loop has no limit. Under contention it simply repeats, and each pass
			// rebuilds the list from the latest value, so no handler added by another thread is
			// lost.
			EventSourceBase.CompleteHandler value = (EventSourceBase.CompleteHandler)global::System.Delegate.Combine(previous, handler);
			current = global::System.Threading.Interlocked.CompareExchange<EventSourceBase.CompleteHandler>(ref this.deletedHandler, value, previous);
		}
		while (current != previous);
	}
	[global::System.Runtime.CompilerServices.SpecialName]
	public void RemoveDeletedHandler(EventSourceBase.CompleteHandler handler) {
		EventSourceBase.CompleteHandler current = this.deletedHandler;
		EventSourceBase.CompleteHandler previous;
		do {
			previous = current;
			EventSourceBase.CompleteHandler value = (EventSourceBase.CompleteHandler)global::System.Delegate.Remove(previous, handler);
			// A null handler passed to Remove leaves the snapshot unchanged, so the call completes
			// without altering deletedHandler.
			current = global::System.Threading.Interlocked.CompareExchange<EventSourceBase.CompleteHandler>(ref this.deletedHandler, value, previous);
		}
		while (current != previous);
	}
	[global::System.Runtime.CompilerServices.SpecialName]
	public void AddClosedHandler(EventSourceBase.ClosedHandler handler) {
		EventSourceBase.ClosedHandler current = this.closedHandler;
		EventSourceBase.ClosedHandler previous;
		do {
			previous = current;
			// As with the other fields, a null closedHandler snapshot makes the combined value
			// just the new handler, so the first subscription needs no special case.
			EventSourceBase.ClosedHandler value = (EventSourceBase.ClosedHandler)global::System.Delegate.Combine(previous, handler);
			current = global::System.Threading.Interlocked.CompareExchange<EventSourceBase.ClosedHandler>(ref this.closedHandler, value, previous);
		}
		while (current != previous);
	}
	[global::System.Runtime.CompilerServices.SpecialName]
	public void RemoveClosedHandler(EventSourceBase.ClosedHandler handler) {
		EventSourceBase.ClosedHandler current = this.closedHandler;
		EventSourceBase.ClosedHandler previous;
		do {
			previous = current;
			EventSourceBase.ClosedHandler value = (EventSourceBase.ClosedHandler)global::System.Delegate.Remove(previous, handler);
			// If another thread changed closedHandler between the read and this exchange, the
			// returned value differs from the snapshot. The removal is then redone against that
			// newer list.
			current = global::System.Threading.Interlocked.CompareExchange<EventSourceBase.ClosedHandler>(ref this.closedHandler, value, previous);
		}
		while (current != previous);
	}
	[global::System.Runtime.CompilerServices.SpecialName]
	public void AddOpenedHandler(EventSourceBase.ChangeHandler handler) {
		EventSourceBase.ChangeHandler current = this.openedHandler;
		EventSourceBase.ChangeHandler previous;
		do {
			previous = current;
			// openedHandler is combined and exchanged exactly like the fields above. Subscription
			// order here sets the order in which its handlers will run.
			EventSourceBase.ChangeHandler value = (EventSourceBase.ChangeHandler)global::System.Delegate.Combine(previous, handler);
			current = global::System.Threading.Interlocked.CompareExchange<EventSourceBase.ChangeHandler>(ref this.openedHandler, value, previous);
		}
		while (current != previous);
	}
	[global::System.Runtime.CompilerServices.SpecialName]
	public void RemoveOpenedHandler(EventSourceBase.ChangeHandler handler) {
		EventSourceBase.ChangeHandler current = this.openedHandler;
		EventSourceBase.ChangeHandler previous;
		do {
			previous = current;
			// Removing a handler that was never added to openedHandler leaves the field as it was.
			EventSourceBase.ChangeHandler value = (EventSourceBase.ChangeHandler)global::System.Delegate.Remove(previous, handler);
			current = global::System.Threading.Interlocked.CompareExchange<EventSourceBase.ChangeHandler>(ref this.openedHandler, value, previous);
		}
		while (current != previous);
	}
	[global::System.Runtime.CompilerServices.SpecialName]
	public void AddErrorHandler(EventSourceBase.ClearedHandler2 handler) {
		EventSourceBase.ClearedHandler2 current = this.errorHandler;
		EventSourceBase.ClearedHandler2 previous;
		do {
			previous = current;
			// errorHandler keeps duplicates like every field here, so a handler subscribed twice
			// runs twice until it is removed twice.
			EventSourceBase.ClearedHandler2 value = (EventSourceBase.ClearedHandler2)global::System.Delegate.Combine(previous, handler);
			current = global::System.Threading.Interlocked.CompareExchange<EventSourceBase.ClearedHandler2>(ref this.errorHandler, value, previous);
		}
		while (current != previous);
	}
	[global::System.Runtime.CompilerServices.SpecialName]
	public void RemoveErrorHandler(EventSourceBase.ClearedHandler2 handler) {
		EventSourceBase.ClearedHandler2 current = this.errorHandler;
		EventSourceBase.ClearedHandler2 previous;
		do {
			previous = current;
			// Only the last matching entry in errorHandler is removed, so earlier copies of the
			// same handler stay in place.
			EventSourceBase.ClearedHandler2 value = (EventSourceBase.ClearedHandler2)global::System.Delegate.Remove(previous, handler);
			current = global::System.Threading.Interlocked.CompareExchange<EventSourceBase.ClearedHandler2>(ref this.errorHandler, value, previous);
		}
		while (current != previous);
	}
	[global::System.Runtime.CompilerServices.SpecialName]
	public void AddResetHandler(EventSourceBase.ErrorReply handler) {
		EventSourceBase.ErrorReply current = this.resetHandler;
		EventSourceBase.ErrorReply previous;
		do {
			previous = current;
			EventSourceBase.ErrorReply value = (EventSourceBase.ErrorReply)global::System.Delegate.Combine(previous, handler);
			// resetHandler is updated only through this exchange and its paired remove, which
			// keeps all concurrent changes to it lost-free.
			current = global::System.Threading.Interlocked.CompareExchange<EventSourceBase.ErrorReply>(ref this.resetHandler, value, previous);
		}
		while (current != previous);
	}
	[global::System.Runtime.CompilerServices.SpecialName]
	public void RemoveResetHandler(EventSourceBase.ErrorReply handler) {
		EventSourceBase.ErrorReply current = this.resetHandler;
		EventSourceBase.ErrorReply previous;
		do {
			previous = current;
			EventSourceBase.ErrorReply value = (EventSourceBase.ErrorReply)global::System.Delegate.Remove(previous, handler);
			// Removing the sole entry stores null in resetHandler, so code reading the field must
			// allow for it being empty.
			current = global::System.Threading.Interlocked.CompareExchange<EventSourceBase.ErrorReply>(ref this.resetHandler, value, previous);
		}
		while (current != previous);
	}
	[global::System.Runtime.CompilerServices.SpecialName]
	public void AddUpdatedHandler(EventSourceBase.StartedHandler handler) {
		EventSourceBase.StartedHandler current = this.updatedHandler;
		EventSourceBase.StartedHandler previous;
		do {
			previous = current;
			EventSourceBase.StartedHandler value = (EventSourceBase.StartedHandler)global::System.Delegate.Combine(previous, handler);
			// updatedHandler follows the same rule as the other fields: the exchange succeeds only
			// if the field is unchanged since the read, and otherwise the loop repeats.
			current = global::System.Threading.Interlocked.CompareExchange<EventSourceBase.StartedHandler>(ref this.updatedHandler, value, previous);
		}
		while (current != previous);
	}
	[global::System.Runtime.CompilerServices.SpecialName]
	public void RemoveUpdatedHandler(EventSourceBase.StartedHandler handler) {
		EventSourceBase.StartedHandler current = this.updatedHandler;
		EventSourceBase.StartedHandler previous;
		do {
			previous = current;
			EventSourceBase.StartedHandler value = (EventSourceBase.StartedHandler)global::System.Delegate.Remove(previous, handler);
			// Concurrent removals from updatedHandler serialize through the retries, so each one
			// takes out exactly one occurrence of its handler.
			current = global::System.Threading.Interlocked.CompareExchange<EventSourceBase.StartedHandler>(ref this.updatedHandler, value, previous);
		}
		while (current != previous);
	}
}
