/*
 * Immutable holder that pairs a role's id and name with its RoleWithDetails, all set through the
 * constructor.
 */
using JaldaTra.Application.Roles;
using System;

public class RoleSummary
{
    public RoleSummary(Guid id, string name, RoleWithDetails role)
    {
        Id = id;
        Name = name;
        Role = role;
    }

    public Guid Id { get; }

    public string Name { get; }

    public RoleWithDetails Role { get; }
}
