/*
 * Sends role-management requests to the V2 Roles HTTP endpoints through the gateway returned by
 * GetGateway, which each method fetches again on every call. Most methods copy their arguments
 * into a request DTO and send it with PostAsync, PutAsync or DeleteAsync, putting identifiers in
 * the URL path. List queries either go through the inherited paging helpers or, as in GetRoles,
 * append the query-parameter object to the path by string interpolation, which relies on its
 * ToString output. Apart from the endpoint client provider handed to the base class, the class
 * keeps no state, so its methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Roles;
using JaldaTra.Domain.Roles.Assign;
using JaldaTra.Domain.Roles.Create;
using JaldaTra.Domain.Roles.Get;
using JaldaTra.Domain.Roles.Update;

/// <inheritdoc />
internal class RolesClient(IEndpointClientProvider endpointClientProvider) : PageQueryClient(endpointClientProvider), IRolesProvider
{
    /// <inheritdoc />
    public async Task AssignMultipleRoles(Guid userId, List<Guid> roleIds, DateTime? validFrom, DateTime? validTo, string timeZone)
    {
        // The role IDs and the validity window go in the request body, while the user goes in the
        // path. An empty or null time zone becomes null, so a blank zone is never sent as an empty
        // string.
        AssignRolesDto payload = new()
        {
            RoleIds = roleIds,
            ValidFrom = validFrom,
            ValidTo = validTo,
            TimeZoneId = string.IsNullOrEmpty(timeZone) ? null : timeZone
        };

        // The response body is not read; the method completes when the POST completes.
        await this.GetGateway().PostAsync($"V2/Roles/Assign/Multiple/{userId}", payload);
    }

    /// <inheritdoc />
    public async Task<PersistedEntity> CreateRole(CreateRoleDto payload) => await this.GetGateway().PostTypedAsync<PersistedEntity>("V2/Roles", payload);

    /// <inheritdoc />
    public async Task<PaginatedResponse<List<UserRoleDto>>> GetUsersByRoleId(Guid roleId, RoleValidityPeriodQueryParameters queryParameters) 
     => await GetPageAsync<UserRoleDto>(GetGateway(), $"V2/Roles/{roleId}/Users", queryParameters);

    /// <summary>
    /// Get all roles
    /// </summary>
    /// <param name="queryParameters">Pagination and Query Parameters</param>
    public async Task<TokenPaginatedResponse<List<RoleDto>>> GetAllRoles(RoleQueryParameters queryParameters)
        => await GetRolePageAsync<RoleDto>(GetGateway(), "V2/Roles", queryParameters);

    #region Manager APIs

    /// <inheritdoc />
    public async Task<TokenPaginatedResponse<List<RoleDto>>> GetRoles(RoleQueryParameters queryParameters) => await this.GetGateway().GetAsync<TokenPaginatedResponse<List<RoleDto>>>($"V2/Roles{queryParameters}");

    /// <inheritdoc />
    public async Task<PaginatedResponse<List<UsersRolesDto>>> GetRolesByUserId(Guid userId, RoleValidityPeriodQueryParameters queryParameters) => await GetPageAsync<UsersRolesDto>(GetGateway(), $"V2/Roles/User/{userId}", queryParameters);

    /// <inheritdoc />
    public async Task DeleteRole(Guid id) => await this.GetGateway().DeleteAsync($"V2/Roles/{id}");

    /// <inheritdoc />
    public async Task UnAssignSharedRole(Guid shareId) => await this.GetGateway().DeleteAsync($"V2/Roles/Shared/Delete/{shareId}");

    /// <inheritdoc />
    public async Task<RoleDto> GetRole(Guid roleId) => await this.GetGateway().GetAsync<RoleDto>($"V2/Roles/{roleId}");

    /// <inheritdoc />
    public async Task UpdateRolePremises(Guid roleId, List<Guid> premises)
    {
        // The premise list is wrapped unchanged, so a null or empty list is passed to the DTO as
        // it is.
        UpdateRolePremiseDto updatePremises = new() { Premises = premises };
        // Sent as a PUT to the role's premises sub-path.
        await this.GetGateway().PutAsync($"V2/Roles/{roleId}/premises", updatePremises);
    }

    /// <inheritdoc />
    public async Task UpdateRoleUserRights(Guid roleId, List<string> userRights)
    {
        // The user-right strings are wrapped unchanged; duplicates or empty entries are not
        // filtered here.
        UpdateRoleUserRightsDto updateUserRights = new() { UserRights = userRights };
        await this.GetGateway().PutAsync($"V2/Roles/{roleId}/user-rights", updateUserRights);
    }

    /// <inheritdoc />
    public async Task ReplaceRoleLinks(Guid privateRoleId, IEnumerable<Guid> linkedRoleIds)
    {
        // ToList evaluates the sequence once, here, so a deferred query runs before the request is
        // sent.
        UpdateRoleLinksDto dto = new() { LinkedRoles = linkedRoleIds.ToList() };
        // nameof yields the literal text "linkedRoleIds", so the path ends in /linkedRoleIds;
        // renaming the parameter changes the URL.
        await this.GetGateway().PutAsync($"V2/Roles/{privateRoleId}/{nameof(linkedRoleIds)}", dto);
    }

    /// <inheritdoc />
    public async Task EditValidityPeriod(Guid validityPeriodId, DateTime? validFrom, DateTime? validTo, string timeZone)
    {
        // Unlike AssignMultipleRoles, the time zone is passed through unchanged, so an empty
        // string stays empty.
        UpdateRoleValidityPeriodDto payload = new() { ValidFrom = validFrom, ValidTo = validTo, TimeZoneId = timeZone };
        await this.GetGateway().PutAsync($"V2/Roles/ValidityPeriod/{validityPeriodId}", payload);
    }

    /// <inheritdoc />
    public Task EndValidityPeriod(Guid validityPeriodId) => this.GetGateway().DeleteAsync($"V2/Roles/ValidityPeriod/{validityPeriodId}");

    /// <inheritdoc />
    public async Task ReplaceRoleAccesses(Guid roleId, ReplaceAccessesDto data) => await this.GetGateway().PutAsync($"V2/Roles/{roleId}/accesses", data);

    /// <inheritdoc />
    public async Task ReplaceRolePermissions(Guid roleId, IEnumerable<RolePermissionDto> permissions)
    {
        // The permissions are copied into a list before sending, so a lazily built sequence is
        // evaluated at this point.
        UpdateRolePermissionDto dto = new() { Permissions = permissions.ToList() };
        await this.GetGateway().PutAsync($"V2/Roles/{roleId}/role-permissions", dto);
    }

    /// <inheritdoc />
    public Task<PaginatedResponse<List<RoleShareDto>>> GetSharedRolesByPremise(Guid premiseId) => this.GetGateway().GetAsync<PaginatedResponse<List<RoleShareDto>>>($"V2/Roles/Shared/premises/{premiseId}/list");

    /// <inheritdoc />
    public async Task UpdateRole(Guid id, string name, string description, bool? mfaRequired)
    {
        // Only these three fields are set; a null mfaRequired goes into the payload as null.
        UpdateRoleDto payload = new()
        {
            Name = name,
            Description = description,
            MfaRequired = mfaRequired
        };
        // Same gateway call as elsewhere, written without the this qualifier.
        await GetGateway().PutAsync($"V2/Roles/{id}", payload);
    }

    #endregion
}
