/*
 * Changes locks: creates, updates, renames and deletes them, starts and cancels their tasks, and
 * adds locks to premise roles.
 */
using JaldaTra.Domain.Locks.Create;
using JaldaTra.Shared.Locks;

public interface ILockCommandService
{
    Task AddInUseLocksToPremiseRoles(List<Guid> lockIds);

    Task AddLockToPremiseRole(S50LockDto lockDto, Guid premiseId);

    Task StartLockTask(Guid lockId, LockTaskType lockTaskType);
    Task RenameLock(Guid lockId, string commId);
    Task CancelLockTask(Guid lockSystemId, LockTaskType lockTaskType);
    Task CreateLock(Guid? groupId, string name, string comment, string code, string address, string building, string note, Guid premiseId, bool isActive);
    /// <summary>
    /// Unlike CreateLock, this takes premiseId and groupId before address and has no building
    /// argument, so match the arguments by name.
    /// </summary>
    Task UpdateLock(Guid lockId, string name, string comment, string code, Guid premiseId, Guid? groupId, string address, string note, bool isActive);
    Task DeleteLock(Guid lockId);
}
