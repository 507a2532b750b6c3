using JaldaTra.Domain.Common.Exceptions;
using System;
using System.Threading;

internal partial class CacheEvents : IClientEvents
{
    public void RemoveSizeChangedHandler(EventHandler<(int, int)>? handler) => RemoveHandler(ref SizeChanged, handler);

    public void AddSavedHandler(EventHandler<ProgrammingRequest>? handler) => AddHandler(ref Saved, handler);

    public void RemoveSavedHandler(EventHandler<ProgrammingRequest>? handler) => RemoveHandler(ref Saved, handler);

    public void RaiseClosed() => Closed2?.Invoke(this, EventArgs.Empty);

    public void RaiseRestFailed(IxneZoRestException ex) => RestFailed2?.Invoke(this, ex);

    public void RaiseExceptionRaised(Exception ex) => ExceptionRaised?.Invoke(this, ex);

    /// <summary>
    /// The null-conditional call reads the field once, so an unsubscribe racing with the raise
    /// still invokes the old list.
    /// </summary>
    public void RaiseUpdated(ProgrammingRequest entry) => Updated?.Invoke(this, entry);

    public void RaisePositionChanged(int x, int y) => PositionChanged?.Invoke(this, (x, y));

    public void RaiseCleared() => Cleared?.Invoke(this, EventArgs.Empty);

    public void RaiseSelected(ProgrammingRequest entry) => Selected?.Invoke(this, entry);

    public void RaiseLoaded(ProgrammingRequest entry) => Loaded?.Invoke(this, entry);

    public void RaiseMessageReceived(string message) => MessageReceived?.Invoke(this, message);

    public void RaiseSizeChanged(int width, int height) => SizeChanged?.Invoke(this, (width, height));

    public void RaiseSaved(ProgrammingRequest entry) => Saved?.Invoke(this, entry);

    public void RaiseRefreshed(ProgrammingRequest entry) => Refreshed2?.Invoke(this, entry);

    public void RaiseNotified(ProgrammingRetryLoopEventArgs request) => Notified3?.Invoke(this, request);

    public void AddOpenedHandler(EventHandler? handler) => AddHandler(ref Opened, handler);

    public void RemoveOpenedHandler(EventHandler? handler) => RemoveHandler(ref Opened, handler);

    public void AddStartedHandler(EventHandler? handler) => AddHandler(ref Started, handler);

    public void RemoveStartedHandler(EventHandler? handler) => RemoveHandler(ref Started, handler);

    public void AddProgressedHandler(EventHandler<LockRequest>? handler) => AddHandler(ref Progressed, handler);

    public void RemoveProgressedHandler(EventHandler<LockRequest>? handler) => RemoveHandler(ref Progressed, handler);

    public void AddCompletedHandler(EventHandler<LockRequest>? handler) => AddHandler(ref Completed2, handler);

    public void RemoveCompletedHandler(EventHandler<LockRequest>? handler) => RemoveHandler(ref Completed2, handler);

    public void AddStoppedHandler(EventHandler? handler) => AddHandler(ref Stopped, handler);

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
