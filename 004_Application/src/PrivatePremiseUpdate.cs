/*
 * Immutable record bundling a premise snapshot with its added and deleted role and lock links,
 * plus all assigned role and lock ids.
 */
using System;
using System.Collections.Generic;
using JaldaTra.Application;

/// <summary>
/// PrivateRoleId is nullable, so an update can carry no private role.
/// </summary>
public record PrivatePremiseUpdate(
    PremiseSnapshot Premise,
    IEnumerable<ResourceKey> AddedLinkedRoles,
    IEnumerable<IIdentifiedItem> AddedLinkedLocks,
    IEnumerable<ResourceKey> DeletedLinkedRoles,
    IEnumerable<IIdentifiedItem> DeletedLinkedLocks,
    IEnumerable<Guid> AllAssignedRoleIds,
    IEnumerable<Guid> AllLinkedLocks,
    Guid? PrivateRoleId);
