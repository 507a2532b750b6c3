/*
 * Carries values for one device, taken as primary-constructor parameters and read back through
 * getters; no member reassigns them, so an instance keeps the values it was built with.
 */
using System;
using JaldaTra.Application.Locks;
using JaldaTra.Application.Locks.Mappers;
using JaldaTra.Shared.Locks;

public class DeviceWithNewestVersion(
    Guid? lockManufacturer,
    string lockSerialNumber,
    Guid lockModel,
    string lockHwRevision,
    Guid deviceSydetoId,
    DeviceStatus deviceStatus, 
    WorkType workType,
    DisplayDeviceState displayStatus,
    string? menuLockName,
    string? itemQuantity,
    LockPremise lockPremise,
    DeviceType deviceType
    )
{
    /// <summary>
    /// Each getter returns the constructor parameter on its right side, so GetLockId yields
    /// lockManufacturer and GetOwnerName yields lockHwRevision.
    /// </summary>
    public Guid? GetLockId() => lockManufacturer;
    public string GetLockName() => lockSerialNumber;
    public Guid GetOwnerId() => lockModel;
    public string GetOwnerName() => lockHwRevision;
    public Guid GetDeviceId() => deviceSydetoId;
    public string? GetRemarks() => menuLockName;
    public string? GetNote() => itemQuantity;
    public LockPremise GetPremise() => lockPremise;
    public DeviceType GetDeviceKind() => deviceType;

    public DeviceStatus GetDeviceStatus() => deviceStatus;
    public WorkType GetWorkKind() => workType;

    public DisplayDeviceState GetDisplayState() => displayStatus;
    
    public bool HasWorkKind()
    {
        // False only when the captured work type equals default(WorkType), so a default value
        // counts as having no work kind.
        return GetWorkKind() != default;
    }
}
