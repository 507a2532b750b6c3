/*
 * Declares role management: creating, reading, updating and deleting roles, assigning them to
 * users with validity periods, and sharing roles per premise. It also covers replacing a role's
 * links, accesses, premises, user rights and permissions. Role listings use token pagination,
 * while per-user, per-role and per-premise listings use PaginatedResponse.
 */
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Roles.Get;
using RoleDto = JaldaTra.Domain.Roles.Get.RoleDto;
using JaldaTra.Domain.Roles.Create;
using JaldaTra.Domain.Roles.Update;

namespace JaldaTra.Domain.Roles;

public interface IRolesProvider
{
    Task<PersistedEntity> CreateRole(CreateRoleDto payload);

    /// <summary>
    /// Gives every listed role to one user with a single validity window. validFrom and validTo may
    /// be null and are read in the given timeZone.
    /// </summary>
    Task AssignMultipleRoles(Guid userId, List<Guid> roleIds, DateTime? validFrom, DateTime? validTo, string timeZone);
    
    Task<PaginatedResponse<List<RoleShareDto>>> GetSharedRolesByPremise(Guid premiseId);

    Task UnAssignSharedRole(Guid shareId);
    
    /// <summary>
    /// A validity period is addressed by its own id, which EndValidityPeriod also takes.
    /// </summary>
    Task EditValidityPeriod(Guid validityPeriodId, DateTime? validFrom, DateTime? validTo, string timeZone);
    
    Task DeleteRole(Guid id);

    Task EndValidityPeriod(Guid validityPeriodId);

    Task<RoleDto> GetRole(Guid roleId);

    /// <summary>
    /// Method to get roles
    /// </summary>
    /// <param name="queryParameters"></param>
    Task<TokenPaginatedResponse<List<RoleDto>>> GetRoles(RoleQueryParameters queryParameters);
    
    Task<TokenPaginatedResponse<List<RoleDto>>> GetAllRoles(RoleQueryParameters queryParameters);

    Task<PaginatedResponse<List<UsersRolesDto>>> GetRolesByUserId(Guid userId, RoleValidityPeriodQueryParameters queryParameters);

    Task<PaginatedResponse<List<UserRoleDto>>> GetUsersByRoleId(Guid roleId, RoleValidityPeriodQueryParameters queryParameters);

    Task ReplaceRoleLinks(Guid privateRoleId, IEnumerable<Guid> linkedRoleIds);

    /// <summary>
    /// Only name is required here. description and mfaRequired are nullable.
    /// </summary>
    Task UpdateRole(Guid id, string name, string? description, bool? mfaRequired);

    Task ReplaceRoleAccesses(Guid roleId, ReplaceAccessesDto data);

    Task UpdateRolePremises(Guid roleId, List<Guid> premises);
    
    Task UpdateRoleUserRights(Guid roleId, List<string> userRights);
    
    Task ReplaceRolePermissions(Guid roleId, IEnumerable<RolePermissionDto> permissions);
}
