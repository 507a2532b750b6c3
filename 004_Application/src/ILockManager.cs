/*
 * Exposes an IsLocked flag with Unlock, and hands out programming operations typed by the request
 * each one accepts: KeyRecord, ProgrammingRequest or LockRequest.
 */
using JaldaTra.Shared.Keys;
using JaldaTra.Shared.Locks;

public interface ILockManager
{
    bool IsLocked { get; }

    void Unlock();

    IProgrammingOperation<KeyRecord> GetKeyLock(ProgrammingAction action, KeyType keyType);

    IProgrammingOperation<KeyRecord> GetActionLock(ProgrammingAction action);

    IProgrammingOperation<ProgrammingRequest> GetActionLocks(ProgrammingAction action);

    IProgrammingOperation<LockRequest> GetLockState(ProgrammingAction action);
}
