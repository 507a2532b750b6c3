/*
 * Carries one relay's data, holding both the state it was asked to take and the state it last
 * reported.
 */
using System;

using JaldaTra.Domain.Common;

using JaldaTra.Shared.Locks;

namespace JaldaTra.Domain.Locks.Get;

public class RelayDto
{
    public RelayState DesiredState { get; set; }
    public Guid Id { get; set; }
    public string Name { get; set; } = string.Empty;
    public int RelayNumber { get; set; }
    public RelayState ReportedState { get; set; }
    public Guid? UniqueAccessRightId { get; set; }
}
