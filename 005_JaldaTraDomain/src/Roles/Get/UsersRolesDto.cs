/*
 * Describes one role as read back, with its related collections and its access settings.
 */
using JaldaTra.Domain.Users.Get;
using JaldaTra.Shared.Roles;

namespace JaldaTra.Domain.Roles.Get;

public class UsersRolesDto
{
    public required Guid Id { get; set; }
    public required string Name { get; set; }
    /// <summary>
    /// Marked required yet nullable, so an object initializer must set Description explicitly, even
    /// when the value is null.
    /// </summary>
    public required string? Description { get; set; }
    public required bool MfaRequired { get; set; }
    public required RoleType Type { get; set; }
    /// <summary>
    /// These collections default to empty lists, so they need not be set.
    /// </summary>
    public List<string> UserRights { get; set; } = [];
    public List<RolePermissionDto> Permissions { get; set; } = [];
    public List<Guid> Premises { get; set; } = [];
    public List<LinkedRoleDto> LinkedRoles { get; set; } = [];

    public List<UserRoleValidityPeriodDto> ValidityPeriods { get; set; } = [];


    public required AccessTimeType AccessTimeType { get; set; }
    public required RoleAccessesDto Accesses { get; set; }
    
    /// <summary>
    /// Holds an integer, not user records.
    /// </summary>
    public required int Users { get; set; }
}
