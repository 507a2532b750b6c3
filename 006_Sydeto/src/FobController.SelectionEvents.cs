/*
 * Adds and removes subscriber delegates on ten delegate fields of the class without taking a lock.
 * Every method follows one pattern: read the field, build a new invocation list with
 * Delegate.Combine or Delegate.Remove, then publish it with Interlocked.CompareExchange, retrying
 * if another thread replaced the field in between. Because delegates are immutable, a reader that
 * copied the field earlier keeps a stable list while writers swap in new ones. The methods share
 * no state with one another; each touches only its own field, so calls on different fields need no
 * ordering.
 */
using System;
using System.Threading;

public partial class FobController : EventSourceBase, IDisposable
{
    /// <summary>
    /// Removes one subscriber from closing; passing a handler that is not in the list leaves the
    /// field's contents unchanged, and removing the only handler leaves the field null.
    /// </summary>
    public void RemoveClosing(EventSourceBase.CacheClock value)
    {
        // Snapshot taken before the loop; on a retry it is replaced by the value CompareExchange
        // returned, so a second read of the field is not needed.
        var closingHandler = closing;
        EventSourceBase.CacheClock closingHandler2;
        do
        {
            closingHandler2 = closingHandler;
            // Delegate.Remove takes out the last occurrence of value, so if the same handler was
            // added twice, one call removes only one copy, e.g. [A,B,A] minus A gives [A,B].
            EventSourceBase.CacheClock closingHandler3 = (EventSourceBase.CacheClock)global::System.Delegate.Remove(closingHandler2, value);
            // The new list is stored only if the field still holds the snapshot; either way the
            // field's current value comes back, and the loop repeats while it differs from the
            // snapshot, so a concurrent add or remove is not lost.
            closingHandler = Interlocked.CompareExchange(ref closing, closingHandler3, closingHandler2);
        }
        while (closingHandler != closingHandler2);
    }

    /// <summary>
    /// Appends value to changed2; Combine with a null field returns value itself, and a null value
    /// leaves the list as it was.
    /// </summary>
    public void AddChanged(EventSourceBase.ChangedHandler5 value)
    {
        var changedHandler = changed2;
        EventSourceBase.ChangedHandler5 changedHandler2;
        do
        {
            changedHandler2 = changedHandler;
            // Combine builds a new list rather than changing the old one, e.g. [A,B] plus C gives
            // a fresh [A,B,C] while [A,B] stays intact for any caller already invoking it.
            EventSourceBase.ChangedHandler5 changedHandler3 = (EventSourceBase.ChangedHandler5)global::System.Delegate.Combine(changedHandler2, value);
            changedHandler = Interlocked.CompareExchange(ref changed2, changedHandler3, changedHandler2);
        }
        while (changedHandler != changedHandler2);
    }

    /// <summary>
    /// Counterpart of AddChanged on the same field, using the same compare-and-retry loop.
    /// </summary>
    public void RemoveChanged(EventSourceBase.ChangedHandler5 value)
    {
        var changedHandler = changed2;
        EventSourceBase.ChangedHandler5 changedHandler2;
        do
        {
            changedHandler2 = changedHandler;
            // With [A,B,C] stored, removing A yields [B,C]; removing D yields a list equal to the
            // current one, and that list is written back.
            EventSourceBase.ChangedHandler5 changedHandler3 = (EventSourceBase.ChangedHandler5)global::System.Delegate.Remove(changedHandler2, value);
            changedHandler = Interlocked.CompareExchange(ref changed2, changedHandler3, changedHandler2);
        }
        while (changedHandler != changedHandler2);
    }

    /// <summary>
    /// Appends to updated2 with the same loop as AddChanged, for the ChangedHandler type.
    /// </summary>
    public void AddUpdated(EventSourceBase.ChangedHandler value)
    {
        var updatedHandler = updated2;
        EventSourceBase.ChangedHandler updatedHandler2;
        do
        {
            updatedHandler2 = updatedHandler;
            EventSourceBase.ChangedHandler updatedHandler3 = (EventSourceBase.ChangedHandler)global::System.Delegate.Combine(updatedHandler2, value);
            updatedHandler = Interlocked.CompareExchange(ref updated2, updatedHandler3, updatedHandler2);
        }
        while (updatedHandler != updatedHandler2);
    }

    /// <summary>
    /// Removes from updated2; once the last handler is gone the field becomes null, so code that
    /// raises it needs a null check.
    /// </summary>
    public void RemoveUpdated(EventSourceBase.ChangedHandler value)
    {
        var updatedHandler = updated2;
        EventSourceBase.ChangedHandler updatedHandler2;
        do
        {
            updatedHandler2 = updatedHandler;
            EventSourceBase.ChangedHandler updatedHandler3 = (EventSourceBase.ChangedHandler)global::System.Delegate.Remove(updatedHandler2, value);
            updatedHandler = Interlocked.CompareExchange(ref updated2, updatedHandler3, updatedHandler2);
        }
        while (updatedHandler != updatedHandler2);
    }

    /// <summary>
    /// Appends to selected; adding the same handler twice registers it twice, and it then runs
    /// twice per raise.
    /// </summary>
    public void AddSelected(EventSourceBase.ChangedHandler2 value)
    {
        var selectedHandler = selected;
        EventSourceBase.ChangedHandler2 selectedHandler2;
        do
        {
            selectedHandler2 = selectedHandler;
            EventSourceBase.ChangedHandler2 selectedHandler3 = (EventSourceBase.ChangedHandler2)global::System.Delegate.Combine(selectedHandler2, value);
            selectedHandler = Interlocked.CompareExchange(ref selected, selectedHandler3, selectedHandler2);
        }
        while (selectedHandler != selectedHandler2);
    }

    /// <summary>
    /// Removes from selected; each call takes out one registration only, so a handler added twice
    /// needs two calls.
    /// </summary>
    public void RemoveSelected(EventSourceBase.ChangedHandler2 value)
    {
        var selectedHandler = selected;
        EventSourceBase.ChangedHandler2 selectedHandler2;
        do
        {
            selectedHandler2 = selectedHandler;
            EventSourceBase.ChangedHandler2 selectedHandler3 = (EventSourceBase.ChangedHandler2)global::System.Delegate.Remove(selectedHandler2, value);
            selectedHandler = Interlocked.CompareExchange(ref selected, selectedHandler3, selectedHandler2);
        }
        while (selectedHandler != selectedHandler2);
    }

    /// <summary>
    /// Appends to the closedHandler field, which is the field this method and RemoveResized both
    /// operate on.
    /// </summary>
    public void AddResized(EventSourceBase.ClearedHandler value)
    {
        // Reads closedHandler, the same field RemoveResized reads, so an add here is undone only
        // by RemoveResized.
        var resizedHandler = closedHandler;
        EventSourceBase.ClearedHandler resizedHandler2;
        do
        {
            resizedHandler2 = resizedHandler;
            EventSourceBase.ClearedHandler resizedHandler3 = (EventSourceBase.ClearedHandler)global::System.Delegate.Combine(resizedHandler2, value);
            resizedHandler = Interlocked.CompareExchange(ref closedHandler, resizedHandler3, resizedHandler2);
        }
        while (resizedHandler != resizedHandler2);
    }

    /// <summary>
    /// Removes from closedHandler with the same compare-and-retry loop.
    /// </summary>
    public void RemoveResized(EventSourceBase.ClearedHandler value)
    {
        var resizedHandler = closedHandler;
        EventSourceBase.ClearedHandler resizedHandler2;
        do
        {
            resizedHandler2 = resizedHandler;
            EventSourceBase.ClearedHandler resizedHandler3 = (EventSourceBase.ClearedHandler)global::System.Delegate.Remove(resizedHandler2, value);
            resizedHandler = Interlocked.CompareExchange(ref closedHandler, resizedHandler3, resizedHandler2);
        }
        while (resizedHandler != resizedHandler2);
    }

    /// <summary>
    /// Appends a DataNak handler to loaded.
    /// </summary>
    public void AddLoaded(EventSourceBase.DataNak value)
    {
        var loadedHandler = loaded;
        EventSourceBase.DataNak loadedHandler2;
        do
        {
            loadedHandler2 = loadedHandler;
            EventSourceBase.DataNak loadedHandler3 = (EventSourceBase.DataNak)global::System.Delegate.Combine(loadedHandler2, value);
            loadedHandler = Interlocked.CompareExchange(ref loaded, loadedHandler3, loadedHandler2);
        }
        while (loadedHandler != loadedHandler2);
    }

    /// <summary>
    /// Removes a DataNak handler from loaded; a null value leaves the list unchanged.
    /// </summary>
    public void RemoveLoaded(EventSourceBase.DataNak value)
    {
        var loadedHandler = loaded;
        EventSourceBase.DataNak loadedHandler2;
        do
        {
            loadedHandler2 = loadedHandler;
            EventSourceBase.DataNak loadedHandler3 = (EventSourceBase.DataNak)global::System.Delegate.Remove(loadedHandler2, value);
            loadedHandler = Interlocked.CompareExchange(ref loaded, loadedHandler3, loadedHandler2);
        }
        while (loadedHandler != loadedHandler2);
    }

    /// <summary>
    /// Appends an ExpiredHandler to failed.
    /// </summary>
    public void AddFailed(EventSourceBase.ExpiredHandler value)
    {
        var failedHandler = failed;
        EventSourceBase.ExpiredHandler failedHandler2;
        do
        {
            failedHandler2 = failedHandler;
            EventSourceBase.ExpiredHandler failedHandler3 = (EventSourceBase.ExpiredHandler)global::System.Delegate.Combine(failedHandler2, value);
            failedHandler = Interlocked.CompareExchange(ref failed, failedHandler3, failedHandler2);
        }
        while (failedHandler != failedHandler2);
    }

    /// <summary>
    /// Removes an ExpiredHandler from failed.
    /// </summary>
    public void RemoveFailed(EventSourceBase.ExpiredHandler value)
    {
        var failedHandler = failed;
        EventSourceBase.ExpiredHandler failedHandler2;
        do
        {
            failedHandler2 = failedHandler;
            EventSourceBase.ExpiredHandler failedHandler3 = (EventSourceBase.ExpiredHandler)global::System.Delegate.Remove(failedHandler2, value);
            failedHandler = Interlocked.CompareExchange(ref failed, failedHandler3, failedHandler2);
        }
        while (failedHandler != failedHandler2);
    }

    /// <summary>
    /// Appends to activated; concurrent callers may each loop more than once, but every pass starts
    /// from the latest value returned by CompareExchange.
    /// </summary>
    public void AddActivated(EventSourceBase.ActivatedHandler value)
    {
        var activatedHandler = activated;
        EventSourceBase.ActivatedHandler activatedHandler2;
        do
        {
            activatedHandler2 = activatedHandler;
            EventSourceBase.ActivatedHandler activatedHandler3 = (EventSourceBase.ActivatedHandler)global::System.Delegate.Combine(activatedHandler2, value);
            activatedHandler = Interlocked.CompareExchange(ref activated, activatedHandler3, activatedHandler2);
        }
        while (activatedHandler != activatedHandler2);
    }

    /// <summary>
    /// Removes from activated.
    /// </summary>
    public void RemoveActivated(EventSourceBase.ActivatedHandler value)
    {
        var activatedHandler = activated;
        EventSourceBase.ActivatedHandler activatedHandler2;
        do
        {
            activatedHandler2 = activatedHandler;
            EventSourceBase.ActivatedHandler activatedHandler3 = (EventSourceBase.ActivatedHandler)global::System.Delegate.Remove(activatedHandler2, value);
            activatedHandler = Interlocked.CompareExchange(ref activated, activatedHandler3, activatedHandler2);
        }
        while (activatedHandler != activatedHandler2);
    }

    /// <summary>
    /// Appends a LoadedHandler to the progressHandler field, which this method and RemoveScrolled
    /// share.
    /// </summary>
    public void AddScrolled(EventSourceBase.LoadedHandler value)
    {
        // Snapshot of progressHandler; RemoveScrolled reads this same field, so the two methods
        // form a matching add and remove pair.
        var scrolledHandler = progressHandler;
        EventSourceBase.LoadedHandler scrolledHandler2;
        do
        {
            scrolledHandler2 = scrolledHandler;
            EventSourceBase.LoadedHandler scrolledHandler3 = (EventSourceBase.LoadedHandler)global::System.Delegate.Combine(scrolledHandler2, value);
            scrolledHandler = Interlocked.CompareExchange(ref progressHandler, scrolledHandler3, scrolledHandler2);
        }
        while (scrolledHandler != scrolledHandler2);
    }

    /// <summary>
    /// Removes a LoadedHandler from progressHandler.
    /// </summary>
    public void RemoveScrolled(EventSourceBase.LoadedHandler value)
    {
        var scrolledHandler = progressHandler;
        EventSourceBase.LoadedHandler scrolledHandler2;
        do
        {
            scrolledHandler2 = scrolledHandler;
            EventSourceBase.LoadedHandler scrolledHandler3 = (EventSourceBase.LoadedHandler)global::System.Delegate.Remove(scrolledHandler2, value);
            scrolledHandler = Interlocked.CompareExchange(ref progressHandler, scrolledHandler3, scrolledHandler2);
        }
        while (scrolledHandler != scrolledHandler2);
    }

    /// <summary>
    /// Appends a ChecksumRequest handler to validated.
    /// </summary>
    public void AddValidated(EventSourceBase.ChecksumRequest value)
    {
        var validatedHandler = validated;
        EventSourceBase.ChecksumRequest validatedHandler2;
        do
        {
            validatedHandler2 = validatedHandler;
            EventSourceBase.ChecksumRequest validatedHandler3 = (EventSourceBase.ChecksumRequest)global::System.Delegate.Combine(validatedHandler2, value);
            validatedHandler = Interlocked.CompareExchange(ref validated, validatedHandler3, validatedHandler2);
        }
        while (validatedHandler != validatedHandler2);
    }

    /// <summary>
    /// Removes a ChecksumRequest handler from validated; like every remove here it does not fail
    /// when the handler is absent or the field is null.
    /// </summary>
    public void RemoveValidated(EventSourceBase.ChecksumRequest value)
    {
        var validatedHandler = validated;
        EventSourceBase.ChecksumRequest validatedHandler2;
        do
        {
            validatedHandler2 = validatedHandler;
            EventSourceBase.ChecksumRequest validatedHandler3 = (EventSourceBase.ChecksumRequest)global::System.Delegate.Remove(validatedHandler2, value);
            validatedHandler = Interlocked.CompareExchange(ref validated, validatedHandler3, validatedHandler2);
        }
        while (validatedHandler != validatedHandler2);
    }
}
