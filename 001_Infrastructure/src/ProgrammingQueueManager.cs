using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JaldaTra.Application.Programming;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Shared.Locks;

/// <summary>
/// Hands out one programming queue and one debouncer per action and keeps them until they are
/// cleared. A queue works its locks through the lock manager's lock operation for the same action,
/// a debouncer its keys through the key operation for each key type; ending what the device is
/// running goes through the lock manager's Unlock.
/// </summary>
internal sealed class ProgrammingQueueManager(ILockManager lockManager) : IProgrammingQueueManager
{
    /// <summary>The delay the wizards debounce by (002's DebouncerFactory).</summary>
    private static readonly TimeSpan DebounceDelay = TimeSpan.FromMilliseconds(300);

    private readonly Lock gate = new();
    private readonly Dictionary<ProgrammingAction, ProgramQueue<ClearingQueueItem>> queues = [];
    private readonly Dictionary<ProgrammingAction, (ProgramQueue<ProgrammingForm> Queue, Debouncer<ProgrammingForm> Debouncer)> debouncers = [];

    public IProgramQueue<ClearingQueueItem> GetProgrammingQueue(ProgrammingAction action)
    {
        lock (gate)
        {
            if (!queues.TryGetValue(action, out var queue))
            {
                queue = new ProgramQueue<ClearingQueueItem>(items =>
                    RunAsync(lockManager.GetLockState(action), items.Select(ToLockRequest)));
                queues[action] = queue;
            }

            return queue;
        }
    }

    public Debouncer<ProgrammingForm> GetDebouncer(ProgrammingAction action)
    {
        lock (gate)
        {
            if (!debouncers.TryGetValue(action, out var entry))
            {
                // Execute throws on a failure, since the clear-key dialog marks a key cleared once
                // Execute returns.
                var queue = new ProgramQueue<ProgrammingForm>(items => ProgramKeysAsync(action, items)) { ThrowOnError = true };
                entry = (queue, new Debouncer<ProgrammingForm>(queue, DebounceDelay));
                debouncers[action] = entry;
            }

            return entry.Debouncer;
        }
    }

    /// <summary>
    /// Drops the queues and debouncers handed out, with the items they have not processed; the next
    /// caller gets new ones.
    /// </summary>
    public void ClearAll()
    {
        lock (gate)
        {
            foreach (var queue in queues.Values)
            {
                queue.Clear();
            }

            foreach (var entry in debouncers.Values)
            {
                entry.Queue.Clear();
            }

            queues.Clear();
            debouncers.Clear();
        }
    }

    public void ReleaseDevice() => lockManager.Unlock();

    public Task AbortProgrammingQueueAsync()
    {
        lockManager.Unlock();
        ClearAll();
        return Task.CompletedTask;
    }

    public Task ClearProgrammingAsync() => AbortProgrammingQueueAsync();

    public void Dispose() => ClearAll();

    private async Task ProgramKeysAsync(ProgrammingAction action, IReadOnlyList<ProgrammingForm> forms)
    {
        foreach (var keys in forms.GroupBy(form => form.KeyType))
        {
            await RunAsync(lockManager.GetKeyLock(action, keys.Key), keys.Select(ToKeyRecord));
        }
    }

    private static async Task RunAsync<T>(IProgrammingOperation<T> operation, IEnumerable<T> requests)
    {
        foreach (var request in requests)
        {
            operation.Submit(request);
        }

        await operation.ExecuteAsync();

        // A report with a message, or one to be retried, is a failure.
        var failure = operation.GetOperationLocks.FirstOrDefault(report => !report.IsReportable);
        if (failure is not null)
        {
            throw failure.InnerException?.ToProgrammingException() ?? new ProgrammingException(failure.Message);
        }
    }

    private static LockRequest ToLockRequest(ClearingQueueItem item) =>
        new(item.LockId, item.LockId, item.PlacementName, item.PlacementCode, null, DeviceStatus.Programmed,
            item.LockType, null, string.Empty, WorkType.Clear);

    private static KeyRecord ToKeyRecord(ProgrammingForm form) =>
        new(form.KeyId, string.Empty, form.ActivationCode, form.LockCustomerId, form.KeyType, form.State, false);
}
