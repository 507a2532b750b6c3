using JaldaTra.Domain.Common.Exceptions;
using System;
using System.Threading;

internal partial class CacheEvents : IClientEvents
{
    public void RemoveSizeChangedHandler(EventHandler<(int, int)>? handler) => RemoveHandler(ref firmwarePackageTransferred, handler);

    public void AddSavedHandler(EventHandler<ProgrammingRequest>? handler) => AddHandler(ref lockDisconnected, handler);

    public void RemoveSavedHandler(EventHandler<ProgrammingRequest>? handler) => RemoveHandler(ref lockDisconnected, handler);

    public void RaiseClosed() => lockProgrammingStarted?.Invoke(this, EventArgs.Empty);

    public void RaiseRestFailed(IxneZoRestException ex) => lockRestFailed?.Invoke(this, ex);

    public void RaiseExceptionRaised(Exception ex) => lockProgrammingError?.Invoke(this, ex);

    /// <summary>
    /// The null-conditional call reads the field once, so an unsubscribe racing with the raise
    /// still invokes the old list.
    /// </summary>
    public void RaiseUpdated(ProgrammingRequest entry) => requestReceived?.Invoke(this, entry);

    public void RaisePositionChanged(int x, int y) => lockPackageTransferred?.Invoke(this, (x, y));

    public void RaiseCleared() => lockProgrammingFinished?.Invoke(this, EventArgs.Empty);

    public void RaiseSelected(ProgrammingRequest entry) => lockReplaced?.Invoke(this, entry);

    public void RaiseLoaded(ProgrammingRequest entry) => lockStateChanged?.Invoke(this, entry);

    public void RaiseMessageReceived(string message) => lockInformationFailed?.Invoke(this, message);

    public void RaiseSizeChanged(int width, int height) => firmwarePackageTransferred?.Invoke(this, (width, height));

    public void RaiseSaved(ProgrammingRequest entry) => lockDisconnected?.Invoke(this, entry);

    public void RaiseRefreshed(ProgrammingRequest entry) => lockConnected?.Invoke(this, entry);

    public void RaiseNotified(ProgrammingRetryLoopEventArgs request) => retryLoopDetected?.Invoke(this, request);

    public void AddOpenedHandler(EventHandler? handler) => AddHandler(ref networkModuleProgrammingStarted, handler);

    public void RemoveOpenedHandler(EventHandler? handler) => RemoveHandler(ref networkModuleProgrammingStarted, handler);

    public void AddStartedHandler(EventHandler? handler) => AddHandler(ref networkModuleProgrammingFinished, handler);

    public void RemoveStartedHandler(EventHandler? handler) => RemoveHandler(ref networkModuleProgrammingFinished, handler);

    public void AddProgressedHandler(EventHandler<LockRequest>? handler) => AddHandler(ref networkModuleConnected, handler);

    public void RemoveProgressedHandler(EventHandler<LockRequest>? handler) => RemoveHandler(ref networkModuleConnected, handler);

    public void AddCompletedHandler(EventHandler<LockRequest>? handler) => AddHandler(ref networkModuleReplaced, handler);

    public void RemoveCompletedHandler(EventHandler<LockRequest>? handler) => RemoveHandler(ref networkModuleReplaced, handler);

    public void AddStoppedHandler(EventHandler? handler) => AddHandler(ref networkModuleTasksCompleted, handler);

    /// <summary>
    /// Lock-free subscribe. A null handler leaves the list unchanged, and adding the same handler
    /// twice makes it run twice per raise.
    /// </summary>
    private static void AddHandler<T>(ref T? field, T? handler) where T : Delegate
    {
        T? current = field;
        T? original;
        do
        {
            original = current;
            T? updated = (T?)Delegate.Combine(original, handler);
            // CompareExchange stores the combined list only if the field still holds the list it
            // was built from; otherwise it returns the newer list and the loop retries, so a
            // concurrent add or remove is never overwritten.
            current = Interlocked.CompareExchange(ref field, updated, original);
        }
        while (!ReferenceEquals(current, original));
    }

    private static void RemoveHandler<T>(ref T? field, T? handler) where T : Delegate
    {
        T? current = field;
        T? original;
        do
        {
            original = current;
            // Delegate.Remove drops only the last matching occurrence; removing a handler that
            // isn't subscribed leaves the list unchanged, and removing the only one sets the field
            // to null.
            T? updated = (T?)Delegate.Remove(original, handler);
            current = Interlocked.CompareExchange(ref field, updated, original);
        }
        while (!ReferenceEquals(current, original));
    }
}
