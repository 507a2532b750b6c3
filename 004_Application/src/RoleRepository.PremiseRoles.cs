/*
 * Builds role views for premises from roleProvider data: one role enriched with its private
 * premise's name, a batch of such roles, a user's active roles, and the shared roles of a premise,
 * each mapped to its own result type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JaldaTra.Application.Roles;
using JaldaTra.Domain.Premises.Get;
using JaldaTra.Domain.Roles.Get;
using JaldaTra.Shared.Roles;
using JaldaTra.Application.Common;

public partial class RoleRepository : IRoleRepository
{
    public async Task<RoleWithDetails> GetRoleWithDetails(Guid roleId)
    {
        RoleDto? role = await roleProvider.GetRole(roleId);

        string? premiseName = null;

        // Only a private role with a premise id triggers the premise lookup; otherwise premiseName
        // stays null and is passed on as null despite the null-forgiving operator.
        if (role is not null && role.Type == RoleType.Private && role.PrivatePremiseId.HasValue)
        {
            PremiseFullDto premise = await premisesProvider.GetPremise(role.PrivatePremiseId.Value);

            premiseName = premise.Name;
        }

        // The role is fetched again here rather than reusing the earlier result.
        var result = (await roleProvider.GetRole(roleId)).ToRoleWithDetails(premiseName!);

        return result;
    }

    public async Task<IEnumerable<IDataEntity>> GetRolesForPremisesByPremiseId(IEnumerable<Guid> roleIds)
    {
        // Lookups run concurrently, and Task.WhenAll keeps results in input order; an empty id
        // list yields an empty result.
        var roles = await Task.WhenAll(roleIds.Select(GetRoleWithDetails));

        IEnumerable<IDataEntity> result = roles.AsEnumerable();

        return result;
    }

    public async Task<IEnumerable<RoleWithValidityPeriod>> GetRolesForPremisesByUserId(Guid userId)
    {
        // Only roles whose validity period is Active are requested.
        var response = await roleProvider.GetRolesByUserId(
            userId,
            new RoleValidityPeriodQueryParameters(ValidityPeriodStatus.Active, null));

        IEnumerable<RoleWithValidityPeriod> result = response.Data.Select(x => x.ToUserRole());

        return result;
    }

    public async Task<IEnumerable<RoleShare>> GetRolesForPremisesBySharedPremiseId(Guid roleId)
    {
        var roles = await roleProvider.GetSharedRolesByPremise(roleId);

        // Roles tied to a private premise are dropped, leaving only shareable roles.
        var shareRoles = roles.Data.Where(x => x.PrivatePremiseId is null)
            .Select(x => x.ToRoleShare());

        return shareRoles;
    }
}
