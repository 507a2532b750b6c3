/*
 * Holds one lock's data together with its premise, access types, optional device and display
 * state, and treats two instances as the same lock when their ids match. Id, display device state
 * and remote-open flag are fixed when the object is built, while the other fields stay settable.
 * Equality and hashing use only the id, which lets a changed copy still match the original in sets
 * and lookups. Clone builds a separate instance whose premise, access list and device can be
 * changed without touching the source.
 */
using System;
using System.Collections.Generic;
using JaldaTra.Shared.Locks;
using System.Linq;
using JaldaTra.Application.Locks.Mappers;

namespace JaldaTra.Application.Locks;

public sealed class LockWithDetails : IEquatable<LockWithDetails>, ICloneable, IIdentifiedItem
{
    /// <summary>
    /// The access list is stored as given, so the caller and this object share one list;
    /// hasRemoteOpen is false unless passed.
    /// </summary>
    public LockWithDetails(Guid id, string name, string? placementCode, LockType type, bool inUse, DateTime createdAt, Guid createdBy, DateTime modifiedAt, Guid modifiedBy, LockPremise premise, List<AccessType> accessTypes, LockDevice? device, DisplayDeviceState? displayDeviceState, bool hasRemoteOpen = false)
    {
        this._id = id;
        this.Name = name;
        this.PlacementCode = placementCode;
        this.Type = type;
        this.InUse = inUse;
        this.CreatedAt = createdAt;
        this.CreatedBy = createdBy;
        this.ModifiedAt = modifiedAt;
        this.ModifiedBy = modifiedBy;
        this.Premise = premise;
        this.AccessTypes = accessTypes;
        this.Device = device;
        this._displayDeviceState = displayDeviceState;
        this._hasRemoteOpen = hasRemoteOpen;
    }

    private readonly Guid _id;
    private readonly DisplayDeviceState? _displayDeviceState;
    private readonly bool _hasRemoteOpen;

    [NonSerialized]
    internal string? displayNameCache;


    private string _name;
    public string Name
    {
        get => _name;
        set => _name = value;
    }

    private string? _placementCode;
    public string? PlacementCode
    {
        get => _placementCode;
        set => _placementCode = value;
    }

    private LockType _type;
    public LockType Type
    {
        get => _type;
        set => _type = value;
    }

    private bool _inUse;
    public bool InUse
    {
        get => _inUse;
        set => _inUse = value;
    }

    private DateTime _createdAt;
    public DateTime CreatedAt
    {
        get => _createdAt;
        set => _createdAt = value;
    }

    private Guid _createdBy;
    public Guid CreatedBy
    {
        get => _createdBy;
        set => _createdBy = value;
    }

    private DateTime _modifiedAt;
    public DateTime ModifiedAt
    {
        get => _modifiedAt;
        set => _modifiedAt = value;
    }

    private Guid _modifiedBy;
    public Guid ModifiedBy
    {
        get => _modifiedBy;
        set => _modifiedBy = value;
    }

    private LockPremise _premise;
    public LockPremise Premise
    {
        get => _premise;
        set => _premise = value;
    }

    private List<AccessType> _accessTypes;
    public List<AccessType> AccessTypes
    {
        get => _accessTypes;
        set => _accessTypes = value;
    }

    private LockDevice? _device;
    public LockDevice? Device
    {
        get => _device;
        set => _device = value;
    }

    public DisplayDeviceState? DisplayDeviceState => _displayDeviceState;
    public bool HasRemoteOpen => _hasRemoteOpen;

    /// <summary>
    /// The name of the relay a relay (IP) lock hangs on; the devices page shows it in the lock's tag.
    /// </summary>
    public string? RelayName { get; set; }
    /// <summary>
    /// Built anew on each read from the current PlacementCode and Name, so edits to either show up
    /// at once.
    /// </summary>
    public string DisplayName =>
        LockNameMapper.MapPlacementCodeAndNameToString(this.PlacementCode, this.Name);

    /// <summary>
    /// Unique identifier for the lock, constant for any modifications to the lock.
    /// </summary>
    public Guid Id => _id;

    /// <summary>
    /// Reads through Premise, so a null Premise throws NullReferenceException here.
    /// </summary>
    public Guid PremiseId => this.Premise.Id;

    /// <summary>
    /// Null when no device is attached.
    /// </summary>
    public string? SerialNumber => this.Device?.SerialNumber;

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj)) return true;
        if (obj is null) return false;
        // Requires the exact runtime type before the id comparison.
        if (obj.GetType() != GetType()) return false;
        return Equals((LockWithDetails)obj);
    }

    /// <summary>
    /// Hashes only the id, matching Equals, so instances that differ only in other fields land on
    /// the same key.
    /// </summary>
    public override int GetHashCode() => Id.GetHashCode();

    public object Clone()
    {
        // The premise is cloned through its own Clone and cast back, so the copy does not share
        // it.
        var premise = (LockPremise)this.Premise.Clone();
        // ToList gives the copy its own list holding the same elements, and the device is cloned
        // only when present. RelayName is not a constructor parameter, so the copy leaves it
        // unset.
        return new LockWithDetails(
            this.Id,
            this.Name,
            this.PlacementCode,
            this.Type,
            this.InUse,
            this.CreatedAt,
            this.CreatedBy,
            this.ModifiedAt,
            this.ModifiedBy,
            premise,
            AccessTypes.ToList(),
            (LockDevice?)Device?.Clone(),
            this.DisplayDeviceState,
            this.HasRemoteOpen
        );
    }

    /// <summary>
    /// Based on id comparison only (ignores other mutable fields).
    /// </summary>
    public bool Equals(LockWithDetails? other)
    {
        if (other is null) return false;
        if (ReferenceEquals(this, other)) return true;
        // Any two instances with the same id are equal, even when name, premise or device differ.
        return this.Id.Equals(other.Id);
    }
}
