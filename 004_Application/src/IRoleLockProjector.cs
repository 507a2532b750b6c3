using JaldaTra.Application.Locks;
using JaldaTra.Application.Roles;

/// <summary>
/// The mobile-access grid rows of AccessReportBuilder, under which ServiceRegistry registers it.
/// Written from AccessReportBuilder's public members, which the first commit declared without the
/// interface.
/// </summary>
public interface IRoleLockProjector
{
    IEnumerable<RolePermission> ProjectRoleLocks();

    RoleCollection ProjectRole(RoleWithDetails role);

    RoleCollection ProjectLock(LockWithDetails lockWithDetails);
}
