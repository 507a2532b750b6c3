/*
 * Adapts a lock device to IDevice by combining values fixed at construction with live reads from
 * the wrapped LockDevice. Identity, label, description, state flags and premise are stored once.
 * Cylinder, blocklist, status, serial number, time zone and work type are read from lockDevice on
 * each access. The explicit IDevice members only rename stored values, so IDevice callers see
 * DeviceId as Id, LockId as VersionId and Kind as Type.
 */
using JaldaTra.Application.Devices;
using JaldaTra.Application.Locks;
using JaldaTra.Application.Locks.Mappers;
using JaldaTra.Shared.Locks;
using System;

public class LockedDevice : IDevice
{
    /// <summary>
    /// Not marked readonly but never reassigned in this class; if null is passed, every property
    /// that forwards to it throws NullReferenceException on access.
    /// </summary>
    private LockDevice lockDevice;

    public LockedDevice(Guid deviceId, Guid lockId, DisplayDeviceState displayState, string label,
        string description, LockDevice lockDevice, bool isSelected, LockPremise premise, bool isVisible,
        bool isActive, bool isReadOnly, bool isPrimary, bool isScheduled, bool isRecurring,
        bool isOnline = false)
    {
        this.lockDevice = lockDevice;
        IsActive = isActive;
        IsReadOnly = isReadOnly;
        IsPrimary = isPrimary;
        IsVisible = isVisible;
        DisplayState = displayState;
        DeviceId = deviceId;
        LockId = lockId;
        Label = label;
        Description = description;
        IsSelected = isSelected;
        // Because isOnline is optional, Kind is S50 unless true is passed; Kind also has a public
        // setter, so it can change after construction and IDevice.Type follows the change.
        Kind = isOnline ? DeviceType.OnlineModule : DeviceType.S50;
        Premise = premise;
        IsScheduled = isScheduled;
        IsRecurring = isRecurring;
    }

    public bool IsActive { get; }

    public bool IsReadOnly { get; }

    public bool IsPrimary { get; }

    public bool IsVisible { get; }

    public string CylinderExtension => lockDevice.CylinderExtension;

    public Guid? BlocklistId => lockDevice.BlocklistId;

    public int ProgrammedBlocklistVersion => lockDevice.ProgrammedBlocklistVersion;

    public DisplayDeviceState DisplayState { get; }

    public Guid DeviceId { get; }

    public Guid LockId { get; }

    public string Cylinder => lockDevice.Cylinder;

    public DeviceStatus Status => lockDevice.Status;

    public string SerialNumber => lockDevice.SerialNumber;

    public string Label { get; }

    public string Description { get; }

    public bool IsSelected { get; }

    public DeviceType Kind { get; set; }

    public string TimeZoneId => lockDevice.TimeZoneId;

    public WorkType WorkType => lockDevice.WorkType;

    public LockPremise Premise { get; }

    public bool IsScheduled { get; }

    public bool IsRecurring { get; }

    // IDevice: LockMappingExtensions.MapS50Lock passes the newest version's ready-for-programming
    // flag as isScheduled and its programmed flag as isRecurring.
    bool IDevice.IsProgrammed => IsRecurring;

    // IDevice: MapS50Lock passes the lock's name as label and its placement as description.
    Guid IDevice.Id => DeviceId;

    /// <summary>
    /// VersionId exposes the lock id rather than a separate version field.
    /// </summary>
    Guid IDevice.VersionId => LockId;

    string IDevice.Name => Label;

    string IDevice.Placement => Description;

    DeviceType IDevice.Type => Kind;

    /// <summary>
    /// Ready-for-programming comes straight from the stored IsScheduled flag.
    /// </summary>
    bool IDevice.IsCurrentlyReadyForProgramming => IsScheduled;
}
