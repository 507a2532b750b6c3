/*
 * Builds views that pair private premises with their private roles by combining premise lookups
 * from the premise query service with role lookups from the roles provider. The single-item
 * methods return null when no matching role or active premise exists. GetAllDevices gathers every
 * private role, loads the premises those roles point at, and builds one batch per role–premise
 * pair. Linked user ids are added only when the caller holds the "ManageUsers" role.
 */
using JaldaTra.Application.Premises;
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Premises.Get;
using JaldaTra.Domain.Roles;
using JaldaTra.Domain.Roles.Get;
using JaldaTra.Shared;
using JaldaTra.Shared.Roles;

public class PremiseService(
    IPermissionChecker permissionChecker,
    IRolesProvider rolesProvider,
    IPremiseQueries premiseQueries) : IDeviceRepository
{
    private static List<RoleAssignment> MapLinkedRoles(IEnumerable<LinkedRoleDto> linkedRoles)
    {
        // Every linked role is mapped as Basic, whatever its source type.
        return linkedRoles.Select(x => new RoleAssignment(x.Id, x.Name, JaldaTra.Shared.Roles.RoleType.Basic)).ToList();
    }

    public async Task<PremiseRoleAssignment?> GetDevice(Guid id)
    {
        // The premise is loaded before the role query, even when the method then returns null.
        var privatePremise = await premiseQueries.GetPremiseAsync(id);
        var roles = await rolesProvider.GetAllRoles(new RoleQueryParameters()
        {
            PrivatePremiseId = id,
            RoleType = JaldaTra.Shared.Roles.RoleType.Private,
            Order = OrderBy.Asc,
            ManagementFilter = RoleManagementFilter.None
        });
        // SingleOrDefault throws if the filter returns more than one private role for this
        // premise.
        var role = roles.Data.SingleOrDefault();
        return role != null
            ? new PremiseRoleAssignment(privatePremise.Id, privatePremise.Name, RoleMappings.ToRoleWithDetails(role, privatePremise.Name), privatePremise.Type, privatePremise.Location, privatePremise.TimeZoneId)
            : null;
    }

    private async Task<List<Guid>> GetUserRoleIds(Guid id)
    {
        // Without "ManageUsers" the caller gets an empty list rather than an error, so batches
        // simply carry no users.
        if (permissionChecker.HasRole("ManageUsers"))
        {
            var roles = await rolesProvider.GetUsersByRoleId(id, new RoleValidityPeriodQueryParameters(ValidityPeriodStatus.CurrentlyActive));
            return roles.Data.Select(x => x.UserId).ToList();
        }
        return [];
    }

    public async Task<PremiseRoleAssignment?> GetDeviceById(Guid id)
    {
        var privatePremise = await premiseQueries.GetPremiseAsync(id);

        var parameters = new RoleQueryParameters()
        {
            PrivatePremiseId = id,
            RoleType = JaldaTra.Shared.Roles.RoleType.Private,
            ManagementFilter = RoleManagementFilter.EditableAdminRoles
        };

        var roles = await rolesProvider.GetAllRoles(parameters);

        // The extra Premises check keeps only roles actually linked to this premise. Two matches
        // throw.
        var role = roles.Data.SingleOrDefault(x => x.Premises.Contains(privatePremise.Id));

        return role != null
            ? new PremiseRoleAssignment(privatePremise.Id, privatePremise.Name, RoleMappings.ToRoleWithDetails(role, privatePremise.Name), privatePremise.Type, privatePremise.Location, privatePremise.TimeZoneId)
            : null;
    }

    public async Task<PremiseRoleAssignment?> GetDeviceDetails(Guid id)
    {
        // Here the id is a role id. The role's premises are then fetched concurrently.
        var role = await rolesProvider.GetRole(id);
        var premises = await Task.WhenAll(role.Premises.Select(GetPremise));
        // Exactly one active premise is expected. None gives null, and more than one throws.
        var premise = premises.SingleOrDefault(x => x.IsActive);

        return premise != null
            ? new PremiseRoleAssignment(premise.Id, premise.Name, RoleMappings.ToRoleWithDetails(role, premise.Name), premise.Type, premise.Location, premise.TimeZoneId)
            : null;
    }

    public async Task<IEnumerable<ItemBatch>> GetAllDevices()
    {
        PremiseSnapshot[] premises;

        var parameters = new RoleQueryParameters
        {
            Order = OrderBy.Asc,
            RoleType = JaldaTra.Shared.Roles.RoleType.Private,
            ManagementFilter = RoleManagementFilter.None
        };

        var roles = await rolesProvider.GetAllRoles(parameters);
        var premiseIds = roles.Data.SelectMany(x => x.Premises).Distinct().ToList();

        // Up to 10 ids are fetched one by one in parallel. Larger sets use a single paged query
        // filtered in memory.
        if (premiseIds.Count <= 10)
        {
            premises = await Task.WhenAll(premiseIds.Select(premiseQueries.GetPremiseAsync));
        }
        else
        {
            var privatePremises = await GetDevicesByIds(premiseIds);
            premises = privatePremises.ToArray();
        }

        // Cross join filtered by membership. A premise shared by two roles yields two pairs.
        // Premises that were not returned produce no pair.
        var privatePremiseRoles =
            from privateRole in roles.Data
            from privatePremise in premises
            where privateRole.Premises.Contains(privatePremise.Id)
            select new
            {
                PrivatePremise = privatePremise,
                PrivateRole = privateRole,
                LinkedRoles = privateRole.LinkedRoles
            };

        var privatePremisesRoleTasks = privatePremiseRoles.Select(async x =>
        {
            var premise = new PremiseRoleAssignment(x.PrivatePremise.Id, x.PrivatePremise.Name, RoleMappings.ToRoleWithDetails(x.PrivateRole, x.PrivatePremise.Name), x.PrivatePremise.Type, x.PrivatePremise.Location, x.PrivatePremise.TimeZoneId);
            var linkedRoles = MapLinkedRoles(x.LinkedRoles);
            // One user lookup runs per pair. For example, 3 roles over 5 distinct premises with
            // one shared premise give 6 pairs and 6 lookups.
            var linkedUserIds = await GetUserRoleIds(x.PrivateRole.Id);
            return new ItemBatch(premise, linkedRoles, linkedUserIds);
        });

        return await Task.WhenAll(privatePremisesRoleTasks);
    }

    public async Task<List<PremiseSnapshot>> GetDevicesByIds(IEnumerable<Guid> ids)
    {
        var premiseIds = ids.ToHashSet();
        // An empty or all-duplicate input returns early without querying.
        if (premiseIds.Count == 0)
        {
            return [];
        }

        var premises = await premiseQueries.GetPremisesPageAsync(new PremisesQueryParameters()
        {
            IsPrivate = true
        });
        // Only ids present in the fetched page of private premises survive the filter.
        return premises.Where(x => premiseIds.Contains(x.Id)).ToList();
    }

    private Task<PremiseSnapshot> GetPremise(Guid id)
    {
        // Method-group wrapper used by the Select in GetDeviceDetails.
        return premiseQueries.GetPremiseAsync(id);
    }
}
