using System;
using System.Threading.Tasks;
using JaldaTra.Shared.Locks;

namespace JaldaTra.Application.Programming;

/// <summary>
/// Hands out the programming queues of one action to the dialogs and routes that program, clear or
/// release devices, and ends them. Declared for its 002 callers (the clear-locks and clear-key
/// dialogs, the program-locks, add/edit-user and programming-keys routes) with the members they
/// call; implemented by 001's ProgrammingQueueManager.
/// </summary>
public interface IProgrammingQueueManager : IDisposable
{
    IProgramQueue<ClearingQueueItem> GetProgrammingQueue(ProgrammingAction action);

    Debouncer<ProgrammingForm> GetDebouncer(ProgrammingAction action);

    void ClearAll();

    void ReleaseDevice();

    Task AbortProgrammingQueueAsync();

    Task ClearProgrammingAsync();
}
