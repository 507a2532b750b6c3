/*
 * Holds a role share's identity, owner, status, grantee, permissions and date scope, all set once
 * by the constructor without validation.
 */
using System;
using System.Collections.Generic;
using JaldaTra.Shared.Roles;

public class RoleShare
{
    /// <summary>
    /// Excluded from runtime serialization and never set by the constructor.
    /// </summary>
    [NonSerialized]
    internal string note;

    public RoleShare(
        Guid id,
        string displayName,
        string slug,
        Guid ownerId,
        RoleShareStatus status,
        PremiseContainer grantee,
        IEnumerable<RolePermission> permissions,
        DateRangeFilter scope)
    {
        Id = id;
        DisplayName = displayName;
        Slug = slug;
        OwnerId = ownerId;
        Status = status;
        Grantee = grantee;
        // Stores the caller's sequence itself, so a lazy query re-runs on each enumeration.
        Permissions = permissions;
        Scope = scope;
    }

    public Guid Id { get; }

    public string DisplayName { get; }

    public string Slug { get; }

    public Guid OwnerId { get; }

    public RoleShareStatus Status { get; }

    public PremiseContainer Grantee { get; }

    public IEnumerable<RolePermission> Permissions { get; }

    public DateRangeFilter Scope { get; }
}
