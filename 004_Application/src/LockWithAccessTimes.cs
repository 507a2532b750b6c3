/*
 * Holds one lock's identity, placement, premise, serial number, access times and two access-type
 * lists in init-only properties, and answers the access-info queries from them. Allowed types come
 * from AccessTypesInLock, required types from AccessTypesInRole, and the description is the
 * display name. Equality is narrowed to Id plus both type lists, while hashing uses Id alone.
 */
using JaldaTra.Application.Common;
using JaldaTra.Domain.Common;
using JaldaTra.Shared.Locks;

using System;
using System.Collections.Generic;
using System.Linq;

public record LockWithAccessTimes : IIdentifiedItem, IDataEntity, ILockAccessInfo
{
    public LockWithAccessTimes(Guid id, string name, string placementCode, Guid premiseId, string serialNumber,
        List<AccessTime> accessTimes, List<AccessType> accessTypesInLock, List<AccessType> accessTypesInRole)
    {
        Id = id;
        Name = name;
        PlacementCode = placementCode;
        PremiseId = premiseId;
        SerialNumber = serialNumber;
        AccessTimes = accessTimes;
        AccessTypesInLock = accessTypesInLock;
        AccessTypesInRole = accessTypesInRole;
    }

    public Guid Id
    {
        get;
        init;
    }

    public string Name
    {
        get;
        init;
    }

    public string PlacementCode
    {
        get;
        init;
    }

    public Guid PremiseId
    {
        get;
        init;
    }

    public string SerialNumber
    {
        get;
        init;
    }

    public List<AccessTime> AccessTimes
    {
        get;
        init;
    }

    public List<AccessType> AccessTypesInLock
    {
        get;
        init;
    }

    public List<AccessType> AccessTypesInRole
    {
        get;
        init;
    }

    /// <summary>
    /// Built on each read from the current PlacementCode and Name, so it is never stored.
    /// </summary>
    public string DisplayName
    {
        get =>
            LockNameMapper.MapPlacementCodeAndNameToString(PlacementCode, Name);
    }

    public List<AccessType> GetAllowedAccessTypes() => AccessTypesInLock;

    public List<AccessType> GetRequiredAccessTypes() => AccessTypesInRole;

    public string GetAccessDescription() => DisplayName;

    /// <summary>
    /// Replaces the record's generated equality, so Name, PlacementCode, PremiseId, SerialNumber
    /// and AccessTimes are ignored. SequenceEqual is order-sensitive: lists [A, B] and [B, A] make
    /// two records with the same Id unequal.
    /// </summary>
    public virtual bool Equals(LockWithAccessTimes? other)
    {
        if (other == null)
            return false;

        return Id.Equals(other.Id)
            && AccessTypesInLock.SequenceEqual(other.AccessTypesInLock)
            && AccessTypesInRole.SequenceEqual(other.AccessTypesInRole);
    }

    /// <summary>
    /// Uses only Id. Records that are equal always share an Id, so they also share a hash code.
    /// </summary>
    public override int GetHashCode()
    {
        return Id.GetHashCode();
    }

    /// <summary>
    /// Outputs all eight values in constructor order, so positional patterns see the same layout as
    /// construction.
    /// </summary>
    public void Deconstruct(out Guid id, out string name, out string placementCode, out Guid premiseId,
        out string serialNumber, out List<AccessTime> accessTimes, out List<AccessType> accessTypesInLock,
        out List<AccessType> accessTypesInRole)
    {
        id = Id;
        name = Name;
        placementCode = PlacementCode;
        premiseId = PremiseId;
        serialNumber = SerialNumber;
        accessTimes = AccessTimes;
        accessTypesInLock = AccessTypesInLock;
        accessTypesInRole = AccessTypesInRole;
    }
}
