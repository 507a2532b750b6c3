/*
 * Exposes a role's identity, settings, permissions, linked roles, premises, locks and lock groups
 * as read-only properties over the constructor parameters, with Name the only settable one. It
 * also derives a role-wide access-time list and flat lock lists that merge direct locks with the
 * locks inside lock groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldaTra.Domain.Common;
using JaldaTra.Shared.Roles;
using JaldaTra.Application.Common;

namespace JaldaTra.Application.Roles
{
    public class RoleWithDetails(
        Guid id,
        string name,
        string description,
        RoleType type,
        AccessTimeType accessTimeType,
        List<LockWithAccessTimes> locks,
        List<LockGroupWithAccessTimes> lockGroups,
        List<RolePermission> permissions,
        List<Guid> premises,
        List<RoleAssignment> linkedRoles,
        bool assignable,
        bool editable,
        int remoteOpenableLockCount,
        bool hasRemoteOpenOnlyInRole,
        Guid? privatePremiseId = null) : IDataEntity
    {
        public List<RoleAssignment> LinkedRoles => linkedRoles;
        public List<RolePermission> Permissions => permissions;
        public bool Assignable => assignable;
        public bool Editable => editable;

        /// <summary>
        /// Count of locks in this role that can be remotely opened
        /// </summary>
        public int RemoteOpenableLockCount => remoteOpenableLockCount;

        public bool HasRemoteOpenOnlyInRole => hasRemoteOpenOnlyInRole;

        public Guid? PrivatePremiseId => privatePremiseId;

        public List<AccessTime> CommonAccessTimes
        {
            get
            {
                // Other access time types fall through: the first direct lock's times win, then
                // the first lock group's, else an empty list. For example, with no locks and
                // groups G1, G2, this returns G1's times.
                if (AccessTimeType == AccessTimeType.Unique)
                    throw new InvalidOperationException("Common access times access time are not available for unique roles, data should be accessed through individual locks & lock groups");
                if (Locks.Any())
                    return Locks.First().AccessTimes;
                if (LockGroups.Any())
                    return LockGroups.First().AccessTimes;
                return [];
            }
        }

        public List<LockWithAccessTimes> Locks => locks;
        public List<LockGroupWithAccessTimes> LockGroups => lockGroups;

        public AccessTimeType AccessTimeType => accessTimeType;

        [Obsolete("Use AccessTimeType instead")]
        public TimeRestrictionType TimeRestriction
        {
            get
            {
                // Unique maps to AccessRightSpecific; any value outside the four listed cases
                // throws.
                switch (AccessTimeType)
                {
                    case AccessTimeType.None:
                        return TimeRestrictionType.None;
                    case AccessTimeType.Unknown:
                        return TimeRestrictionType.Unknown;
                    case AccessTimeType.Common:
                        return TimeRestrictionType.Common;
                    case AccessTimeType.Unique:
                        return TimeRestrictionType.AccessRightSpecific;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Group locks come before direct locks, and DistinctBy keeps the first item per Id. If
        /// lock A is both in a group and direct, the group's copy, with its access times, is kept.
        /// </summary>
        public List<LockWithAccessTimes> AllLocksWithAccessTimes => LockGroups.SelectMany(lg => lg.Locks).Concat(Locks).DistinctBy(l => l.Id).ToList();
        /// <summary>
        /// Cast widens the group locks to IIdentifiedItem so Concat can add the direct locks;
        /// duplicates resolve the same way as above.
        /// </summary>
        public List<IIdentifiedItem> AllLocks => LockGroups.SelectMany(lg => lg.Locks).Cast<IIdentifiedItem>().Concat(Locks).DistinctBy(l => l.Id).ToList();
        /// <summary>
        /// The only property that can be changed after construction.
        /// </summary>
        public string Name { get; set; } = name;
        public string Description => description;
        public List<Guid> Premises => premises;
        public RoleType Type => type;
        public Guid Id => id;
    }
}
