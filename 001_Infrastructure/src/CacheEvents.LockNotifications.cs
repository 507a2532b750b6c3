/*
 * Exposes the lock and network module programming notifications of this partial class. Add and
 * Remove methods attach or detach subscribers on private delegate fields, and Raise methods invoke
 * whatever subscribers those fields currently hold. Every Add and Remove goes through the two
 * generic helpers at the end, which swap a field's delegate with a compare-and-swap loop rather
 * than a lock. A Raise method reads its field once, so it does nothing when there are no
 * subscribers, and a subscriber detached after that read may still be called one more time.
 */
using JaldaTra.Domain.Common.Exceptions;
using System;
using System.Threading;

internal partial class CacheEvents : IClientEvents
{
    /// <summary>
    /// Detaches from firmwarePackageTransferred, the same field that
    /// RaiseFirmwarePackageTransferred invokes.
    /// </summary>
    public void RemoveSizeChangedHandler(EventHandler<(int, int)>? handler) => RemoveHandler(ref firmwarePackageTransferred, handler);

    public void AddLockDisconnected(EventHandler<ProgrammingRequest>? handler) => AddHandler(ref lockDisconnected, handler);

    public void RemoveLockDisconnected(EventHandler<ProgrammingRequest>? handler) => RemoveHandler(ref lockDisconnected, handler);

    public void RaiseLockProgrammingStarted() => lockProgrammingStarted?.Invoke(this, EventArgs.Empty);

    public void RaiseLockRestFailed(IxneZoRestException ex) => lockRestFailed?.Invoke(this, ex);

    public void RaiseLockProgrammingError(Exception ex) => lockProgrammingError?.Invoke(this, ex);

    public void RaiseRequestReceived(ProgrammingRequest entry) => requestReceived?.Invoke(this, entry);

    /// <summary>
    /// The two integers reach handlers as one tuple argument, so RaiseLockPackageTransferred(3, 10)
    /// gives each handler (3, 10).
    /// </summary>
    public void RaiseLockPackageTransferred(int x, int y) => lockPackageTransferred?.Invoke(this, (x, y));

    public void RaiseLockProgrammingFinished() => lockProgrammingFinished?.Invoke(this, EventArgs.Empty);

    public void RaiseLockReplaced(ProgrammingRequest entry) => lockReplaced?.Invoke(this, entry);

    public void RaiseLockStateChanged(ProgrammingRequest entry) => lockStateChanged?.Invoke(this, entry);

    public void RaiseLockInformationFailed(string message) => lockInformationFailed?.Invoke(this, message);

    public void RaiseFirmwarePackageTransferred(int width, int height) => firmwarePackageTransferred?.Invoke(this, (width, height));

    public void RaiseLockDisconnected(ProgrammingRequest entry) => lockDisconnected?.Invoke(this, entry);

    public void RaiseLockConnected(ProgrammingRequest entry) => lockConnected?.Invoke(this, entry);

    public void RaiseRetryLoopDetected(ProgrammingRetryLoopEventArgs request) => retryLoopDetected?.Invoke(this, request);

    public void AddNetworkModuleProgrammingStarted(EventHandler? handler) => AddHandler(ref networkModuleProgrammingStarted, handler);

    public void RemoveNetworkModuleProgrammingStarted(EventHandler? handler) => RemoveHandler(ref networkModuleProgrammingStarted, handler);

    public void AddNetworkModuleProgrammingFinished(EventHandler? handler) => AddHandler(ref networkModuleProgrammingFinished, handler);

    public void RemoveNetworkModuleProgrammingFinished(EventHandler? handler) => RemoveHandler(ref networkModuleProgrammingFinished, handler);

    public void AddNetworkModuleConnected(EventHandler<LockRequest>? handler) => AddHandler(ref networkModuleConnected, handler);

    public void RemoveNetworkModuleConnected(EventHandler<LockRequest>? handler) => RemoveHandler(ref networkModuleConnected, handler);

    public void AddNetworkModuleReplaced(EventHandler<LockRequest>? handler) => AddHandler(ref networkModuleReplaced, handler);

    public void RemoveNetworkModuleReplaced(EventHandler<LockRequest>? handler) => RemoveHandler(ref networkModuleReplaced, handler);

    public void AddNetworkModuleTasksCompleted(EventHandler? handler) => AddHandler(ref networkModuleTasksCompleted, handler);

    /// <summary>
    /// Delegates are immutable, so Combine builds a new invocation list and the field is replaced
    /// as a whole. Adding the same handler twice makes it run twice per raise. A null handler
    /// leaves the list unchanged.
    /// </summary>
    private static void AddHandler<T>(ref T? field, T? handler) where T : Delegate
    {
        T? current = field;
        T? original;
        do
        {
            original = current;
            T? updated = (T?)Delegate.Combine(original, handler);
            // The swap only happens if the field still holds original. If another thread changed
            // it first, CompareExchange returns that newer value and the loop retries on it, so
            // neither thread's change is lost.
            current = Interlocked.CompareExchange(ref field, updated, original);
        }
        while (!ReferenceEquals(current, original));
    }

    /// <summary>
    /// Uses the same retry loop as AddHandler, so concurrent adds and removes on one field do not
    /// overwrite each other.
    /// </summary>
    private static void RemoveHandler<T>(ref T? field, T? handler) where T : Delegate
    {
        T? current = field;
        T? original;
        do
        {
            original = current;
            // Remove drops the last occurrence of handler from the list. It leaves the list
            // unchanged if handler is absent, and it yields null when the last subscriber goes, so
            // the matching Raise then does nothing.
            T? updated = (T?)Delegate.Remove(original, handler);
            current = Interlocked.CompareExchange(ref field, updated, original);
        }
        while (!ReferenceEquals(current, original));
    }
}
