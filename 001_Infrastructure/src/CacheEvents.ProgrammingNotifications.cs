/*
 * Keeps the event delegate fields of CacheEvents up to date and fires them. The Add and Remove
 * methods swap in a new combined or reduced delegate through a compare-and-swap retry loop, so
 * subscribers on different threads don't lose each other's changes and no lock is taken. The Raise
 * and On methods read a field once and invoke it if it is not null. Every subscriber then runs
 * synchronously on the caller's thread.
 */
using System;
using System.Threading;
using JaldaTra.Domain.Common.Exceptions;

internal partial class CacheEvents : IClientEvents
{
    /// <summary>
    /// Removes handler with the same retry loop the Add methods use. If handler is not subscribed,
    /// Delegate.Remove returns the list unchanged, so the swap succeeds and nothing changes. If it
    /// is subscribed more than once, only its last occurrence is dropped.
    /// </summary>
    public void RemoveDeviceStatusReceived(EventHandler<DeviceStatusCode> handler)
    {
        EventHandler<DeviceStatusCode> current = deviceStatusReceived;
        EventHandler<DeviceStatusCode> previous;

        do
        {
            previous = current;
            var updated = (EventHandler<DeviceStatusCode>)Delegate.Remove(previous, handler);
            // CompareExchange stores updated only if the field still holds previous, and it
            // returns what the field held. Example: this thread reads X, then another thread
            // stores Y; the call returns Y, which differs from X, so the loop rebuilds updated
            // from Y and tries again.
            current = Interlocked.CompareExchange(ref deviceStatusReceived, updated, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Appends handler to restFailed without a lock. Each retry recomputes from the latest field
    /// value, so a concurrent add or remove is never overwritten.
    /// </summary>
    public void AddRestFailed(EventHandler<IxneZoRestException> handler)
    {
        EventHandler<IxneZoRestException> current = restFailed;
        EventHandler<IxneZoRestException> previous;

        do
        {
            previous = current;
            // Delegate.Combine builds a new delegate instead of changing previous, so a raise
            // already iterating the old list is not affected.
            var updated = (EventHandler<IxneZoRestException>)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref restFailed, updated, previous);
        }
        while (current != previous);
    }

    public void RemoveRestFailed(EventHandler<IxneZoRestException> handler)
    {
        EventHandler<IxneZoRestException> current = restFailed;
        EventHandler<IxneZoRestException> previous;

        do
        {
            previous = current;
            // Removing the only remaining subscriber yields null, which the null check in
            // OnRestFailed then skips.
            var updated = (EventHandler<IxneZoRestException>)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref restFailed, updated, previous);
        }
        while (current != previous);
    }

    public void AddUnexpectedError(EventHandler<Exception> handler)
    {
        EventHandler<Exception> current = unexpectedError;
        EventHandler<Exception> previous;

        do
        {
            previous = current;
            var updated = (EventHandler<Exception>)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref unexpectedError, updated, previous);
        }
        while (current != previous);
    }

    public void RemoveUnexpectedError(EventHandler<Exception> handler)
    {
        EventHandler<Exception> current = unexpectedError;
        EventHandler<Exception> previous;

        do
        {
            previous = current;
            var updated = (EventHandler<Exception>)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref unexpectedError, updated, previous);
        }
        while (current != previous);
    }

    public void RaiseProgrammingConnected()
    {
        // The ?. operator reads the field once, so an unsubscribe on another thread between the
        // check and the call cannot cause a null reference.
        programmingConnected?.Invoke(this, EventArgs.Empty);
    }

    public void RaiseProgrammingDisconnected()
    {
        programmingDisconnected?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Explicit interface implementation, callable only through an IClientEvents reference; it
    /// forwards to RaiseRequestReceived with a null argument.
    /// </summary>
    void IClientEvents.NotifyKeysChanged()
    {
        RaiseRequestReceived(null);
    }

    public void RaiseProgrammerReady()
    {
        programmerReady?.Invoke(this, EventArgs.Empty);
    }

    public void RaiseProgrammingPrepared()
    {
        programmingPrepared?.Invoke(this, EventArgs.Empty);
    }

    public void RaiseProgrammingStarted()
    {
        programmingStarted?.Invoke(this, EventArgs.Empty);
    }

    public void RaiseProgrammingFinished()
    {
        programmingFinished?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Hands the KeyRecord to subscribers unchanged as the event argument.
    /// </summary>
    public void RaiseKeyProgrammed(KeyRecord context)
    {
        keyProgrammed?.Invoke(this, context);
    }

    public void RaiseKeyProgrammingStarted()
    {
        keyProgrammingStarted?.Invoke(this, EventArgs.Empty);
    }

    public void RaiseKeyProgrammingFinished()
    {
        keyProgrammingFinished?.Invoke(this, EventArgs.Empty);
    }

    public void RaiseProgrammingCancelled()
    {
        programmingCancelled?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// If a subscriber throws, the exception reaches this caller and any later handlers in the list
    /// do not run; the same holds for every raise method here.
    /// </summary>
    public void OnProgrammingFailed(ProgrammingException exception)
    {
        programmingFailed?.Invoke(this, exception);
    }

    /// <summary>
    /// Unlike most raise methods here, passes on the caller's sender instead of this, so
    /// subscribers see the original source.
    /// </summary>
    public void RaiseProgressReported(object sender, LogLevel args)
    {
        progressReported?.Invoke(sender, args);
    }

    public void RaiseDeviceInfoReceived(object sender, DeviceConnectionInfo message)
    {
        deviceInfoReceived?.Invoke(sender, message);
    }

    public void RaiseSendCommandFailed(SendCommandException exception)
    {
        sendCommandFailed?.Invoke(this, exception);
    }

    public void RaiseDeviceStatusReceived(DeviceStatusCode code)
    {
        deviceStatusReceived?.Invoke(this, code);
    }

    public void OnRestFailed(IxneZoRestException exception)
    {
        restFailed?.Invoke(this, exception);
    }

    public void RaiseUnexpectedError(Exception exception)
    {
        unexpectedError?.Invoke(this, exception);
    }

    /// <summary>
    /// Same lock-free add as the other Add methods, here for a non-generic EventHandler field.
    /// </summary>
    public void AddLockProgrammingStarted(EventHandler handler)
    {
        EventHandler current = lockProgrammingStarted;
        EventHandler previous;

        do
        {
            previous = current;
            var updated = (EventHandler)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref lockProgrammingStarted, updated, previous);
        }
        while (current != previous);
    }

    public void RemoveLockProgrammingStarted(EventHandler handler)
    {
        EventHandler current = lockProgrammingStarted;
        EventHandler previous;

        do
        {
            previous = current;
            var updated = (EventHandler)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref lockProgrammingStarted, updated, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Subscribes to lockRestFailed, which is kept apart from restFailed, so a handler added here
    /// is not called by OnRestFailed.
    /// </summary>
    public void AddLockRestFailed(EventHandler<IxneZoRestException> handler)
    {
        EventHandler<IxneZoRestException> current = lockRestFailed;
        EventHandler<IxneZoRestException> previous;

        do
        {
            previous = current;
            var updated = (EventHandler<IxneZoRestException>)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref lockRestFailed, updated, previous);
        }
        while (current != previous);
    }

    public void RemoveLockRestFailed(EventHandler<IxneZoRestException> handler)
    {
        EventHandler<IxneZoRestException> current = lockRestFailed;
        EventHandler<IxneZoRestException> previous;

        do
        {
            previous = current;
            // When handler is null, Delegate.Remove returns previous, so the swap leaves the field
            // unchanged.
            var updated = (EventHandler<IxneZoRestException>)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref lockRestFailed, updated, previous);
        }
        while (current != previous);
    }
}
