/*
 * Registers and unregisters handlers on EventHub's delegate fields, one field per accessor,
 * without taking a lock. Each accessor reads its field once, builds a new invocation list with
 * Delegate.Combine or Delegate.Remove, and publishes it with Interlocked.CompareExchange, retrying
 * with the newer list whenever another thread changed the field in between. The fields are the
 * only state shared between these methods, and an add and a remove on the same field can run at
 * the same time on different threads. Code that raises one of these events should read the field
 * into a local once, because it may be swapped to a new list or to null at any moment.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;

public partial class EventHub : EventSourceBase, IDisposable
{
  /// <summary>
  /// Removes a handler from onFileName using the same retry loop as the other accessors in this
  /// file.
  /// </summary>
  [SpecialName]
  public void RemoveOpened(EventSourceBase.BaudRequest handler)
  {
    // This plain read may already be stale by the time it is used. That costs at most one extra
    // pass, because CompareExchange below rejects the swap whenever the field no longer matches
    // this value.
    EventSourceBase.BaudRequest current = onFileName;
    EventSourceBase.BaudRequest updated;
    for (;;)
    {
      // previous pins the snapshot that the new list is built from. It must stay the comparand:
      // comparing against a fresh read of the field would let another thread's change be
      // overwritten.
      EventSourceBase.BaudRequest previous = current;
      // Delegate.Remove drops only the last matching occurrence. For example, with A, B, B
      // registered, removing B leaves A, B, and removing the sole remaining handler yields null.
      updated = (EventSourceBase.BaudRequest) Delegate.Remove(previous, handler);
      current = Interlocked.CompareExchange<EventSourceBase.BaudRequest>(ref onFileName, updated, previous);
      // CompareExchange returns what the field held just before the attempt. If that equals previous, no
      // other thread changed the list since the read and updated is now stored. Otherwise current holds the
      // newer list and the loop retries with it, so a concurrent add or remove is never lost.
      if (current == previous)
        break;
    }
  }

  /// <summary>
  /// Adds a handler to closed2. Any number of threads may call this and RemoveClosed at once.
  /// </summary>
  [SpecialName]
  public void AddClosed(EventSourceBase.BaudReply handler)
  {
    EventSourceBase.BaudReply current = closed2;
    EventSourceBase.BaudReply updated;
    for (;;)
    {
      // Each retry rebuilds the new list from the latest snapshot, so a handler added by another
      // thread during the race is kept.
      EventSourceBase.BaudReply previous = current;
      // Delegate.Combine builds a new list and never alters previous. A null handler returns previous as it
      // is, and adding the same handler twice makes it run twice per raise.
      updated = (EventSourceBase.BaudReply) Delegate.Combine(previous, handler);
      current = Interlocked.CompareExchange<EventSourceBase.BaudReply>(ref closed2, updated, previous);
      if (current == previous)
        break;
    }
  }

  /// <summary>
  /// Removes a handler from closed2. It undoes one earlier AddClosed call with an equal handler.
  /// </summary>
  [SpecialName]
  public void RemoveClosed(EventSourceBase.BaudReply handler)
  {
    EventSourceBase.BaudReply current = closed2;
    EventSourceBase.BaudReply updated;
    for (;;)
    {
      EventSourceBase.BaudReply previous = current;
      // If the handler was never registered, or is null, Remove returns previous itself, so the
      // swap stores the same list and the loop ends on its first pass.
      updated = (EventSourceBase.BaudReply) Delegate.Remove(previous, handler);
      current = Interlocked.CompareExchange<EventSourceBase.BaudReply>(ref closed2, updated, previous);
      if (current == previous)
        break;
    }
  }

  /// <summary>
  /// Adds a handler to the loading field.
  /// </summary>
  [SpecialName]
  public void AddLoading(EventSourceBase.LoadingHandler handler)
  {
    EventSourceBase.LoadingHandler current = loading;
    EventSourceBase.LoadingHandler updated;
    for (;;)
    {
      EventSourceBase.LoadingHandler previous = current;
      // On an empty list (null), Combine returns the handler itself rather than a one-element
      // list.
      updated = (EventSourceBase.LoadingHandler) Delegate.Combine(previous, handler);
      current = Interlocked.CompareExchange<EventSourceBase.LoadingHandler>(ref loading, updated, previous);
      if (current == previous)
        break;
    }
  }

  /// <summary>
  /// Removes a handler from the loading field.
  /// </summary>
  [SpecialName]
  public void RemoveLoading(EventSourceBase.LoadingHandler handler)
  {
    EventSourceBase.LoadingHandler current = loading;
    EventSourceBase.LoadingHandler updated;
    for (;;)
    {
      EventSourceBase.LoadingHandler previous = current;
      // Removing the last handler sets loading to null, so a raise must check for null after
      // taking its local copy.
      updated = (EventSourceBase.LoadingHandler) Delegate.Remove(previous, handler);
      current = Interlocked.CompareExchange<EventSourceBase.LoadingHandler>(ref loading, updated, previous);
      if (current == previous)
        break;
    }
  }

  /// <summary>
  /// Adds a handler to the saved field.
  /// </summary>
  [SpecialName]
  public void AddSaved(EventSourceBase.SavedHandler handler)
  {
    EventSourceBase.SavedHandler current = saved;
    EventSourceBase.SavedHandler updated;
    for (;;)
    {
      EventSourceBase.SavedHandler previous = current;
      updated = (EventSourceBase.SavedHandler) Delegate.Combine(previous, handler);
      current = Interlocked.CompareExchange<EventSourceBase.SavedHandler>(ref saved, updated, previous);
      if (current == previous)
        break;
    }
  }

  /// <summary>
  /// Removes a handler from the saved field.
  /// </summary>
  [SpecialName]
  public void RemoveSaved(EventSourceBase.SavedHandler handler)
  {
    EventSourceBase.SavedHandler current = saved;
    EventSourceBase.SavedHandler updated;
    for (;;)
    {
      EventSourceBase.SavedHandler previous = current;
      updated = (EventSourceBase.SavedHandler) Delegate.Remove(previous, handler);
      current = Interlocked.CompareExchange<EventSourceBase.SavedHandler>(ref saved, updated, previous);
      if (current == previous)
        break;
    }
  }

  /// <summary>
  /// The method name differs from the field it writes: this stores into onNumber, and RemoveUpdated
  /// takes handlers out of the same field.
  /// </summary>
  [SpecialName]
  public void AddUpdated(EventSourceBase.ClosedHandler3 handler)
  {
    EventSourceBase.ClosedHandler3 current = onNumber;
    EventSourceBase.ClosedHandler3 updated;
    for (;;)
    {
      EventSourceBase.ClosedHandler3 previous = current;
      updated = (EventSourceBase.ClosedHandler3) Delegate.Combine(previous, handler);
      current = Interlocked.CompareExchange<EventSourceBase.ClosedHandler3>(ref onNumber, updated, previous);
      if (current == previous)
        break;
    }
  }

  /// <summary>
  /// Removes a handler from onNumber, the field that AddUpdated writes.
  /// </summary>
  [SpecialName]
  public void RemoveUpdated(EventSourceBase.ClosedHandler3 handler)
  {
    EventSourceBase.ClosedHandler3 current = onNumber;
    EventSourceBase.ClosedHandler3 updated;
    for (;;)
    {
      EventSourceBase.ClosedHandler3 previous = current;
      updated = (EventSourceBase.ClosedHandler3) Delegate.Remove(previous, handler);
      current = Interlocked.CompareExchange<EventSourceBase.ClosedHandler3>(ref onNumber, updated, previous);
      if (current == previous)
        break;
    }
  }

  /// <summary>
  /// Adds a handler to the deleted field.
  /// </summary>
  [SpecialName]
  public void AddDeleted(EventSourceBase.BytesHandler handler)
  {
    EventSourceBase.BytesHandler current = deleted;
    EventSourceBase.BytesHandler updated;
    for (;;)
    {
      EventSourceBase.BytesHandler previous = current;
      updated = (EventSourceBase.BytesHandler) Delegate.Combine(previous, handler);
      current = Interlocked.CompareExchange<EventSourceBase.BytesHandler>(ref deleted, updated, previous);
      if (current == previous)
        break;
    }
  }

  /// <summary>
  /// Removes a handler from the deleted field.
  /// </summary>
  [SpecialName]
  public void RemoveDeleted(EventSourceBase.BytesHandler handler)
  {
    EventSourceBase.BytesHandler current = deleted;
    EventSourceBase.BytesHandler updated;
    for (;;)
    {
      EventSourceBase.BytesHandler previous = current;
      updated = (EventSourceBase.BytesHandler) Delegate.Remove(previous, handler);
      current = Interlocked.CompareExchange<EventSourceBase.BytesHandler>(ref deleted, updated, previous);
      if (current == previous)
        break;
    }
  }

  /// <summary>
  /// Writes onSimple, not a field named after the method. RemoveRefreshed removes from that same
  /// field.
  /// </summary>
  [SpecialName]
  public void AddRefreshed(EventSourceBase.ErrorRaisedHandler handler)
  {
    EventSourceBase.ErrorRaisedHandler current = onSimple;
    EventSourceBase.ErrorRaisedHandler updated;
    for (;;)
    {
      EventSourceBase.ErrorRaisedHandler previous = current;
      updated = (EventSourceBase.ErrorRaisedHandler) Delegate.Combine(previous, handler);
      current = Interlocked.CompareExchange<EventSourceBase.ErrorRaisedHandler>(ref onSimple, updated, previous);
      if (current == previous)
        break;
    }
  }

  /// <summary>
  /// Removes a handler from onSimple.
  /// </summary>
  [SpecialName]
  public void RemoveRefreshed(EventSourceBase.ErrorRaisedHandler handler)
  {
    EventSourceBase.ErrorRaisedHandler current = onSimple;
    EventSourceBase.ErrorRaisedHandler updated;
    for (;;)
    {
      EventSourceBase.ErrorRaisedHandler previous = current;
      updated = (EventSourceBase.ErrorRaisedHandler) Delegate.Remove(previous, handler);
      current = Interlocked.CompareExchange<EventSourceBase.ErrorRaisedHandler>(ref onSimple, updated, previous);
      if (current == previous)
        break;
    }
  }

  /// <summary>
  /// Adds a handler to the failed field.
  /// </summary>
  [SpecialName]
  public void AddFailed(EventSourceBase.Callback handler)
  {
    EventSourceBase.Callback current = failed;
    EventSourceBase.Callback updated;
    for (;;)
    {
      EventSourceBase.Callback previous = current;
      updated = (EventSourceBase.Callback) Delegate.Combine(previous, handler);
      current = Interlocked.CompareExchange<EventSourceBase.Callback>(ref failed, updated, previous);
      if (current == previous)
        break;
    }
  }

  /// <summary>
  /// Removes a handler from the failed field.
  /// </summary>
  [SpecialName]
  public void RemoveFailed(EventSourceBase.Callback handler)
  {
    EventSourceBase.Callback current = failed;
    EventSourceBase.Callback updated;
    for (;;)
    {
      EventSourceBase.Callback previous = current;
      updated = (EventSourceBase.Callback) Delegate.Remove(previous, handler);
      current = Interlocked.CompareExchange<EventSourceBase.Callback>(ref failed, updated, previous);
      if (current == previous)
        break;
    }
  }

  /// <summary>
  /// Adds a handler to the completed field.
  /// </summary>
  [SpecialName]
  public void AddCompleted(EventSourceBase.BufferRequest handler)
  {
    EventSourceBase.BufferRequest current = completed;
    EventSourceBase.BufferRequest updated;
    for (;;)
    {
      EventSourceBase.BufferRequest previous = current;
      updated = (EventSourceBase.BufferRequest) Delegate.Combine(previous, handler);
      current = Interlocked.CompareExchange<EventSourceBase.BufferRequest>(ref completed, updated, previous);
      if (current == previous)
        break;
    }
  }

  /// <summary>
  /// Removes a handler from the completed field.
  /// </summary>
  [SpecialName]
  public void RemoveCompleted(EventSourceBase.BufferRequest handler)
  {
    EventSourceBase.BufferRequest current = completed;
    EventSourceBase.BufferRequest updated;
    for (;;)
    {
      EventSourceBase.BufferRequest previous = current;
      updated = (EventSourceBase.BufferRequest) Delegate.Remove(previous, handler);
      current = Interlocked.CompareExchange<EventSourceBase.BufferRequest>(ref completed, updated, previous);
      if (current == previous)
        break;
    }
  }

  /// <summary>
  /// Writes loadingHandlers, a field separate from the loading field used by AddLoading. A handler
  /// added here is not affected by RemoveLoading.
  /// </summary>
  [SpecialName]
  public void AddValidated(EventSourceBase.BufferReply handler)
  {
    EventSourceBase.BufferReply current = loadingHandlers;
    EventSourceBase.BufferReply updated;
    for (;;)
    {
      EventSourceBase.BufferReply previous = current;
      updated = (EventSourceBase.BufferReply) Delegate.Combine(previous, handler);
      // Under heavy contention this loop can spin several times. Each failed pass means another
      // thread's update succeeded, so overall progress never stalls.
      current = Interlocked.CompareExchange<EventSourceBase.BufferReply>(ref loadingHandlers, updated, previous);
      if (current == previous)
        break;
    }
  }
}
