/*
 * A lock placement record keyed by a Guid, a placement code, a name and an active flag, with an
 * optional link status and an internal tag. Equality, hashing and cloning use only those four core
 * values, while ordering sorts by name and then by code.
 */
using System;
using JaldaTra.Application.Common;
using JaldaTra.Domain.Locks.Get;
using JaldaTra.Shared.Locks;

public sealed class LockPlacement : IEquatable<LockPlacement>, ICloneable, IDataEntity, IComparable<LockPlacement> {
    private readonly string placementCode;
    /// <summary>
    /// Equals and GetHashCode both use isActive, so toggling it while the object is a dictionary
    /// key or set member leaves it under a stale hash.
    /// </summary>
    private bool isActive;
    /// <summary>
    /// Clone, Equals and GetHashCode ignore linkStatus, so a clone starts with null status.
    /// </summary>
    private LockGroupLinkStatus? linkStatus;
    private readonly Guid id;
    private string name;

    /// <summary>
    /// Clone does not copy tag, and Equals ignores it.
    /// </summary>
    [NonSerialized]
    internal string? tag;

    public LockPlacement(Guid id, string placementCode, string name, bool isActive) {
        this.placementCode = placementCode;
        this.isActive = isActive;
        this.id = id;
        this.name = name;
    }

    public string GetPlacementCode() {
        return placementCode;
    }

    public bool GetIsActive() {
        return isActive;
    }

    public void SetIsActive(bool value) {
        isActive = value;
    }

    public string GetDisplayString() {
        return LockNameMapper.MapPlacementCodeAndNameToString(GetPlacementCode(), Name);
    }

    public LockGroupLinkStatus? GetLinkStatus() {
        return linkStatus;
    }

    public void SetLinkStatus(LockGroupLinkStatus? value) {
        linkStatus = value;
    }

    public Guid Id {
        get => id;
    }

    public string Name {
        get => name;
    }

    /// <summary>
    /// A rename changes the hash and the sort position, just as toggling isActive does.
    /// </summary>
    public void SetLockName(string value) {
        name = value;
    }

    public override bool Equals(object? obj) {
        if (obj == null) {
            return false;
        }
        if (ReferenceEquals(this, obj)) {
            return true;
        }
        if (obj.GetType() != GetType()) {
            return false;
        }
        return Equals((LockPlacement)obj);
    }

    public override int GetHashCode() {
        return HashCode.Combine(Id, GetPlacementCode(), Name, GetIsActive());
    }

    public object Clone() {
        return new LockPlacement(Id, GetPlacementCode(), Name, GetIsActive());
    }

    /// <summary>
    /// A null argument sorts before any instance. For ("A", "Z") against ("A", "B"), the names tie
    /// and the codes decide, so the second comes first. The ordinal comparison also puts "Z" before
    /// "a".
    /// </summary>
    public int CompareTo(LockPlacement? other) {
        if (other == null) {
            return 1;
        }
        int result = string.Compare(Name, other.Name, StringComparison.Ordinal);
        if (result != 0) {
            return result;
        }
        return string.Compare(GetPlacementCode(), other.GetPlacementCode(), StringComparison.Ordinal);
    }

    public bool Equals(LockPlacement? other) {
        if (other == null) {
            return false;
        }
        if (ReferenceEquals(this, other)) {
            return true;
        }
        return Id.Equals(other.Id)
            && GetPlacementCode() == other.GetPlacementCode()
            && Name == other.Name
            && GetIsActive() == other.GetIsActive();
    }
}
