/*
 * Resolves private premises together with the private role attached to each, drawing premises from
 * the premise queries and roles from the roles provider. The lookups by premise or role id return
 * null when nothing suitable is found, and they throw when the data holds more than one candidate.
 * The bulk listing collects all private roles, loads their distinct premises, and joins the two
 * into batches. Each batch also carries the role's linked roles and, only when the current caller
 * may manage users, the ids of users currently active in that role.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JaldaTra.Domain.Roles;
using JaldaTra.Domain.Roles.Get;
using JaldaTra.Shared;
using JaldaTra.Shared.Roles;
using JaldaTra.Domain.Premises.Get;
using JaldaTra.Domain.Common;
using JaldaTra.Application.Premises;

public class PremiseService(
    IPermissionChecker permissionChecker,
    IRolesProvider rolesProvider,
    IPremiseQueries premiseQueries): IDeviceRepository
{
    private static List<RoleAssignment> MapLinkedRoles(IEnumerable<LinkedRoleDto> linkedRoles)
    {
        // Linked roles are always typed Basic here, regardless of their origin.
        return linkedRoles.Select(x => new RoleAssignment(x.Id, x.Name, JaldaTra.Shared.Roles.RoleType.Basic)).ToList();
    }

    public async Task<PremiseRoleAssignment?> GetDevice(Guid id)
    {
        // The premise fetch happens first, so it still runs when no role is found.
        var privatePremise = await premiseQueries.GetPremiseAsync(id);
        var roles = await rolesProvider.GetAllRoles(new RoleQueryParameters()
        {
            PrivatePremiseId = id,
            RoleType = JaldaTra.Shared.Roles.RoleType.Private,
            Order = OrderBy.Asc,
            ManagementFilter = RoleManagementFilter.None
        });
        // A second private role returned for the same premise makes SingleOrDefault throw.
        var role = roles.Data.SingleOrDefault();
        return role != null
            ? new PremiseRoleAssignment(privatePremise.Id, privatePremise.Name, RoleMappings.ToRoleWithDetails(role, privatePremise.Name), privatePremise.Type, privatePremise.Location, privatePremise.TimeZoneId)
            : null;
    }

    private async Task<List<Guid>> GetUserRoleIds(Guid id)
    {
        // Callers without the "ManageUsers" role receive no user ids instead of a failure.
        if (permissionChecker.HasRole("ManageUsers"))
        {
            // Only currently active role validity periods count.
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

        // Narrowed to EditableAdminRoles and to roles whose Premises list holds this id. More than
        // one match throws.
        var role = roles.Data.SingleOrDefault(x => x.Premises.Contains(privatePremise.Id));

        return role != null
            ? new PremiseRoleAssignment(privatePremise.Id, privatePremise.Name, RoleMappings.ToRoleWithDetails(role, privatePremise.Name), privatePremise.Type, privatePremise.Location, privatePremise.TimeZoneId)
            : null;
    }

    public async Task<PremiseRoleAssignment?> GetDeviceDetails(Guid id)
    {
        // The argument is a role id, not a premise id. All of the role's premises are loaded at
        // once.
        var role = await rolesProvider.GetRole(id);
        var premises = await Task.WhenAll(role.Premises.Select(GetPremise));
        // Requires at most one active premise. Zero returns null and several throw.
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

        // The threshold is 10 distinct ids. For example, 4 ids cause 4 concurrent single fetches,
        // while 11 ids trigger one private-premise page query.
        if (premiseIds.Count <= 10)
        {
            premises = await Task.WhenAll(premiseIds.Select(premiseQueries.GetPremiseAsync));
        }
        else
        {
            var privatePremises = await GetDevicesByIds(premiseIds);
            premises = privatePremises.ToArray();
        }

        // Each role is matched against every loaded premise it references. Roles whose premises
        // were not loaded contribute nothing.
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

        // The lambda is async because GetUserRoleIds awaits a per-role user query. All pairs run
        // concurrently under WhenAll.
        var privatePremisesRoleTasks = privatePremiseRoles.Select(async x =>
        {
            var premise = new PremiseRoleAssignment(x.PrivatePremise.Id, x.PrivatePremise.Name, RoleMappings.ToRoleWithDetails(x.PrivateRole, x.PrivatePremise.Name), x.PrivatePremise.Type, x.PrivatePremise.Location, x.PrivatePremise.TimeZoneId);
            var linkedRoles = MapLinkedRoles(x.LinkedRoles);
            var linkedUserIds = await GetUserRoleIds(x.PrivateRole.Id);
            return new ItemBatch(premise, linkedRoles, linkedUserIds);
        });

        return await Task.WhenAll(privatePremisesRoleTasks);
    }

    public async Task<List<PremiseSnapshot>> GetDevicesByIds(IEnumerable<Guid> ids)
    {
        // The HashSet drops duplicate ids before the emptiness check.
        var premiseIds = ids.ToHashSet();
        if (premiseIds.Count == 0)
        {
            return [];
        }

        var premises = await premiseQueries.GetPremisesPageAsync(new PremisesQueryParameters()
        {
            IsPrivate = true
        });
        // Filtering happens in memory over the fetched page, so ids outside it are dropped.
        return premises.Where(x => premiseIds.Contains(x.Id)).ToList();
    }

    private Task<PremiseSnapshot> GetPremise(Guid id)
    {
        // Passed as a method group so the Select can map ids to tasks.
        return premiseQueries.GetPremiseAsync(id);
    }
}
