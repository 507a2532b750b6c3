using System;
using System.Threading;

public partial class PageLoader : EventSourceBase, IDisposable {
  /// <summary>
  /// Removes value from the closing subscribers without taking a lock. Every Add and Remove method
  /// in this file repeats this retry pattern on its own backing field.
  /// </summary>
  public void RemoveClosingHandler(EventSourceBase.ClosingHandler value) {
    // The field is read only once here. Later rounds use the newer value that CompareExchange
    // returns instead of reading the field again.
    EventSourceBase.ClosingHandler current = closingHandlers;
    EventSourceBase.ClosingHandler previous;
    // The loop test compares references, as CompareExchange does. Delegate == compares invocation
    // lists, so a different instance with the same handlers would end the loop before this change
    // was stored.
    do {
      previous = current;
      // Delegate.Remove builds a new delegate and never alters previous, so a thread raising the
      // event from an older copy still calls a complete list. If value is null or not subscribed,
      // the result is previous itself and the loop still ends after one round. Removing the only
      // handler leaves null.
      EventSourceBase.ClosingHandler updated = (EventSourceBase.ClosingHandler) Delegate.Remove(previous, value);
      // The store happens only if the field still holds previous. If another thread changed it
      // first, the returned value is that newer list and the loop rebuilds from it, so neither
      // change is lost.
      current = Interlocked.CompareExchange(ref closingHandlers, updated, previous);
    } while (!ReferenceEquals(current, previous));
  }

  /// <summary>
  /// This uses the same pattern as RemoveClosingHandler, applied to cardInfo.
  /// </summary>
  public void AddOpeningHandler(EventSourceBase.CompletedHandler2 value) {
    EventSourceBase.CompletedHandler2 current = cardInfo;
    EventSourceBase.CompletedHandler2 previous;
    do {
      previous = current;
      // Delegate.Combine appends value even if it is already subscribed, so a handler added twice
      // runs twice and needs two removals. A null value leaves the list unchanged, and on an empty
      // (null) field the result is value itself.
      EventSourceBase.CompletedHandler2 updated = (EventSourceBase.CompletedHandler2) Delegate.Combine(previous, value);
      current = Interlocked.CompareExchange(ref cardInfo, updated, previous);
    } while (!ReferenceEquals(current, previous));
  }

  public void RemoveOpeningHandler(EventSourceBase.CompletedHandler2 value) {
    EventSourceBase.CompletedHandler2 current = cardInfo;
    EventSourceBase.CompletedHandler2 previous;
    do {
      previous = current;
      // When value was added more than once, Delegate.Remove drops only its last occurrence from
      // the list.
      EventSourceBase.CompletedHandler2 updated = (EventSourceBase.CompletedHandler2) Delegate.Remove(previous, value);
      current = Interlocked.CompareExchange(ref cardInfo, updated, previous);
    } while (!ReferenceEquals(current, previous));
  }

  public void AddChangedHandler(EventSourceBase.ChangeHandler3 value) {
    EventSourceBase.ChangeHandler3 current = cardState;
    EventSourceBase.ChangeHandler3 previous;
    do {
      previous = current;
      EventSourceBase.ChangeHandler3 updated = (EventSourceBase.ChangeHandler3) Delegate.Combine(previous, value);
      current = Interlocked.CompareExchange(ref cardState, updated, previous);
    } while (!ReferenceEquals(current, previous));
  }

  public void RemoveChangedHandler(EventSourceBase.ChangeHandler3 value) {
    EventSourceBase.ChangeHandler3 current = cardState;
    EventSourceBase.ChangeHandler3 previous;
    do {
      previous = current;
      EventSourceBase.ChangeHandler3 updated = (EventSourceBase.ChangeHandler3) Delegate.Remove(previous, value);
      current = Interlocked.CompareExchange(ref cardState, updated, previous);
    } while (!ReferenceEquals(current, previous));
  }

  public void AddSavedHandler(EventSourceBase.ChangeArgs value) {
    EventSourceBase.ChangeArgs current = savedHandler;
    EventSourceBase.ChangeArgs previous;
    do {
      previous = current;
      EventSourceBase.ChangeArgs updated = (EventSourceBase.ChangeArgs) Delegate.Combine(previous, value);
      current = Interlocked.CompareExchange(ref savedHandler, updated, previous);
    } while (!ReferenceEquals(current, previous));
  }

  public void RemoveSavedHandler(EventSourceBase.ChangeArgs value) {
    EventSourceBase.ChangeArgs current = savedHandler;
    EventSourceBase.ChangeArgs previous;
    do {
      previous = current;
      EventSourceBase.ChangeArgs updated = (EventSourceBase.ChangeArgs) Delegate.Remove(previous, value);
      current = Interlocked.CompareExchange(ref savedHandler, updated, previous);
    } while (!ReferenceEquals(current, previous));
  }

  public void AddFlushedHandler(EventSourceBase.ChannelRequest value) {
    EventSourceBase.ChannelRequest current = flushedHandler;
    EventSourceBase.ChannelRequest previous;
    do {
      previous = current;
      EventSourceBase.ChannelRequest updated = (EventSourceBase.ChannelRequest) Delegate.Combine(previous, value);
      current = Interlocked.CompareExchange(ref flushedHandler, updated, previous);
    } while (!ReferenceEquals(current, previous));
  }

  public void RemoveFlushedHandler(EventSourceBase.ChannelRequest value) {
    EventSourceBase.ChannelRequest current = flushedHandler;
    EventSourceBase.ChannelRequest previous;
    do {
      previous = current;
      EventSourceBase.ChannelRequest updated = (EventSourceBase.ChannelRequest) Delegate.Remove(previous, value);
      current = Interlocked.CompareExchange(ref flushedHandler, updated, previous);
    } while (!ReferenceEquals(current, previous));
  }

  public void AddExpiredHandler(EventSourceBase.CompletedHandler value) {
    EventSourceBase.CompletedHandler current = expiredHandler;
    EventSourceBase.CompletedHandler previous;
    do {
      previous = current;
      EventSourceBase.CompletedHandler updated = (EventSourceBase.CompletedHandler) Delegate.Combine(previous, value);
      current = Interlocked.CompareExchange(ref expiredHandler, updated, previous);
    } while (!ReferenceEquals(current, previous));
  }

  public void RemoveExpiredHandler(EventSourceBase.CompletedHandler value) {
    EventSourceBase.CompletedHandler current = expiredHandler;
    EventSourceBase.CompletedHandler previous;
    do {
      previous = current;
      EventSourceBase.CompletedHandler updated = (EventSourceBase.CompletedHandler) Delegate.Remove(previous, value);
      current = Interlocked.CompareExchange(ref expiredHandler, updated, previous);
    } while (!ReferenceEquals(current, previous));
  }

  public void AddUpdatedHandler(EventSourceBase.ChangedHandler3 value) {
    EventSourceBase.ChangedHandler3 current = updatedHandler;
    EventSourceBase.ChangedHandler3 previous;
    do {
      previous = current;
      EventSourceBase.ChangedHandler3 updated = (EventSourceBase.ChangedHandler3) Delegate.Combine(previous, value);
      current = Interlocked.CompareExchange(ref updatedHandler, updated, previous);
    } while (!ReferenceEquals(current, previous));
  }

  public void RemoveUpdatedHandler(EventSourceBase.ChangedHandler3 value) {
    EventSourceBase.ChangedHandler3 current = updatedHandler;
    EventSourceBase.ChangedHandler3 previous;
    do {
      previous = current;
      EventSourceBase.ChangedHandler3 updated = (EventSourceBase.ChangedHandler3) Delegate.Remove(previous, value);
      current = Interlocked.CompareExchange(ref updatedHandler, updated, previous);
    } while (!ReferenceEquals(current, previous));
  }

  public void AddEvictedHandler(EventSourceBase.CloseHandler value) {
    EventSourceBase.CloseHandler current = evictedHandler;
    EventSourceBase.CloseHandler previous;
    do {
      previous = current;
      EventSourceBase.CloseHandler updated = (EventSourceBase.CloseHandler) Delegate.Combine(previous, value);
      current = Interlocked.CompareExchange(ref evictedHandler, updated, previous);
    } while (!ReferenceEquals(current, previous));
  }

  public void RemoveEvictedHandler(EventSourceBase.CloseHandler value) {
    EventSourceBase.CloseHandler current = evictedHandler;
    EventSourceBase.CloseHandler previous;
    do {
      previous = current;
      EventSourceBase.CloseHandler updated = (EventSourceBase.CloseHandler) Delegate.Remove(previous, value);
      current = Interlocked.CompareExchange(ref evictedHandler, updated, previous);
    } while (!ReferenceEquals(current, previous));
  }

  public void AddRefreshedHandler(EventSourceBase.ResultHandler value) {
    EventSourceBase.ResultHandler current = dataInfo;
    EventSourceBase.ResultHandler previous;
    do {
      previous = current;
      EventSourceBase.ResultHandler updated = (EventSourceBase.ResultHandler) Delegate.Combine(previous, value);
      current = Interlocked.CompareExchange(ref dataInfo, updated, previous);
    } while (!ReferenceEquals(current, previous));
  }

  public void RemoveRefreshedHandler(EventSourceBase.ResultHandler value) {
    EventSourceBase.ResultHandler current = dataInfo;
    EventSourceBase.ResultHandler previous;
    do {
      previous = current;
      EventSourceBase.ResultHandler updated = (EventSourceBase.ResultHandler) Delegate.Remove(previous, value);
      current = Interlocked.CompareExchange(ref dataInfo, updated, previous);
    } while (!ReferenceEquals(current, previous));
  }

  public void AddStartedHandler(EventSourceBase.StartedHandler value) {
    EventSourceBase.StartedHandler current = listener;
    EventSourceBase.StartedHandler previous;
    do {
      previous = current;
      EventSourceBase.StartedHandler updated = (EventSourceBase.StartedHandler) Delegate.Combine(previous, value);
      current = Interlocked.CompareExchange(ref listener, updated, previous);
    } while (!ReferenceEquals(current, previous));
  }
}
