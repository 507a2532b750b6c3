/*
 * Subscribes and unsubscribes callbacks for the controller's events by replacing each delegate
 * field with a new combined or reduced delegate. Each Add/Remove pair works on one field: it reads
 * the field, builds a new invocation list, and installs it with Interlocked.CompareExchange only
 * if the field still holds the value it read, retrying otherwise. No lock is taken, yet concurrent
 * subscribers through these methods do not overwrite each other's changes. Delegates are
 * immutable, so code that copied a field before raising keeps its own list while these methods
 * run.
 */
using System;

using System.Threading;


public partial class FobController : EventSourceBase, IDisposable {
	public void AddLoadHandler(CancelHandler value) {
		CancelHandler previous;
		// Snapshot of the field; the loop starts from it and refreshes it from each failed
		// exchange.
		CancelHandler current = this.loadHandler2;
		do {
			previous = current;
			// Delegate.Combine builds a new delegate and leaves previous untouched. Combining null
			// with value yields value, so the first subscriber simply becomes the field's value,
			// and adding null leaves the list as it was.
			CancelHandler combined = (CancelHandler)Delegate.Combine(previous, value);
			// CompareExchange writes combined only if the field still equals previous, and returns
			// whatever it found. Example: threads A and B both read null, and B installs its
			// handler first. A's exchange then returns B, not null, so A loops, combines B with A
			// and installs that list, keeping both.
			current = Interlocked.CompareExchange<CancelHandler>(ref this.loadHandler2, combined, previous);
		} while (!ReferenceEquals(current, previous));
	}

	public void RemoveLoadHandler(CancelHandler value) {
		CancelHandler previous;
		CancelHandler current = this.loadHandler2;
		do {
			previous = current;
			// Delegate.Remove drops the last occurrence of value from the invocation list. If
			// value is absent, the same list comes back, and removing the only handler yields
			// null.
			CancelHandler combined = (CancelHandler)Delegate.Remove(previous, value);
			// Same retry rule as the add: a failed exchange hands back the newer list, which is
			// reduced again, so a concurrent add is not undone.
			current = Interlocked.CompareExchange<CancelHandler>(ref this.loadHandler2, combined, previous);
		} while (!ReferenceEquals(current, previous));
	}

	public void AddStateHandler(MessageHandler value) {
		MessageHandler previous;
		// Same loop as the load handlers, applied to context2, which holds the MessageHandler
		// subscribers.
		MessageHandler current = this.context2;
		do {
			previous = current;
			MessageHandler combined = (MessageHandler)Delegate.Combine(previous, value);
			current = Interlocked.CompareExchange<MessageHandler>(ref this.context2, combined, previous);
		} while (!ReferenceEquals(current, previous));
	}

	public void RemoveStateHandler(MessageHandler value) {
		MessageHandler previous;
		MessageHandler current = this.context2;
		do {
			previous = current;
			// If value was added twice, one call removes only one copy, so the handler stays
			// subscribed until it is removed again.
			MessageHandler combined = (MessageHandler)Delegate.Remove(previous, value);
			current = Interlocked.CompareExchange<MessageHandler>(ref this.context2, combined, previous);
		} while (!ReferenceEquals(current, previous));
	}

	public void AddResultHandler(CompletedHandler value) {
		CompletedHandler previous;
		// resultHandler holds the CompletedHandler subscribers and follows the same
		// compare-and-retry pattern.
		CompletedHandler current = this.resultHandler;
		do {
			previous = current;
			CompletedHandler combined = (CompletedHandler)Delegate.Combine(previous, value);
			current = Interlocked.CompareExchange<CompletedHandler>(ref this.resultHandler, combined, previous);
		} while (!ReferenceEquals(current, previous));
	}

	public void RemoveResultHandler(CompletedHandler value) {
		CompletedHandler previous;
		CompletedHandler current = this.resultHandler;
		do {
			previous = current;
			CompletedHandler combined = (CompletedHandler)Delegate.Remove(previous, value);
			current = Interlocked.CompareExchange<CompletedHandler>(ref this.resultHandler, combined, previous);
		} while (!ReferenceEquals(current, previous));
	}

	public void AddErrorHandler(ChangedHandler3 value) {
		ChangedHandler3 previous;
		// Error handlers are stored in StatusCallback, so subscribing here changes that field's
		// invocation list.
		ChangedHandler3 current = this.StatusCallback;
		do {
			previous = current;
			ChangedHandler3 combined = (ChangedHandler3)Delegate.Combine(previous, value);
			current = Interlocked.CompareExchange<ChangedHandler3>(ref this.StatusCallback, combined, previous);
		} while (!ReferenceEquals(current, previous));
	}

	public void RemoveErrorHandler(ChangedHandler3 value) {
		ChangedHandler3 previous;
		ChangedHandler3 current = this.StatusCallback;
		do {
			previous = current;
			ChangedHandler3 combined = (ChangedHandler3)Delegate.Remove(previous, value);
			current = Interlocked.CompareExchange<ChangedHandler3>(ref this.StatusCallback, combined, previous);
		} while (!ReferenceEquals(current, previous));
	}

	public void AddChangeHandler(ChangeHandler value) {
		ChangeHandler previous;
		// changeHandler3 holds this class's ChangeHandler subscribers, separate from the
		// changeHandler field that AddResetHandler writes.
		ChangeHandler current = this.changeHandler3;
		do {
			previous = current;
			ChangeHandler combined = (ChangeHandler)Delegate.Combine(previous, value);
			current = Interlocked.CompareExchange<ChangeHandler>(ref this.changeHandler3, combined, previous);
		} while (!ReferenceEquals(current, previous));
	}

	public void RemoveChangeHandler(ChangeHandler value) {
		ChangeHandler previous;
		ChangeHandler current = this.changeHandler3;
		do {
			previous = current;
			ChangeHandler combined = (ChangeHandler)Delegate.Remove(previous, value);
			current = Interlocked.CompareExchange<ChangeHandler>(ref this.changeHandler3, combined, previous);
		} while (!ReferenceEquals(current, previous));
	}

	public void AddCloseHandler(CloseHandler value) {
		CloseHandler previous;
		// closeHandler holds the CloseHandler subscribers, updated only through the exchange loop
		// below.
		CloseHandler current = this.closeHandler;
		do {
			previous = current;
			CloseHandler combined = (CloseHandler)Delegate.Combine(previous, value);
			current = Interlocked.CompareExchange<CloseHandler>(ref this.closeHandler, combined, previous);
		} while (!ReferenceEquals(current, previous));
	}

	public void RemoveCloseHandler(CloseHandler value) {
		CloseHandler previous;
		CloseHandler current = this.closeHandler;
		do {
			previous = current;
			CloseHandler combined = (CloseHandler)Delegate.Remove(previous, value);
			current = Interlocked.CompareExchange<CloseHandler>(ref this.closeHandler, combined, previous);
		} while (!ReferenceEquals(current, previous));
	}

	public void AddOpenHandler(ResultHandler value) {
		ResultHandler previous;
		// openHandler holds the ResultHandler subscribers, despite the open-related method name.
		ResultHandler current = this.openHandler;
		do {
			previous = current;
			ResultHandler combined = (ResultHandler)Delegate.Combine(previous, value);
			current = Interlocked.CompareExchange<ResultHandler>(ref this.openHandler, combined, previous);
		} while (!ReferenceEquals(current, previous));
	}

	public void RemoveOpenHandler(ResultHandler value) {
		ResultHandler previous;
		ResultHandler current = this.openHandler;
		do {
			previous = current;
			ResultHandler combined = (ResultHandler)Delegate.Remove(previous, value);
			current = Interlocked.CompareExchange<ResultHandler>(ref this.openHandler, combined, previous);
		} while (!ReferenceEquals(current, previous));
	}

	public void AddUpdateHandler(CompleteHandler value) {
		CompleteHandler previous;
		// updateHandler holds the CompleteHandler subscribers.
		CompleteHandler current = this.updateHandler;
		do {
			previous = current;
			CompleteHandler combined = (CompleteHandler)Delegate.Combine(previous, value);
			current = Interlocked.CompareExchange<CompleteHandler>(ref this.updateHandler, combined, previous);
		} while (!ReferenceEquals(current, previous));
	}

	public void RemoveUpdateHandler(CompleteHandler value) {
		CompleteHandler previous;
		CompleteHandler current = this.updateHandler;
		do {
			previous = current;
			CompleteHandler combined = (CompleteHandler)Delegate.Remove(previous, value);
			current = Interlocked.CompareExchange<CompleteHandler>(ref this.updateHandler, combined, previous);
		} while (!ReferenceEquals(current, previous));
	}

	public void AddSaveHandler(ClosedHandler value) {
		ClosedHandler previous;
		// saveHandler2 holds the ClosedHandler subscribers.
		ClosedHandler current = this.saveHandler2;
		do {
			previous = current;
			ClosedHandler combined = (ClosedHandler)Delegate.Combine(previous, value);
			current = Interlocked.CompareExchange<ClosedHandler>(ref this.saveHandler2, combined, previous);
		} while (!ReferenceEquals(current, previous));
	}

	public void RemoveSaveHandler(ClosedHandler value) {
		ClosedHandler previous;
		ClosedHandler current = this.saveHandler2;
		do {
			previous = current;
			ClosedHandler combined = (ClosedHandler)Delegate.Remove(previous, value);
			current = Interlocked.CompareExchange<ClosedHandler>(ref this.saveHandler2, combined, previous);
		} while (!ReferenceEquals(current, previous));
	}

	/// <summary>
	/// Reset handlers use the base class's EventSourceBase.ChangeHandler type and are stored in the
	/// changeHandler field.
	/// </summary>
	public void AddResetHandler(EventSourceBase.ChangeHandler value) {
		EventSourceBase.ChangeHandler previous;
		EventSourceBase.ChangeHandler current = this.changeHandler;
		do {
			previous = current;
			EventSourceBase.ChangeHandler combined = (EventSourceBase.ChangeHandler)Delegate.Combine(previous, value);
			// The loop ends only when the exchange returns the same reference that combined was
			// built from, meaning no other thread changed the field in between.
			current = Interlocked.CompareExchange<EventSourceBase.ChangeHandler>(ref this.changeHandler, combined, previous);
		} while (!ReferenceEquals(current, previous));
	}
}
