/*
 * Carries a relay lock's settings, links it to a premise and a relay, and holds who created and
 * last changed it and when.
 */
using System;
using System.Collections.Generic;

using JaldaTra.Domain.Common;

using JaldaTra.Shared.Locks;

namespace JaldaTra.Domain.Locks.Get;

public class RelayLockDto
{
    public List<AccessType> AccessTypes { get; set; } = [];
    public int ControlDuration { get; set; }
    public RelayMode ControlMode { get; set; }
    public DateTime CreatedAt { get; set; }
    public Guid CreatedBy { get; set; }
    public Guid Id { get; set; }
    public DateTime ModifiedAt { get; set; }
    public Guid ModifiedBy { get; set; }
    /// <summary>
    /// Name and PlacementCode have no initializer, so they stay null unless set.
    /// </summary>
    public string Name { get; set; }
    public string PlacementCode { get; set; }
    public Guid PremiseId { get; set; }
    public Guid RelayId { get; set; }
}
