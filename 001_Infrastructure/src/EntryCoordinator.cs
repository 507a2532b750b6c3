/*
 * Maps a programming action, and for cylinder keys also the key type, to one of nine injected
 * handlers, records each handler it hands out in a set, and reports activity while any recorded
 * handler says programming is in progress. The explicit ILockManager members forward to the public
 * start, query and end methods, so both entry points share one set. EndAll cancels every recorded
 * handler and empties the set, and nothing else removes entries.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using JaldaTra.Shared.Keys;
using JaldaTra.Shared.Locks;

/// <summary>
/// Tracks all active transitions.
/// </summary>
internal class EntryCoordinator(
    ProgrammingKeyDeleteJob programmingKeyDeleteJob,
    UserOperationHandler userOperationHandler,
    SyncPipeline syncPipeline,
    ProcessingPipeline processingPipeline,
    ScheduledPipeline scheduledPipeline,
    PageCacheLoader pageCacheLoader,
    AuthorizationChecks authorizationChecks,
    KeyClearingHandler keyClearingHandler,
    KeyProcessor keyProcessor) : ObservableObject, IEntryProvider, ILockManager
{
    /// <summary>
    /// Handlers are stored as IProgrammingStatus so activity checks and cancellation work across
    /// the three request types.
    /// </summary>
    private readonly HashSet<IProgrammingStatus> _activeTransitions = [];

    /// <summary>
    /// Finished handlers stay in the set until EndAll but stop counting as active here.
    /// </summary>
    public bool HasActiveTransitions => _activeTransitions.Any(x => x.IsProgrammingInProgress);

    public bool IsActive() => HasActiveTransitions;

    public void EndAll()
    {
        foreach (var transition in _activeTransitions)
        {
            transition.CancelProgramming();
        }

        // Clearing happens after the loop because changing a HashSet while enumerating it throws.
        _activeTransitions.Clear();
    }

    public IProgrammingOperation<ProgrammingRequest> StartLockTransition(ProgrammingAction action)
    {
        IProgrammingOperation<ProgrammingRequest> transition = action switch
        {
            ProgrammingAction.Program => programmingKeyDeleteJob,
            ProgrammingAction.Clear => userOperationHandler,
            _ => throw new InvalidOperationException("Invalid programming apparatus")
        };

        // The cast requires each handler to also implement IProgrammingStatus, otherwise it throws
        // before the handler is recorded or returned.
        _activeTransitions.Add((IProgrammingStatus)transition);
        return transition;
    }

    public IProgrammingOperation<LockRequest> StartLegacyMasterKeyTransition(ProgrammingAction action)
    {
        IProgrammingOperation<LockRequest> transition = action switch
        {
            ProgrammingAction.Prepare => syncPipeline,
            ProgrammingAction.Program => processingPipeline,
            ProgrammingAction.Transfer => scheduledPipeline,
            ProgrammingAction.Clear => pageCacheLoader,
            _ => throw new InvalidOperationException("Invalid programming apparatus")
        };

        _activeTransitions.Add((IProgrammingStatus)transition);
        return transition;
    }

    public IProgrammingOperation<KeyRecord> StartCylinderKeyTransition(ProgrammingAction action, KeyType keyType)
    {
        // Switch arms are tried in order, so the K5Key guard must precede the plain Program arm:
        // Program with K5Key yields authorizationChecks, Program with any other key yields
        // keyProcessor, and Clear ignores keyType.
        IProgrammingOperation<KeyRecord> transition = action switch
        {
            ProgrammingAction.Program when keyType is KeyType.K5Key => authorizationChecks,
            ProgrammingAction.Program => keyProcessor,
            ProgrammingAction.Clear => keyClearingHandler,
            _ => throw new InvalidOperationException("Invalid programming apparatus")
        };

        _activeTransitions.Add((IProgrammingStatus)transition);
        return transition;
    }

    public IProgrammingOperation<KeyRecord> StartKeyRemoteTransition(ProgrammingAction action)
    {
        // Only Clear is accepted, and it returns the same keyClearingHandler object as the
        // cylinder Clear path, so both paths share that handler's state.
        IProgrammingOperation<KeyRecord> transition = action switch
        {
            ProgrammingAction.Clear => keyClearingHandler,
            _ => throw new InvalidOperationException("Invalid programming apparatus")
        };

        _activeTransitions.Add((IProgrammingStatus)transition);
        return transition;
    }

    bool ILockManager.IsLocked => HasActiveTransitions;

    void ILockManager.Unlock() => EndAll();

    IProgrammingOperation<KeyRecord> ILockManager.GetKeyLock(ProgrammingAction action, KeyType keyType) => StartCylinderKeyTransition(action, keyType);

    IProgrammingOperation<KeyRecord> ILockManager.GetActionLock(ProgrammingAction action) => StartKeyRemoteTransition(action);

    IProgrammingOperation<ProgrammingRequest> ILockManager.GetActionLocks(ProgrammingAction action) => StartLockTransition(action);

    IProgrammingOperation<LockRequest> ILockManager.GetLockState(ProgrammingAction action) => StartLegacyMasterKeyTransition(action);
}
