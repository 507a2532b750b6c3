/*
 * Carries the fields of one relay lock as a mutable record: the constructor copies each of its
 * thirteen arguments into the matching property, and every property has a public setter.
 */
using System;
using System.Collections.Generic;
using JaldaTra.Shared.Locks;

public class RelayLockDescriptor
{
    /// <summary>
    /// Positional callers must follow this parameter order, not the property order; five arguments
    /// are Guids, so swapped ones still compile. No argument is checked.
    /// </summary>
    public RelayLockDescriptor(
        List<AccessType> accessTypes,
        Guid parentId,
        string holder,
        int revision,
        RelayMode mode,
        DateTime createdAt,
        Guid sessionId,
        DateTime expiresAt,
        Guid releaseId,
        string tag,
        Guid observerId,
        Guid tokenId,
        bool isActive)
    {
        // Stores the caller's list reference, so later changes to that list show up here.
        AccessTypes = accessTypes;
        ParentId = parentId;
        Holder = holder;
        Revision = revision;
        Mode = mode;
        CreatedAt = createdAt;
        SessionId = sessionId;
        ExpiresAt = expiresAt;
        ReleaseId = releaseId;
        Tag = tag;
        ObserverId = observerId;
        TokenId = tokenId;
        IsActive = isActive;
    }

    public bool IsActive { get; set; }

    public List<AccessType> AccessTypes { get; set; }

    public int Revision { get; set; }

    public RelayMode Mode { get; set; }

    public DateTime CreatedAt { get; set; }

    public Guid SessionId { get; set; }

    public Guid ParentId { get; set; }

    public DateTime ExpiresAt { get; set; }

    public Guid ReleaseId { get; set; }

    public string Holder { get; set; }

    public string Tag { get; set; }

    public Guid ObserverId { get; set; }

    public Guid TokenId { get; set; }
}
