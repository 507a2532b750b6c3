using JaldaTra.Domain.Common;
using JaldaTra.Domain.Roles.Get;
using JaldaTra.Shared.Locks;
using JaldaTra.Shared.Roles;

/// <summary>
/// The role writes that the wizards and change sets hand to the role store. RoleService
/// implements it explicitly; written from those members, which the first commit declared
/// without the interface.
/// </summary>
public interface IResourceStore
{
    Task ReplaceResourceAccess(Guid roleId, List<LockWithAccessTimes> locks, List<LockGroupWithAccessTimes> lockGroups, AccessTimeType accessTimeType);

    Task DeleteResource(Guid roleId);

    Task UpdateResourceAccess(Guid roleId, List<LockGroupWithAccessTimes> lockGroups, List<(Guid, List<AccessType>)> locks, AccessTimeType accessTimeType, List<AccessTime> accessTimes);

    Task UpdateResourceDetails(Guid roleId, string roleName, string roleDescription, bool? mfaRequired, List<Guid> premises, List<string> userRights);

    Task<PersistedEntity> CreateResource(string roleName, string roleDescription, AccessTimeType accessTimeType, RoleType roleType, List<Guid> premises, List<string> userRights,
        List<RolePermission> permissions, List<LockGroupWithAccessTimes> lockGroups, List<(Guid, List<AccessType>)> locks, List<AccessTime> accessTimes, List<Guid> linkedRoles, Guid? privatePremiseId, bool? mfaRequired);

    Task UpdateResourceWindow(Guid attachmentId, DateTime? start, DateTime? end, string notes);

    Task SetResourceItems(Guid roleId, IEnumerable<RolePermission> permissions);

    Task ReplaceResource(Guid roleId, string roleName, string roleDescription, IEnumerable<RolePermission> permissions, List<LockGroupWithAccessTimes> lockGroups, List<(Guid, List<AccessType>)> locks, AccessTimeType accessTimeType, List<AccessTime> accessTimes);
}
