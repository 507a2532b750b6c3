using JaldaTra.Application.Common;
using JaldaTra.Application.Roles;
using JaldaTra.Domain.Roles.Get;
using JaldaTra.Shared.Roles;

/// <summary>
/// The role reads of RoleRepository (lists, pages, roles of a user or premise), under which
/// ServiceRegistry registers it and BlocklistCatalog and PremiseShareService take it. Written
/// from RoleRepository's public members, which the first commit declared without the interface.
/// </summary>
public interface IRoleRepository
{
    bool HasRoles();

    bool HasAnyRole();

    Task<RoleListResult> GetRoles(int pageSize);

    Task<List<RoleWithDetails>> GetAllNonUserRights(RoleQueryParameters parameters);

    Task<IEnumerable<IDataEntity>> GetAllNonDefaultNonUserRights();

    Task<RoleWithDetails> LoadRole(Guid id);

    Task<IEnumerable<RoleWithDetails>> GetManyById(IEnumerable<Guid> ids);

    Task<IEnumerable<IDataEntity>> GetAllNonDefault();

    Task<IEnumerable<RoleWithValidityPeriod>> SearchUserRoles(Guid userId, RoleType? roleType);

    Task<List<RoleWithValidityPeriod>> GetByUserId(Guid userId);

    Task<IList<RoleSummary>> LoadPremises(Guid roleId);

    Task<IEnumerable<RoleWithDetails>> GetRolesList();

    Task<IList<RoleSummary>> GetRoleSummaries(IList<Guid> roleIds);

    Task<DataRecord> GetFirstRole();

    Task<RoleListResult> GetNextPage();

    Task<RoleListResult> LoadSummary();

    Task<RoleWithDetails> GetRoleWithDetails(Guid roleId);

    Task<IEnumerable<IDataEntity>> GetRolesForPremisesByPremiseId(IEnumerable<Guid> roleIds);

    Task<IEnumerable<RoleWithValidityPeriod>> GetRolesForPremisesByUserId(Guid userId);

    Task<IEnumerable<RoleShare>> GetRolesForPremisesBySharedPremiseId(Guid roleId);

    Task<IEnumerable<RoleWithDetails>> GetRoles(RoleQueryParameters parameters);

    Task<IEnumerable<RoleWithDetails>> LoadRoles();

    Task<IEnumerable<RoleWithDetails>> LoadNextRoles();

    Task<RoleListResult> LoadPreviousSummary();

    Task<IEnumerable<RoleWithDetails>> LoadPreviousRoles();

    Task<IEnumerable<DataRecord>> GetAdministratorRolesAsync();

    Task<DataRecord?> GetMainAdministratorRoleAsync();
}
