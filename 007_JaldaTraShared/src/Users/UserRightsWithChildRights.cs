/*
 * Lists the top-level admin rights and maps ViewAuditTrails and ViewLogs to their ViewAll child
 * rights, which AdminRoles leaves out.
 */
namespace JaldaTra.Shared.Users;

public static class UserRightsWithChildRights
{
    public static readonly string[] AdminRoles =
    [
        UserRights.ManagePremises,
        UserRights.ManageRoles,
        UserRights.ManageUsers,
        UserRights.ManageProgrammingKeys,
        UserRights.ViewAuditTrails,
        UserRights.ViewLogs
    ];

    private static readonly Dictionary<string, string> _adminRoleChildRoles = new()
    {
        { UserRights.ViewAuditTrails, UserRights.ViewAllAuditTrails },
        { UserRights.ViewLogs, UserRights.ViewAllLogs }
    };

    /// <summary>
    /// Every call returns the same static dictionary instance, not a copy.
    /// </summary>
    public static Dictionary<string, string> AdminRoleChildRoles => _adminRoleChildRoles;
}
