using System;
using System.Threading;
using JaldaTra.Domain.Common.Exceptions;

internal partial class CacheEvents : IClientEvents
{
    /// <summary>
    /// Raises each notification to its handlers; the Add and Remove methods change the handler
    /// lists without locking.
    /// </summary>
    public void RemoveMessageReceived2(EventHandler<DeviceStatusCode> handler)
    {
        EventHandler<DeviceStatusCode> current = MessageReceived2;
        EventHandler<DeviceStatusCode> previous;

        do
        {
            previous = current;
            // Removing a handler that is not subscribed yields the same list, so the exchange
            // succeeds with no change. Removing the last handler leaves the field null.
            var updated = (EventHandler<DeviceStatusCode>)Delegate.Remove(previous, handler);
            // Publishes the new list only if the field still holds the snapshot. Otherwise another
            // thread changed it, so the loop retries with the value returned here and neither
            // change is lost.
            current = Interlocked.CompareExchange(ref MessageReceived2, updated, previous);
        }
        while (current != previous);
    }

    public void AddRestFailed(EventHandler<IxneZoRestException> handler)
    {
        EventHandler<IxneZoRestException> current = RestFailed;
        EventHandler<IxneZoRestException> previous;

        do
        {
            previous = current;
            // A null handler leaves the list unchanged. Adding the same handler twice subscribes
            // it twice, and each Remove call takes off one copy.
            var updated = (EventHandler<IxneZoRestException>)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref RestFailed, updated, previous);
        }
        while (current != previous);
    }

    public void RemoveRestFailed(EventHandler<IxneZoRestException> handler)
    {
        EventHandler<IxneZoRestException> current = RestFailed;
        EventHandler<IxneZoRestException> previous;

        do
        {
            previous = current;
            var updated = (EventHandler<IxneZoRestException>)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref RestFailed, updated, previous);
        }
        while (current != previous);
    }

    public void AddErrorOccurred(EventHandler<Exception> handler)
    {
        EventHandler<Exception> current = ErrorOccurred;
        EventHandler<Exception> previous;

        do
        {
            previous = current;
            var updated = (EventHandler<Exception>)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref ErrorOccurred, updated, previous);
        }
        while (current != previous);
    }

    public void RemoveErrorOccurred(EventHandler<Exception> handler)
    {
        EventHandler<Exception> current = ErrorOccurred;
        EventHandler<Exception> previous;

        do
        {
            previous = current;
            var updated = (EventHandler<Exception>)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref ErrorOccurred, updated, previous);
        }
        while (current != previous);
    }

    public void OnRefreshed()
    {
        // The null-conditional call reads the field once, so a concurrent unsubscribe cannot cause
        // a null dereference. A handler removed just after that read may still run once. If a
        // handler throws, later handlers are skipped and the exception reaches the caller.
        Refreshed?.Invoke(this, EventArgs.Empty);
    }

    public void OnOpened()
    {
        Opened2?.Invoke(this, EventArgs.Empty);
    }

    void IClientEvents.NotifyKeysChanged()
    {
        RaiseUpdated(null);
    }

    public void OnClosed()
    {
        Closed?.Invoke(this, EventArgs.Empty);
    }

    public void OnSaved()
    {
        Saved2?.Invoke(this, EventArgs.Empty);
    }

    public void OnLoaded()
    {
        Loaded2?.Invoke(this, EventArgs.Empty);
    }

    public void OnStarted()
    {
        Started2?.Invoke(this, EventArgs.Empty);
    }

    public void OnProgressed(KeyRecord context)
    {
        Progressed2?.Invoke(this, context);
    }

    public void OnStopped()
    {
        Stopped2?.Invoke(this, EventArgs.Empty);
    }

    public void OnPaused()
    {
        Paused?.Invoke(this, EventArgs.Empty);
    }

    public void OnResumed()
    {
        Resumed?.Invoke(this, EventArgs.Empty);
    }

    public void OnProgrammingFailed(ProgrammingException exception)
    {
        ErrorRaised?.Invoke(this, exception);
    }

    public void OnNotified(object sender, LogLevel args)
    {
        // Passes the caller's sender through instead of this, so handlers see the original source.
        Notified2?.Invoke(sender, args);
    }

    public void OnUpdated(object sender, DeviceConnectionInfo message)
    {
        // Also forwards the caller's sender rather than this instance.
        Updated2?.Invoke(sender, message);
    }

    public void OnSendFailed(SendCommandException exception)
    {
        sendFailed?.Invoke(this, exception);
    }

    public void OnMessageReceived(DeviceStatusCode code)
    {
        MessageReceived2?.Invoke(this, code);
    }

    public void OnRestFailed(IxneZoRestException exception)
    {
        RestFailed?.Invoke(this, exception);
    }

    public void OnErrorOccurred(Exception exception)
    {
        ErrorOccurred?.Invoke(this, exception);
    }

    public void AddCompleted(EventHandler handler)
    {
        EventHandler current = Closed2;
        EventHandler previous;

        do
        {
            previous = current;
            var updated = (EventHandler)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref Closed2, updated, previous);
        }
        while (current != previous);
    }

    public void RemoveCompleted(EventHandler handler)
    {
        EventHandler current = Closed2;
        EventHandler previous;

        do
        {
            previous = current;
            var updated = (EventHandler)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref Closed2, updated, previous);
        }
        while (current != previous);
    }

    public void AddTimedOut(EventHandler<IxneZoRestException> handler)
    {
        EventHandler<IxneZoRestException> current = RestFailed2;
        EventHandler<IxneZoRestException> previous;

        do
        {
            previous = current;
            var updated = (EventHandler<IxneZoRestException>)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref RestFailed2, updated, previous);
        }
        while (current != previous);
    }

    public void RemoveTimedOut(EventHandler<IxneZoRestException> handler)
    {
        EventHandler<IxneZoRestException> current = RestFailed2;
        EventHandler<IxneZoRestException> previous;

        do
        {
            previous = current;
            var updated = (EventHandler<IxneZoRestException>)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref RestFailed2, updated, previous);
        }
        while (current != previous);
    }
}
