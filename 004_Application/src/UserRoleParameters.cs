/*
 * Carries a role's data and merges its direct locks with its lock groups' locks into one list.
 * Equality and hashing use only RoleId. A wrapper class exposes a collection of these records as
 * an enumerable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldaTra.Application.Common;
using JaldaTra.Domain.Common;
using JaldaTra.Shared.Roles;

public record UserRoleParameters(Guid RoleId, string Name, string Description, IEnumerable<RolePermission> Permissions,
        IEnumerable<LockWithAccessTimes> Locks, IEnumerable<LockGroupWithAccessTimes> LockGroups, AccessTimeType AccessTimeType, IEnumerable<AccessTime> AccessTimes)
{
    /// <summary>
    /// Rebuilt on each read; a lock listed directly and in a group appears once, with the direct
    /// entry kept because it comes first.
    /// </summary>
    public List<IDataEntity> AllLocks => Locks.Cast<IDataEntity>()
    .Concat(LockGroups.SelectMany(s => s.Locks).Cast<IDataEntity>())
    .DistinctBy(d => (Guid)d.Id).ToList();

    public virtual bool Equals(UserRoleParameters other)
    {
        if (ReferenceEquals(this, other))
            return true;
        if (other is null)
            return false;
        // Two records with the same RoleId are equal even if their other fields differ.
        return RoleId.Equals(other.RoleId);
    }

    public override int GetHashCode() => RoleId.GetHashCode();
}

public class UserRoleParametersList(ICollection<UserRoleParameters> Parameters)
{
    public IEnumerable<UserRoleParameters> Roles => Parameters;
}
