/*
 * Plain data holder for one relay-control setting of an online module version, with relay, mode,
 * duration in seconds and audit stamps.
 */
namespace JaldaTra.Domain.Locks.Get;

using JaldaTra.Shared.Locks;

using System;
using System.Collections.Generic;

public class OnlineModuleVersionRelayControlDto {
    public Guid VersionId { get; set; }

    public Guid RelayId { get; set; }

    /// <summary>
    /// Has no initializer, so it stays null until a caller assigns a list.
    /// </summary>
    public List<Guid> LockGroups { get; set; }

    public Guid? LockId { get; set; }

    public RelayMode Mode { get; set; }

    public DateTime CreatedAt { get; set; }

    public Guid CreatedBy { get; set; }

    public DateTime ModifiedAt { get; set; }

    public Guid ModifiedBy { get; set; }

    public Guid Id { get; set; }

    public int ControlDurationSeconds { get; set; }
}
