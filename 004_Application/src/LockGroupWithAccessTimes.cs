/*
 * Carries a lock group's id and name with its access times and locks.
 */
using JaldaTra.Domain.Common;

public record LockGroupWithAccessTimes(Guid Id, string Name, List <AccessTime > AccessTimes, List <LockWithAccessTimes > Locks
);
