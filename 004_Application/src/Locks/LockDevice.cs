/*
 * Holds one lock device's settings as mutable properties seeded from the primary constructor. It
 * can copy itself so a caller can change the copy without altering the original.
 */
using System;
using JaldaTra.Shared.Locks;

namespace JaldaTra.Application.Locks;

public class LockDevice(Guid id, string cylinder, string cylinderExtension, Guid? blocklistId, int programmedBlocklistVersion, string serialNumber, int softwareVersion, DeviceStatus status, string timeZoneId,
    LockDeviceType type, WorkType workType, LockPremise premise, bool isHighSecurity, bool isHybrid) : ICloneable
{
    public Guid Id { get; set; } = id;
    public string Cylinder { get; set; } = cylinder;
    public string CylinderExtension { get; set; } = cylinderExtension;
    public Guid? BlocklistId { get; set; } = blocklistId;
    public int ProgrammedBlocklistVersion { get; set; } = programmedBlocklistVersion;
    public string SerialNumber { get; set; } = serialNumber;
    public int SoftwareVersion { get; set; } = softwareVersion;
    public DeviceStatus Status { get; set; } = status;
    public string TimeZoneId { get; set; } = timeZoneId;
    public LockDeviceType Type { get; set; } = type;
    public WorkType WorkType { get; set; } = workType;
    public LockPremise Premise { get; set; } = premise;
    public bool IsHighSecurity { get; set; } = isHighSecurity;
    public bool IsHybrid { get; set; } = isHybrid;

    public object Clone()
    {
        // Every value is passed on as it is except Premise, which is cloned so the copy and the
        // original do not share one mutable premise object. Premise must be non-null here, or
        // Clone throws.
        return new LockDevice(Id, Cylinder, CylinderExtension, BlocklistId, ProgrammedBlocklistVersion, SerialNumber, SoftwareVersion, Status, TimeZoneId, Type,
            WorkType, (LockPremise)Premise.Clone(), IsHighSecurity, IsHybrid);
    }
}
