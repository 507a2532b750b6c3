/*
 * Carries the id, name, description and access time type of one access right, all as settable
 * properties.
 */
using JaldaTra.Shared.Roles;
using System;

namespace JaldaTra.Domain.Locks.Create;
public class AccessRightOfLogicalLockDto
{
    public string Description { get; set; }

    public Guid Id { get; set; }

    public string Name { get; set; }

    public AccessTimeType Type { get; set; }
}
