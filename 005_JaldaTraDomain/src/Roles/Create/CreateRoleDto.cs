/*
 * Carries the input for creating a role: name, type, rights, permissions, premises, linked roles,
 * required accesses and access times.
 */
using JaldaTra.Domain.Roles.Get;
using JaldaTra.Shared.Roles;

namespace JaldaTra.Domain.Roles.Create;

public class CreateRoleDto
{
	public required string Name { get; set; }
	public string? Description { get; set; }
	public required RoleType Type { get; set; }
	/// <summary>
	/// Collection properties start empty, so an object that leaves them unset holds empty
	/// collections rather than null.
	/// </summary>
	public List<string> UserRights { get; set; } = [];
	public bool? MfaRequired { get; set; }
	public List<RolePermissionDto> Permissions { get; set; } = [];
	public List<Guid> Premises { get; set; } = [];
	public Guid? PrivatePremiseId { get; set; }
	public List<Guid> LinkedRoles { get; set; } = [];
	public required CreateRoleAccessesDto Accesses { get; set; }
	public AccessTimeType AccessTimeType { get; set; }
	public IEnumerable<AccessTimeDto> AccessTimes { get; set; } = [];
}
