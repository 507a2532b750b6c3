/*
 * Filters role assignments and key groups by removing entries matched against IDs collected from
 * record buckets, and picks a singular or plural source label. Each filter returns the input list
 * itself when it is empty or when no IDs are collected, and a new list otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public sealed partial class AccessFilteredProvider : UserKeyOrchestrator<InvitationContext>
{
    private readonly JaldaTra.Domain.Keys.IKeysProvider keysProvider;
    private readonly JaldaTra.Domain.Roles.IRolesProvider rolesProvider;
    private bool hasChanges;

    [NonSerialized]
    internal string CachedKey;

    public AccessFilteredProvider(JaldaTra.Domain.Users.IUsersProvider usersProvider, JaldaTra.Domain.Roles.IRolesProvider rolesProvider, JaldaTra.Domain.Keys.IKeysProvider keysProvider, IBlocklistService blocklistService, ILockManager lockManager, IResourceStore resourceStore)
        : base(usersProvider, rolesProvider, keysProvider, blocklistService, lockManager, resourceStore)
    {
        this.keysProvider = keysProvider;
        this.rolesProvider = rolesProvider;
    }

    /// <summary>
    /// Collects excluded IDs from backups (record IDs), entries (record keys) and pending items
    /// (owner IDs), in that order; duplicates are kept.
    /// </summary>
    private static List<RoleAssignment> FilterRoles(List<RoleAssignment> assignments, RecordBuckets buckets)
    {
        if (!assignments.Any())
        {
            return assignments;
        }

        var filter = new InviteeExclusionFilter();
        filter.ExcludedIds = buckets.GetBackups().Select<GroupKey, Guid>(PredicateCache.Instance.GetRecordId)
            .Concat(buckets.GetEntries().Select<GroupKey, Guid>(PredicateCache.Instance.GetRecordKey))
            .Concat(buckets.GetPending().Select<GroupKey, Guid>(PredicateCache.Instance.GetOwnerId))
            .ToList();

        // Returning the same list instance means a caller that changes the result also changes the
        // input.
        if (!filter.ExcludedIds.Any())
        {
            return assignments;
        }

        // Copies into a new list only the assignments for which IsNotExcluded is true.
        return assignments.Where<RoleAssignment>(filter.IsNotExcluded).ToList();
    }

    /// <summary>
    /// Unlike the assignment overload, pending items are not read here: IDs come only from backups
    /// (account IDs) and entries (contact IDs).
    /// </summary>
    private static List<KeyGroup> FilterRoles(List<KeyGroup> keyGroups, RecordBuckets buckets)
    {
        if (!keyGroups.Any())
        {
            return keyGroups;
        }

        var filter = new GroupMemberFilter();
        filter.ExcludedIds = buckets.GetBackups().Select<GroupKey, Guid>(PredicateCache.Instance.GetAccountId)
            .Concat(buckets.GetEntries().Select<GroupKey, Guid>(PredicateCache.Instance.GetContactId))
            .ToList();

        if (!filter.ExcludedIds.Any())
        {
            return keyGroups;
        }

        // Keeps only the groups for which HasInvitee returns true.
        return keyGroups.Where<KeyGroup>(filter.HasInvitee).ToList();
    }

    /// <summary>
    /// Only a count of exactly 1 gives Source; 0, negative and larger counts give Sources.
    /// </summary>
    private static string GetSourceLabel(int count)
    {
        if (count == 1)
        {
            return JaldaTra.Shared.SharedStrings.Source;
        }

        return JaldaTra.Shared.SharedStrings.Sources;
    }
}
