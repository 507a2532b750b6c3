/*
 * Holds a role's settings, rights, permissions, premises, linked roles and user count as plain
 * settable data.
 */
using JaldaTra.Shared.Roles;

namespace JaldaTra.Domain.Roles.Get;

public class RoleDto
{
    public Guid Id { get; set; }
    /// <summary>
    /// Name, Accesses and Users are required, so every object initializer must set them.
    /// </summary>
    public required string Name { get; set; }
    public string Description { get; set; }
    public RoleType Type { get; set; }
    public bool MfaRequired { get; set; }
    /// <summary>
    /// Collections start empty rather than null.
    /// </summary>
    public List<string> UserRights { get; set; } = [];
    public List<RolePermissionDto> Permissions { get; set; } = [];
    public List<Guid> Premises { get; set; } = [];
    public Guid? PrivatePremiseId { get; set; }
    public List<LinkedRoleDto> LinkedRoles { get; set; } = [];
    public bool Assignable { get; set; }
    public bool Editable { get; set; }
    public AccessTimeType AccessTimeType { get; set; }
    public required RoleAccessesDto Accesses { get; set; }  
    public required int Users { get; set; }  
}
