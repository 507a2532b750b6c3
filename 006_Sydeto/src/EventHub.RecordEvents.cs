using System;
using System.Runtime.CompilerServices;
using System.Threading;

public partial class EventHub : EventSourceBase, IDisposable
{
  /// <summary>
  /// Every accessor in this class follows one pattern: read the field, build a new immutable list,
  /// publish it with a compare-exchange, and repeat on contention.
  /// </summary>
  [SpecialName]
  public void RemoveOpened(EventSourceBase.BaudRequest handler)
  {
    // This first read needs no lock. A stale value only costs one more pass, because the exchange
    // below then fails and hands back the current list.
    EventSourceBase.BaudRequest p1 = onFileName;
    EventSourceBase.BaudRequest p2;
    for (;;)
    {
      // p3 pins the snapshot that the new list is built from. It must stay the comparand:
      // comparing against a fresh read of the field would let another thread's change be
      // overwritten.
      EventSourceBase.BaudRequest p3 = p1;
      // Delegate.Remove drops only the last matching occurrence, so a handler added twice needs
      // two removals. Removing a handler that is not in the list returns the list unchanged, and
      // removing the only handler yields null.
      p2 = (EventSourceBase.BaudRequest) Delegate.Remove(p3, handler);
      p1 = Interlocked.CompareExchange<EventSourceBase.BaudRequest>(ref onFileName, p2, p3);
      // CompareExchange returns what the field held just before the attempt. If that equals p3, no
      // other thread changed the list since the read and p2 is now stored. Otherwise p1 holds the
      // newer list and the loop retries with it, so a concurrent add or remove is never lost.
      if (p1 == p3)
        break;
    }
  }

  /// <summary>
  /// Same lock-free loop, adding to the closed2 list.
  /// </summary>
  [SpecialName]
  public void AddClosed(EventSourceBase.BaudReply handler)
  {
    EventSourceBase.BaudReply p1 = closed2;
    EventSourceBase.BaudReply p2;
    for (;;)
    {
      EventSourceBase.BaudReply p3 = p1;
      // Delegate.Combine builds a new list and never alters p3. A null handler returns p3 as it
      // is, and adding the same handler twice makes it run twice per raise.
      p2 = (EventSourceBase.BaudReply) Delegate.Combine(p3, handler);
      p1 = Interlocked.CompareExchange<EventSourceBase.BaudReply>(ref closed2, p2, p3);
      if (p1 == p3)
        break;
    }
  }

  [SpecialName]
  public void RemoveClosed(EventSourceBase.BaudReply handler)
  {
    EventSourceBase.BaudReply p1 = closed2;
    EventSourceBase.BaudReply p2;
    for (;;)
    {
      EventSourceBase.BaudReply p3 = p1;
      p2 = (EventSourceBase.BaudReply) Delegate.Remove(p3, handler);
      p1 = Interlocked.CompareExchange<EventSourceBase.BaudReply>(ref closed2, p2, p3);
      if (p1 == p3)
        break;
    }
  }

  [SpecialName]
  public void AddLoading(EventSourceBase.LoadingHandler handler)
  {
    EventSourceBase.LoadingHandler p1 = loading;
    EventSourceBase.LoadingHandler p2;
    for (;;)
    {
      EventSourceBase.LoadingHandler p3 = p1;
      p2 = (EventSourceBase.LoadingHandler) Delegate.Combine(p3, handler);
      p1 = Interlocked.CompareExchange<EventSourceBase.LoadingHandler>(ref loading, p2, p3);
      if (p1 == p3)
        break;
    }
  }

  [SpecialName]
  public void RemoveLoading(EventSourceBase.LoadingHandler handler)
  {
    EventSourceBase.LoadingHandler p1 = loading;
    EventSourceBase.LoadingHandler p2;
    for (;;)
    {
      EventSourceBase.LoadingHandler p3 = p1;
      p2 = (EventSourceBase.LoadingHandler) Delegate.Remove(p3, handler);
      p1 = Interlocked.CompareExchange<EventSourceBase.LoadingHandler>(ref loading, p2, p3);
      if (p1 == p3)
        break;
    }
  }

  [SpecialName]
  public void AddSaved(EventSourceBase.SavedHandler handler)
  {
    EventSourceBase.SavedHandler p1 = saved;
    EventSourceBase.SavedHandler p2;
    for (;;)
    {
      EventSourceBase.SavedHandler p3 = p1;
      p2 = (EventSourceBase.SavedHandler) Delegate.Combine(p3, handler);
      p1 = Interlocked.CompareExchange<EventSourceBase.SavedHandler>(ref saved, p2, p3);
      if (p1 == p3)
        break;
    }
  }

  [SpecialName]
  public void RemoveSaved(EventSourceBase.SavedHandler handler)
  {
    EventSourceBase.SavedHandler p1 = saved;
    EventSourceBase.SavedHandler p2;
    for (;;)
    {
      EventSourceBase.SavedHandler p3 = p1;
      p2 = (EventSourceBase.SavedHandler) Delegate.Remove(p3, handler);
      p1 = Interlocked.CompareExchange<EventSourceBase.SavedHandler>(ref saved, p2, p3);
      if (p1 == p3)
        break;
    }
  }

  [SpecialName]
  public void AddUpdated(EventSourceBase.ClosedHandler3 handler)
  {
    EventSourceBase.ClosedHandler3 p1 = onNumber;
    EventSourceBase.ClosedHandler3 p2;
    for (;;)
    {
      EventSourceBase.ClosedHandler3 p3 = p1;
      p2 = (EventSourceBase.ClosedHandler3) Delegate.Combine(p3, handler);
      p1 = Interlocked.CompareExchange<EventSourceBase.ClosedHandler3>(ref onNumber, p2, p3);
      if (p1 == p3)
        break;
    }
  }

  [SpecialName]
  public void RemoveUpdated(EventSourceBase.ClosedHandler3 handler)
  {
    EventSourceBase.ClosedHandler3 p1 = onNumber;
    EventSourceBase.ClosedHandler3 p2;
    for (;;)
    {
      EventSourceBase.ClosedHandler3 p3 = p1;
      p2 = (EventSourceBase.ClosedHandler3) Delegate.Remove(p3, handler);
      p1 = Interlocked.CompareExchange<EventSourceBase.ClosedHandler3>(ref onNumber, p2, p3);
      if (p1 == p3)
        break;
    }
  }

  [SpecialName]
  public void AddDeleted(EventSourceBase.BytesHandler handler)
  {
    EventSourceBase.BytesHandler p1 = deleted;
    EventSourceBase.BytesHandler p2;
    for (;;)
    {
      EventSourceBase.BytesHandler p3 = p1;
      p2 = (EventSourceBase.BytesHandler) Delegate.Combine(p3, handler);
      p1 = Interlocked.CompareExchange<EventSourceBase.BytesHandler>(ref deleted, p2, p3);
      if (p1 == p3)
        break;
    }
  }

  [SpecialName]
  public void RemoveDeleted(EventSourceBase.BytesHandler handler)
  {
    EventSourceBase.BytesHandler p1 = deleted;
    EventSourceBase.BytesHandler p2;
    for (;;)
    {
      EventSourceBase.BytesHandler p3 = p1;
      p2 = (EventSourceBase.BytesHandler) Delegate.Remove(p3, handler);
      p1 = Interlocked.CompareExchange<EventSourceBase.BytesHandler>(ref deleted, p2, p3);
      if (p1 == p3)
        break;
    }
  }

  [SpecialName]
  public void AddRefreshed(EventSourceBase.ErrorRaisedHandler handler)
  {
    EventSourceBase.ErrorRaisedHandler p1 = onSimple;
    EventSourceBase.ErrorRaisedHandler p2;
    for (;;)
    {
      EventSourceBase.ErrorRaisedHandler p3 = p1;
      p2 = (EventSourceBase.ErrorRaisedHandler) Delegate.Combine(p3, handler);
      p1 = Interlocked.CompareExchange<EventSourceBase.ErrorRaisedHandler>(ref onSimple, p2, p3);
      if (p1 == p3)
        break;
    }
  }

  [SpecialName]
  public void RemoveRefreshed(EventSourceBase.ErrorRaisedHandler handler)
  {
    EventSourceBase.ErrorRaisedHandler p1 = onSimple;
    EventSourceBase.ErrorRaisedHandler p2;
    for (;;)
    {
      EventSourceBase.ErrorRaisedHandler p3 = p1;
      p2 = (EventSourceBase.ErrorRaisedHandler) Delegate.Remove(p3, handler);
      p1 = Interlocked.CompareExchange<EventSourceBase.ErrorRaisedHandler>(ref onSimple, p2, p3);
      if (p1 == p3)
        break;
    }
  }

  [SpecialName]
  public void AddFailed(EventSourceBase.Callback handler)
  {
    EventSourceBase.Callback p1 = failed;
    EventSourceBase.Callback p2;
    for (;;)
    {
      EventSourceBase.Callback p3 = p1;
      p2 = (EventSourceBase.Callback) Delegate.Combine(p3, handler);
      p1 = Interlocked.CompareExchange<EventSourceBase.Callback>(ref failed, p2, p3);
      if (p1 == p3)
        break;
    }
  }

  [SpecialName]
  public void RemoveFailed(EventSourceBase.Callback handler)
  {
    EventSourceBase.Callback p1 = failed;
    EventSourceBase.Callback p2;
    for (;;)
    {
      EventSourceBase.Callback p3 = p1;
      p2 = (EventSourceBase.Callback) Delegate.Remove(p3, handler);
      p1 = Interlocked.CompareExchange<EventSourceBase.Callback>(ref failed, p2, p3);
      if (p1 == p3)
        break;
    }
  }

  [SpecialName]
  public void AddCompleted(EventSourceBase.BufferRequest handler)
  {
    EventSourceBase.BufferRequest p1 = completed;
    EventSourceBase.BufferRequest p2;
    for (;;)
    {
      EventSourceBase.BufferRequest p3 = p1;
      p2 = (EventSourceBase.BufferRequest) Delegate.Combine(p3, handler);
      p1 = Interlocked.CompareExchange<EventSourceBase.BufferRequest>(ref completed, p2, p3);
      if (p1 == p3)
        break;
    }
  }

  [SpecialName]
  public void RemoveCompleted(EventSourceBase.BufferRequest handler)
  {
    EventSourceBase.BufferRequest p1 = completed;
    EventSourceBase.BufferRequest p2;
    for (;;)
    {
      EventSourceBase.BufferRequest p3 = p1;
      p2 = (EventSourceBase.BufferRequest) Delegate.Remove(p3, handler);
      p1 = Interlocked.CompareExchange<EventSourceBase.BufferRequest>(ref completed, p2, p3);
      if (p1 == p3)
        break;
    }
  }

  /// <summary>
  /// Same loop, adding to the loadingHandlers list.
  /// </summary>
  [SpecialName]
  public void AddValidated(EventSourceBase.BufferReply handler)
  {
    EventSourceBase.BufferReply p1 = loadingHandlers;
    EventSourceBase.BufferReply p2;
    for (;;)
    {
      EventSourceBase.BufferReply p3 = p1;
      p2 = (EventSourceBase.BufferReply) Delegate.Combine(p3, handler);
      p1 = Interlocked.CompareExchange<EventSourceBase.BufferReply>(ref loadingHandlers, p2, p3);
      if (p1 == p3)
        break;
    }
  }
}
