/*
 * Pairs one role permission's type with its value; the constructor fills both, and the properties
 * can replace them later.
 */
using JaldaTra.Shared.Users;

namespace JaldaTra.Domain.Roles.Get;

public class RolePermissionDto(PermissionType name, PermissionValue value)
{
    private PermissionType _name = name;
    private PermissionValue _value = value;
    public PermissionType Name { get => _name; set => _name = value; }
    public PermissionValue Value { get => _value; set => _value = value; }
}
