/*
 * Lets callers subscribe and unsubscribe handlers for key programming, progress, device
 * information, command failure and device status notifications without taking a lock. Each
 * notification has its own delegate field, and every Add and Remove method runs the same
 * compare-and-swap loop on that field: read it, build a new combined or reduced delegate, and
 * publish it only if the field has not changed in the meantime. Subscribers on different threads
 * never block each other. A thread that loses a race rebuilds its delegate from the value the
 * winner stored.
 */
using System;
using System.Threading;
using JaldaTra.Domain.Common.Exceptions;

internal partial class CacheEvents : IClientEvents
{
    /// <summary>
    /// Lock-free subscribe. Delegates are immutable, so each attempt builds a new combined list.
    /// That list is stored only if keyProgrammed still holds the list it was built from. If another
    /// thread adds or removes a handler at the same moment, the exchange fails and the loop retries
    /// with the current value, so no subscription is lost.
    /// </summary>
    public void AddKeyProgrammed(EventHandler<KeyRecord> handler)
    {
        // The field is read only once, here; every later pass uses the value CompareExchange hands
        // back, which is the field's content at the moment of that exchange.
        EventHandler<KeyRecord> current = keyProgrammed;
        EventHandler<KeyRecord> original;
        do
        {
            original = current;
            var updated = (EventHandler<KeyRecord>)Delegate.Combine(original, handler);
            // CompareExchange writes updated only if the field still holds original, and always
            // returns the prior value. Example: the field holds X and two threads add A and B. The
            // first stores X+A. The second gets X+A back, which does not equal X, so it loops
            // again and stores X+A+B.
            current = Interlocked.CompareExchange(ref keyProgrammed, updated, original);
        }
        while (current != original);
    }

    /// <summary>
    /// Unsubscribing uses the same retry loop as AddKeyProgrammed.
    /// </summary>
    public void RemoveKeyProgrammed(EventHandler<KeyRecord> handler)
    {
        EventHandler<KeyRecord> current = keyProgrammed;
        EventHandler<KeyRecord> original;
        do
        {
            original = current;
            // Only the last matching occurrence is removed, so a handler added twice must be
            // removed twice. If the handler is not subscribed, updated is the same as original and
            // the exchange still succeeds without changing anything. Removing the only handler
            // leaves keyProgrammed null.
            var updated = (EventHandler<KeyRecord>)Delegate.Remove(original, handler);
            current = Interlocked.CompareExchange(ref keyProgrammed, updated, original);
        }
        while (current != original);
    }

    /// <summary>
    /// Subscribes to the start notification for key programming, using the same retry loop as
    /// AddKeyProgrammed.
    /// </summary>
    public void AddKeyProgrammingStarted(EventHandler handler)
    {
        // A null field means there are no subscribers yet; the loop handles that case without any
        // special branch.
        EventHandler current = keyProgrammingStarted;
        EventHandler original;
        do
        {
            original = current;
            // When original is null, Combine returns just the handler. When handler is null,
            // Combine returns original, and the exchange then succeeds without changing anything.
            var updated = (EventHandler)Delegate.Combine(original, handler);
            current = Interlocked.CompareExchange(ref keyProgrammingStarted, updated, original);
        }
        while (current != original);
    }

    /// <summary>
    /// Unsubscribes from the start notification; like RemoveKeyProgrammed, it removes only the last
    /// matching occurrence.
    /// </summary>
    public void RemoveKeyProgrammingStarted(EventHandler handler)
    {
        EventHandler current = keyProgrammingStarted;
        EventHandler original;
        do
        {
            original = current;
            // When the field is already null, Remove returns null and the loop ends after one
            // pass.
            var updated = (EventHandler)Delegate.Remove(original, handler);
            current = Interlocked.CompareExchange(ref keyProgrammingStarted, updated, original);
        }
        while (current != original);
    }

    /// <summary>
    /// Subscribes to the finish notification for key programming, using the same retry loop.
    /// </summary>
    public void AddKeyProgrammingFinished(EventHandler handler)
    {
        EventHandler current = keyProgrammingFinished;
        EventHandler original;
        do
        {
            original = current;
            // Combine returns a Delegate, so the cast is needed before the result can be stored
            // back into the typed field.
            var updated = (EventHandler)Delegate.Combine(original, handler);
            current = Interlocked.CompareExchange(ref keyProgrammingFinished, updated, original);
        }
        while (current != original);
    }

    /// <summary>
    /// Unsubscribes from the finish notification; removing the last handler leaves
    /// keyProgrammingFinished null.
    /// </summary>
    public void RemoveKeyProgrammingFinished(EventHandler handler)
    {
        EventHandler current = keyProgrammingFinished;
        EventHandler original;
        do
        {
            original = current;
            var updated = (EventHandler)Delegate.Remove(original, handler);
            current = Interlocked.CompareExchange(ref keyProgrammingFinished, updated, original);
        }
        while (current != original);
    }

    /// <summary>
    /// Subscribes to the cancellation notification, using the same retry loop.
    /// </summary>
    public void AddProgrammingCancelled(EventHandler handler)
    {
        EventHandler current = programmingCancelled;
        EventHandler original;
        do
        {
            original = current;
            var updated = (EventHandler)Delegate.Combine(original, handler);
            current = Interlocked.CompareExchange(ref programmingCancelled, updated, original);
        }
        while (current != original);
    }

    /// <summary>
    /// Unsubscribes from the cancellation notification. A handler that was added twice has to be
    /// removed twice.
    /// </summary>
    public void RemoveProgrammingCancelled(EventHandler handler)
    {
        EventHandler current = programmingCancelled;
        EventHandler original;
        do
        {
            original = current;
            var updated = (EventHandler)Delegate.Remove(original, handler);
            current = Interlocked.CompareExchange(ref programmingCancelled, updated, original);
        }
        while (current != original);
    }

    /// <summary>
    /// Subscribes handlers that receive the ProgrammingException describing a failed programming
    /// run.
    /// </summary>
    public void AddProgrammingFailed(EventHandler<ProgrammingException> handler)
    {
        EventHandler<ProgrammingException> current = programmingFailed;
        EventHandler<ProgrammingException> original;
        do
        {
            original = current;
            // The handler type matches the field type, so this cast cannot fail at run time.
            var updated = (EventHandler<ProgrammingException>)Delegate.Combine(original, handler);
            current = Interlocked.CompareExchange(ref programmingFailed, updated, original);
        }
        while (current != original);
    }

    /// <summary>
    /// Unsubscribes a failure handler, using the same retry loop as RemoveKeyProgrammed.
    /// </summary>
    public void RemoveProgrammingFailed(EventHandler<ProgrammingException> handler)
    {
        EventHandler<ProgrammingException> current = programmingFailed;
        EventHandler<ProgrammingException> original;
        do
        {
            original = current;
            var updated = (EventHandler<ProgrammingException>)Delegate.Remove(original, handler);
            current = Interlocked.CompareExchange(ref programmingFailed, updated, original);
        }
        while (current != original);
    }

    /// <summary>
    /// Subscribes handlers that receive a LogLevel with each progress report.
    /// </summary>
    public void AddProgressReported(EventHandler<LogLevel> handler)
    {
        EventHandler<LogLevel> current = progressReported;
        EventHandler<LogLevel> original;
        do
        {
            original = current;
            var updated = (EventHandler<LogLevel>)Delegate.Combine(original, handler);
            current = Interlocked.CompareExchange(ref progressReported, updated, original);
        }
        while (current != original);
    }

    /// <summary>
    /// Unsubscribes a progress handler; if it was never subscribed, the field stays as it was.
    /// </summary>
    public void RemoveProgressReported(EventHandler<LogLevel> handler)
    {
        EventHandler<LogLevel> current = progressReported;
        EventHandler<LogLevel> original;
        do
        {
            original = current;
            var updated = (EventHandler<LogLevel>)Delegate.Remove(original, handler);
            current = Interlocked.CompareExchange(ref progressReported, updated, original);
        }
        while (current != original);
    }

    /// <summary>
    /// Subscribes handlers that receive a DeviceConnectionInfo value.
    /// </summary>
    public void AddDeviceInfoReceived(EventHandler<DeviceConnectionInfo> handler)
    {
        EventHandler<DeviceConnectionInfo> current = deviceInfoReceived;
        EventHandler<DeviceConnectionInfo> original;
        do
        {
            original = current;
            var updated = (EventHandler<DeviceConnectionInfo>)Delegate.Combine(original, handler);
            current = Interlocked.CompareExchange(ref deviceInfoReceived, updated, original);
        }
        while (current != original);
    }

    /// <summary>
    /// Unsubscribes a device information handler using the same retry loop.
    /// </summary>
    public void RemoveDeviceInfoReceived(EventHandler<DeviceConnectionInfo> handler)
    {
        EventHandler<DeviceConnectionInfo> current = deviceInfoReceived;
        EventHandler<DeviceConnectionInfo> original;
        do
        {
            original = current;
            var updated = (EventHandler<DeviceConnectionInfo>)Delegate.Remove(original, handler);
            current = Interlocked.CompareExchange(ref deviceInfoReceived, updated, original);
        }
        while (current != original);
    }

    /// <summary>
    /// Subscribes handlers that receive the SendCommandException raised when sending a command
    /// fails.
    /// </summary>
    public void AddSendCommandFailed(EventHandler<SendCommandException> handler)
    {
        EventHandler<SendCommandException> current = sendCommandFailed;
        EventHandler<SendCommandException> original;
        do
        {
            original = current;
            var updated = (EventHandler<SendCommandException>)Delegate.Combine(original, handler);
            current = Interlocked.CompareExchange(ref sendCommandFailed, updated, original);
        }
        while (current != original);
    }

    /// <summary>
    /// Unsubscribes a command failure handler; only the last matching occurrence is removed.
    /// </summary>
    public void RemoveSendCommandFailed(EventHandler<SendCommandException> handler)
    {
        EventHandler<SendCommandException> current = sendCommandFailed;
        EventHandler<SendCommandException> original;
        do
        {
            original = current;
            var updated = (EventHandler<SendCommandException>)Delegate.Remove(original, handler);
            current = Interlocked.CompareExchange(ref sendCommandFailed, updated, original);
        }
        while (current != original);
    }

    /// <summary>
    /// Subscribes handlers that receive a DeviceStatusCode, using the same retry loop as the other
    /// Add methods.
    /// </summary>
    public void AddDeviceStatusReceived(EventHandler<DeviceStatusCode> handler)
    {
        EventHandler<DeviceStatusCode> current = deviceStatusReceived;
        EventHandler<DeviceStatusCode> original;
        do
        {
            original = current;
            var updated = (EventHandler<DeviceStatusCode>)Delegate.Combine(original, handler);
            // The loop repeats only while another thread changed deviceStatusReceived between the
            // read and this exchange, so every pass starts from the newest list.
            current = Interlocked.CompareExchange(ref deviceStatusReceived, updated, original);
        }
        while (current != original);
    }
}
