/*
 * Carries one version record as plain settable properties: creation and modification stamps, hard
 * and soft version numbers, status flags, a device status, a work type and an optional list of
 * access-right entries, with no logic tying them together.
 */
using JaldaTra.Shared.Locks;
using System;
using System.Collections.Generic;

#nullable enable
namespace JaldaTra.Domain.Locks.Create;

public class S50LockVersionDto
{
    public DateTime CreatedAt { get; set; }
    public Guid CreatedBy { get; set; }
    public int HardVersion { get; set; }
    public Guid Id { get; set; }
    public bool IsAuditTrailCollected { get; set; }
    public bool IsFlipFlopped { get; set; }
    public bool IsNetworkModuleAuditTrailsSaved { get; set; }
    public bool IsNewest { get; set; }
    public bool IsOnlineOpeningRequired { get; set; }
    public bool IsProgrammed { get; set; }
    /// <summary>
    /// Has no initializer, so it stays null until assigned rather than starting empty.
    /// </summary>
    public List<AccessRightOfLogicalLockDto>? LockGroups { get; set; }
    public DateTime ModifiedAt { get; set; }
    public Guid? ModifiedBy { get; set; }
    public bool RequiresProgramming { get; set; } = false;
    public int SoftVersion { get; set; }
    public DeviceStatus State { get; set; }
    public WorkType WorkType { get; set; }
}
