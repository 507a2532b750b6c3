/*
 * Holds the details of one piece of lock work as read-only properties set once by the constructor,
 * plus one enabled flag that can change later. Equality and hashing rest only on the work id, so
 * two items with the same id but different titles, devices or notes count as the same item in sets
 * and dictionaries.
 */
using System;
using System.Collections.Generic;
using JaldaTra.Shared.Locks;

/// <summary>
/// A unit of work to be carried out on a lock. Items are identified by their work id.
/// </summary>
public class LockWorkItem : IEquatable<LockWorkItem>
{
    /// <summary>
    /// The only state that changes after construction; it takes no part in equality or hashing, so
    /// flipping it leaves an item's place in a hash set unchanged.
    /// </summary>
    private bool isEnabled;

    public LockWorkItem(
        Guid workId,
        string title,
        List<Guid> relatedIds,
        string deviceName,
        string locationName,
        Guid deviceId,
        DeviceStatus status,
        LockType mode,
        Guid lockId,
        string lockCode,
        Guid parentId,
        string note,
        string description,
        WorkType workKind,
        Guid? releasedById,
        bool isEnabled,
        string tag)
    {
        WorkId = workId;
        Title = title;
        // The list reference is kept as passed, so later changes the caller makes to that list
        // show through RelatedIds.
        RelatedIds = relatedIds;
        DeviceName = deviceName;
        LocationName = locationName;
        DeviceId = deviceId;
        Status = status;
        Mode = mode;
        LockId = lockId;
        LockCode = lockCode;
        ParentId = parentId;
        Note = note;
        Description = description;
        WorkKind = workKind;
        ReleasedById = releasedById;
        SetEnabled(isEnabled);
        Tag = tag;
    }

    public Guid WorkId { get; }

    public WorkType WorkKind { get; }

    public string Title { get; }

    public bool IsEnabled => isEnabled;

    public void SetEnabled(bool enabled)
    {
        isEnabled = enabled;
    }

    public List<Guid> RelatedIds { get; }

    public string DeviceName { get; }

    public string LocationName { get; }

    public Guid DeviceId { get; }

    public DeviceStatus Status { get; }

    public LockType Mode { get; }

    public Guid LockId { get; }

    public string LockCode { get; }

    public Guid ParentId { get; }

    public string Note { get; }

    public string Description { get; }

    public string Tag { get; }

    public Guid? ReleasedById { get; }

    public override bool Equals(object? obj)
    {
        if (obj is null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // Needs an exact type match, so through this overload an instance of a derived type never
        // equals a base instance.
        if (obj.GetType() != GetType())
        {
            return false;
        }

        return Equals((LockWorkItem)obj);
    }

    public override int GetHashCode()
    {
        // Hashes the same field that Equals compares, so equal items always get equal hash codes.
        return WorkId.GetHashCode();
    }

    public bool Equals(LockWorkItem? other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return WorkId.Equals(other.WorkId);
    }
}
